/*
 * Wraps one interstitial ad: Awake builds the ad and a reusable request and sets the static
 * instance, Initialize loads the ad with that request, and Show displays it.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobCtrl : MonoBehaviour
{
    public static AdmobCtrl instance;

    private InterstitialAd _interstitial;
    private AdRequest _request;
    
    private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public InterstitialAd interstitial
    {
        get { return _interstitial; }
    }

    void Awake()
    {
        instance = this;
        _interstitial = new InterstitialAd(adUnitId);
        _request = new AdRequest.Builder().Build();
    }

    public void Initialize()
    {
        interstitial.LoadAd(_request);
    }

    public void Show()
    {
        interstitial.Show();
    }
}
