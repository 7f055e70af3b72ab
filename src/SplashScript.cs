/*
 * Shows the splash screen. It starts AdMob with a top banner and a preloaded interstitial and
 * initialises Unity Ads, then loads the next scene in build order after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;



public class SplashScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");

        admob.Admob.Instance().loadInterstitial();


        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Time.timeScale = 1;
        StartCoroutine(LoadMainMenu());
    }

    IEnumerator LoadMainMenu()
    {
        // WaitForSeconds uses scaled time, so the timeScale reset in Start keeps this wait at two
        // seconds.
        yield return new WaitForSeconds(2);
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
