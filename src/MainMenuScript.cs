/*
 * Runs the main menu. On start it sets up AdMob, shows an interstitial only if one is already
 * ready, and covers the menu with a loading screen that Loading hides four seconds later. The
 * buttons advance to the next scene in build order, open store pages, toggle the shared
 * StaticVariables.SoundToggle with a matching icon, and show or dismiss an exit dialog that quits
 * on Yes.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using admob;



public class MainMenuScript : MonoBehaviour
{
    public GameObject LoadingScreen;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public GameObject Sound;
    public GameObject ExitDialog;
    // Use this for initialization
    void Start()
    {
        admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");

        admob.Admob.Instance().loadInterstitial();

        Time.timeScale = 1;
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        LoadingScreen.SetActive(true);
        // Invoke runs on scaled time, so the timeScale reset above keeps this delay at four
        // seconds.
        Invoke("Loading", 4f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Play()
    {
        LoadingScreen.SetActive(true);
        // Moves one build index forward; LevelSelection's back button goes one index back.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.highway.bike.racing");
    }

    /// <summary>
    /// Flips the global flag that other scenes read and swaps the icon sprite to match the new
    /// value.
    /// </summary>
    public void SoundBtn()
    {
        if (StaticVariables.SoundToggle)
        {
            StaticVariables.SoundToggle = false;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            StaticVariables.SoundToggle = true;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }
    }
    public void ExitBtn()
    {
        ExitDialog.SetActive(true);
    }
    public void YesBtn()
    {
        Application.Quit();
    }
    public void NoBtn()
    {
        ExitDialog.SetActive(false);
    }
    public void Loading()
    {
        LoadingScreen.SetActive(false);
    }

}
