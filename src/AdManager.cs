/*
 * Shows a rewarded ad through Unity Ads and applies its result either to shared StaticVariables
 * flags or to the saved Coins balance, choosing by StaticVariables.AutoSelectLevel. On the vehicle
 * selection screen it works with the AutoSelectionScript on the same GameObject to hide and
 * restore scene objects. Skipped and failed ads show videoFail, which RemoveRewardedVid clears 2.5
 * seconds later.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    #region Public Variables
    public string zone;

    public GameObject panel;
    public GameObject Bike;
    public GameObject videoFail;

    public GameObject male1Btn;
    public GameObject male2Btn;
    public GameObject female1Btn;
    public GameObject female2Btn;

    #endregion

    #region Private Variables
    /// <summary>
    /// Added to the saved Coins float when an ad is watched to the end on the selection screen.
    /// </summary>
    private float rewardCoins=500f;

  


    #endregion
    #region Start
    private void Awake()
    {
       
     


    }
    #endregion
    #region Button Functions

  
    public void ShowAd()
    {
      
        ShowOptions options = new ShowOptions();
        // The outcome arrives later through AdCallbackhandler, not as a return value of Show.
        options.resultCallback = AdCallbackhandler;
        Advertisement.Show(zone, options);
    }

    #endregion

    #region Callback
    void AdCallbackhandler (ShowResult result)
    {
        switch (result)
        {
            // Outside the selection screen a finished ad adds 25 to the target time; on the
            // selection screen it adds rewardCoins coins to the saved balance instead.
            case ShowResult.Finished:
                    if (!StaticVariables.AutoSelectLevel)
                    {
                        StaticVariables.targetTime += 25;
                        StaticVariables.RewardedAdStop = true;
                        StaticVariables.timerewardedStop = true;


                    }
              
                else
                {
                    PlayerPrefs.SetFloat("Coins", (PlayerPrefs.GetFloat("Coins") + (rewardCoins)));
                }
                Debug.Log("Ad Finished. Rewarding player...");
                
                break;
            case ShowResult.Skipped:
                // Setting timeScale back to 1 lets the scaled-time Invoke below fire after 2.5
                // seconds even if play was paused.
                Time.timeScale = 1;
                panel.SetActive(false);
                    videoFail.SetActive(true);
                    Invoke("RemoveRewardedVid",2.5f);
           

                Debug.Log("Ad skipped. Son, I am dissapointed in you");
  
                break;
            case ShowResult.Failed:
                        Time.timeScale = 1;
                        // Only hiding panel depends on this flag; videoFail is shown in both
                        // modes, and on the selection screen the current vehicle's scene object is
                        // hidden as well.
                        if (!StaticVariables.AutoSelectLevel)
                            panel.SetActive(false);
                            videoFail.SetActive(true);
                            if (StaticVariables.AutoSelectLevel)
                            {
                                GetComponent<AutoSelectionScript>().SceneObjectsDisable();
                              }

                Invoke("RemoveRewardedVid", 2.5f);

                break;

        }


    }
    #endregion

    /// <summary>
    /// Runs 2.5 seconds after a skipped or failed ad. On the selection screen it restores the
    /// object that SceneObjectsDisable hid; elsewhere it sets GameOverCrash.
    /// </summary>
    void RemoveRewardedVid()
    {

        videoFail.SetActive(false);
        if (StaticVariables.AutoSelectLevel)
        {
            GetComponent<AutoSelectionScript>().SceneObjectsEnable();
           }
        else
        {
            StaticVariables.GameOverCrash = true;
           }
    
    }
}
