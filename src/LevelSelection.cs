/*
 * Drives the level-select screen. On start it shows a banner ad and preloads an interstitial, then
 * reads the saved count of unlocked levels from PlayerPrefs, defaulting it to 1 on first run. It
 * uses that count to hide lock overlays and enable level buttons. Each LevelN handler rereads the
 * saved count and, only when its level is unlocked, stores the choice in PlayerPrefs
 * "SelectedLevel" and StaticVariables.levelId before calling Loading. Loading shows the loading
 * image and an ad if one is ready, then GamePlayLoad opens the GamePlay scene four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelSelection : MonoBehaviour
{
 /// <summary>
 /// Index 0 is level 1; Start reads entries 0 through StaticVariables.MaxLevels - 1, so the array
 /// needs at least that many entries.
 /// </summary>
 public GameObject[] LevelButtons;
/// <summary>
/// One lock overlay per level, index 0 for level 1; Start hides only as many of these as there are
/// unlocked levels.
/// </summary>
public GameObject[] Locks;
/// <summary>
/// Cached copy of PlayerPrefs "UnlockedLevels" taken in Start; level n counts as unlocked when this
/// value is at least n.
/// </summary>
int unlockedLevels;
public GameObject loadingIMG;
public GameObject[] SceneObjects;
static public bool oneTime = true;
    private static int LevelCounterLevelSel;
    private AudioSource audio;

    private void Awake()
    {
      
    }
    // Use this for initialization
    void Start()
    {
        admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        admob.Admob.Instance().loadInterstitial();
        audio = GetComponent<AudioSource>();
        // Invoke delays use scaled time, so restoring the normal scale keeps the four-second wait
        // in Loading accurate if an earlier scene left the game paused or slowed.
        Time.timeScale = 1;
        // GetInt returns 0 for a key that was never saved, so a fresh install reads 0 and is
        // raised to 1 here, which keeps level 1 playable.
        unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
            PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
        }

        // Hides the lock overlay of each unlocked level; beating the last level saves one more
        // unlocked level than there are locks.
        for (int i = 0; i < unlockedLevels && i < Locks.Length; i++)
        {
            if (i < unlockedLevels)
            {
                Locks[i].SetActive(false);
            }
        }

        // A button gets its Button component enabled when its index is below unlockedLevels. For
        // example, with 3 unlocked, buttons 0–2 respond and buttons 3–14 stay disabled.
        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            if (i < unlockedLevels)
            {
                LevelButtons[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                LevelButtons[i].GetComponent<Button>().enabled = false;
            }
        }
    }


    /// <summary>
    /// Tries the Unity Ads "video" placement first and falls back to the AdMob interstitial; when
    /// neither is ready, no ad is shown.
    /// </summary>
    public void Loading()
    {
        loadingIMG.SetActive(true);

        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show("video");
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        // The load is scheduled unconditionally and does not wait for an ad to close.
        Invoke("GamePlayLoad", 4f);



    }


    public void GamePlayLoad()
    {
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Every LevelN handler follows this pattern. It rereads PlayerPrefs rather than the cached
    /// field and silently does nothing for a locked level; for example, with 4 saved, LevelFive
    /// returns without loading.
    /// </summary>
    public void LevelOne()
    {
        int levels= PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 1)
        {
            // PlayerPrefs keeps the choice on disk, while StaticVariables.levelId carries it in
            // memory into the GamePlay scene.
            PlayerPrefs.SetInt("SelectedLevel", 1);
            StaticVariables.levelId = 1;
            Loading();

        }
    }
    public void LevelTwo()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 2)
        {
            PlayerPrefs.SetInt("SelectedLevel", 2);
            StaticVariables.levelId = 2;
            Loading();

        }
    }
    public void LevelThree()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 3)
        {
            PlayerPrefs.SetInt("SelectedLevel", 3);
            StaticVariables.levelId = 3;
            Loading();

        }
    }
    public void LevelFour()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 4)
        {
            PlayerPrefs.SetInt("SelectedLevel", 4);
            StaticVariables.levelId = 4;
            Loading();

        }
    }
    public void LevelFive()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 5)
        {
            PlayerPrefs.SetInt("SelectedLevel", 5);
            StaticVariables.levelId = 5;
            Loading();

        }
    }
    public void LevelSix()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 6)
        {
            PlayerPrefs.SetInt("SelectedLevel", 6);
            StaticVariables.levelId = 6;
            Loading();

        }
    }
    public void LevelSeven()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 7)
        {
            PlayerPrefs.SetInt("SelectedLevel", 7);
            StaticVariables.levelId = 7;
            Loading();

        }
    }
    public void LevelEight()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 8)
        {
            PlayerPrefs.SetInt("SelectedLevel", 8);
            StaticVariables.levelId = 8;
            Loading();

        }
    }
    public void LevelNine()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 9)
        {
            PlayerPrefs.SetInt("SelectedLevel", 9);
            StaticVariables.levelId = 9;
            Loading();

        }
    }
    public void LevelTen()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 10)
        {
            PlayerPrefs.SetInt("SelectedLevel", 10);
            StaticVariables.levelId = 10;
            Loading();

        }
    }
    public void LevelEleven()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 11)
        {
            PlayerPrefs.SetInt("SelectedLevel", 11);
            StaticVariables.levelId = 11;
            Loading();

        }
    }
    public void LevelTwelve()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 12)
        {
            PlayerPrefs.SetInt("SelectedLevel", 12);
            StaticVariables.levelId = 12;
            Loading();

        }
    }
    public void LevelThirteen()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 13)
        {
            PlayerPrefs.SetInt("SelectedLevel", 13);
            StaticVariables.levelId = 13;
            Loading();

        }
    }
    public void LevelFourteen()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 14)
        {
            PlayerPrefs.SetInt("SelectedLevel", 14);
            StaticVariables.levelId = 14;
            Loading();

        }
    }
    public void LevelFifteen()
    {
        int levels = PlayerPrefs.GetInt("UnlockedLevels");
        if (levels >= 15)
        {
            PlayerPrefs.SetInt("SelectedLevel", 15);
            StaticVariables.levelId = 15;
            Loading();

        }
    }
    

    /// <summary>
    /// Returns by loading the scene one build index earlier, which pairs with MainMenuScript.Play
    /// advancing one index.
    /// </summary>
    public void backbtnfun()
    {
        loadingIMG.SetActive(true);
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    void ObjectsDisable()
    {
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            SceneObjects[i].SetActive(false);
        }
    }
}
