/*
 * The end-of-stage result panel. Set fills in the message, shows only the requested buttons, then
 * activates the panel. A separate call shows an AdMob interstitial ad one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ResultCtrl : MonoBehaviour {
    public Text contentText;
    public Button menuBtn;
    public Button nextBtn;
    public Button againBtn;

    public void Set(string content, bool isMenu, bool isNext, bool isAgain)
    {
        contentText.text = content;
        menuBtn.gameObject.SetActive(isMenu);
        nextBtn.gameObject.SetActive(isNext);
        againBtn.gameObject.SetActive(isAgain);

        // The panel is activated last, after its text and buttons are set.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 呼叫Admob的enterstitial
    /// </summary>
    public void RequestInterstitial()
    {
        StartCoroutine(IE_RequestInterstitial());
    }

    IEnumerator IE_RequestInterstitial()
    {
        // Waits one second before asking AdmobCtrl to show the ad.
        yield return new WaitForSeconds(1);

        AdmobCtrl.instance.Show();
    }
}
