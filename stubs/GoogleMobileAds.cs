// Stand-in for the Google Mobile Ads plug-in (an ad service): an interstitial is marked loaded by LoadAd,
// and Show prints that it was shown when it was loaded.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        private readonly string mAdUnitId;
        private bool mLoaded;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            mLoaded = true;
        }

        public void Show()
        {
            if (mLoaded)
            {
                mLoaded = false;
                Debug.Log("Interstitial ad shown: " + mAdUnitId);
            }
        }
    }
}
