/*
 * Drives a single level run in the play scene. Start paints the vehicle from the shared selection
 * index and activates the level chosen by StaticVariables.levelId with its time and checkpoint
 * values. It then freezes play behind the objective screen until OkButtonClicked. Update watches
 * flags written by other scripts: it opens the rewarded-time prompt when targetTime drops below
 * zero, saves a new high score, and turns GameOverCrash or isLevelCompleted into the fail or
 * success screen, guarded by isGameOver. On success it unlocks the next level and adds coins in
 * PlayerPrefs. The remaining public methods are button handlers that pause, resume, reload or
 * leave the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject FailScreen;
    public GameObject SuccessScreen;
    public GameObject RewardedAdScreen;
    public GameObject PauseScreen;
    public GameObject ObjectiveScreen;
    public GameObject[] GameControls;
    public GameObject[] Levels;
    public Text ScoreText;
    public Text ScoreFinal;
    public Text HighScoreText;
    public Text PassCountText;
    public GameObject MainCamera;
    public Text CoinTextComplete;
    public GameObject ExitDialog;
    int highScore;
    public GameObject AutoBody1;
    public GameObject AutoBody2;
    public GameObject WheelForward;
    public GameObject WheelBackward;
    public Sprite SoundOn, SoundOff;
    public GameObject Sound;

    /// <summary>
    /// Wheel material arrays, cached in Start; ColorSelection writes element 2 of each.
    /// </summary>
    Material[] mats;
    Material[] mats1;
    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale carries across scene loads, so a scene entered from a frozen pause or end
        // screen would otherwise stay frozen.
        Time.timeScale = 1;
        // Must be cached before ColorSelection runs, because it indexes these arrays.
        mats = WheelForward.GetComponent<Renderer>().materials;
        mats1 = WheelBackward.GetComponent<Renderer>().materials;
        AudioListener.pause = false;
        StaticVariables.reset();
        ColorSelection();
        UpdateScoreText();
        // The objective screen freezes time and hides the controls before the level is set up;
        // OkButtonClicked resumes play.
        ObjectiveToDisplayFirst();
        LevelIntialize();
        // A missing key reads 0; writing 0 back only creates the key.
        highScore = PlayerPrefs.GetInt("highscore");
        if (highScore == 0)
        {
            PlayerPrefs.SetInt("highscore", highScore);
        }
        HighScoreText.text = highScore.ToString();
        // Applies the saved sound choice, overriding the unpause done earlier in Start.
        if (StaticVariables.SoundToggle)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
    }
    /// <summary>
    /// Called by BikeCollisionManager for each collected item. The label is refreshed here at once,
    /// not in Update.
    /// </summary>
    public void IncreaseScore(int value)
    {
        StaticVariables.Score += value;
        UpdateScoreText();
    }

    private void UpdateScoreText()
    {
        ScoreText.text = StaticVariables.Score.ToString();
    }

    /// <summary>
    /// Flips the flag and its icon only. AudioListener.pause is not changed here; Start and
    /// ResumeGame apply the flag.
    /// </summary>
    public void SoundBtn()
    {
        if(StaticVariables.SoundToggle)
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
    // Update is called once per frame
    void Update()
    {
        PassCountText.text = StaticVariables.CarPassCount.ToString();
        // Clearing timerewardedStop first makes the prompt open once, not on every frame that
        // targetTime stays negative.
        if(StaticVariables.targetTime < 0 && StaticVariables.timerewardedStop)
        {
            StaticVariables.timerewardedStop = false;
            RewardedAdBarShow();
        }
        // Saved on every frame the score rises past the best, so the stored value is already
        // current when the run ends.
        if(StaticVariables.Score>highScore)
        {
            highScore = StaticVariables.Score;
            HighScoreText.text = highScore.ToString();
            PlayerPrefs.SetInt("highscore", highScore);
        }
        // GameOverCrash is set by the empty fuel bar, by GameEnd after the sea trigger, and by
        // RewardedNo. The isGameOver guard makes this block and the success block one-shot and
        // mutually exclusive.
        if (StaticVariables.GameOverCrash && !StaticVariables.isGameOver)
        {
            StaticVariables.isGameOver = true;
            GameControlsDisable();
            Time.timeScale = 0f;
            FailScreen.SetActive(true);
            ScoreFinal.text = StaticVariables.Score.ToString();
            AudioListener.pause = true;
            // Shows a Unity Ads video first, or an AdMob interstitial only if no Unity ad is
            // ready.
            if (Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
        }

        // LevelCompleteScript signals every frame while the thresholds are met; isGameOver makes
        // the success screen, ad, unlock and reward run once per run.
        if (StaticVariables.isLevelCompleted && !StaticVariables.isGameOver)
        {
            StaticVariables.isLevelCompleted = false;
            StaticVariables.isGameOver = true;
            Time.timeScale = 0f;
            GameControlsDisable();
            SuccessScreen.SetActive(true);
            AudioListener.pause = true;
            if (Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
            else if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            // Unlocks the next level only when this one is the highest unlocked. With
            // UnlockedLevels at 3, finishing level 3 stores 4, while replaying level 2 leaves it
            // at 3.
            if(PlayerPrefs.GetInt("UnlockedLevels") == StaticVariables.levelId)
            {
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels") + 1);
            }

            float CoinAmt = PlayerPrefs.GetFloat("Coins");
            // The reward is 10 per unit of TotalTime minus targetTime, plus 100 per checkpoint.
            // For level 1 with targetTime at 100 and CheckPointCount 2, that is (123 - 100) * 10 +
            // 2 * 100 = 430 coins.
            CoinAmt += ((StaticVariables.TotalTime - StaticVariables.targetTime) * 10 + (StaticVariables.CheckPointCount) * 100);
            PlayerPrefs.SetFloat("Coins", CoinAmt);

            // Shows the rounded saved balance, not this run's reward.
            CoinTextComplete.text = Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString();

        }
    }
    /// <summary>
    /// Activates Levels[levelId - 1], so Levels needs at least as many entries as the highest id.
    /// It sets targetTime and TotalTime to the same starting value, which the coin reward later
    /// subtracts. A levelId outside 1 to 15 matches no case, so no level is activated and the
    /// earlier values stay.
    /// </summary>
    public void LevelIntialize()
    {
        switch (StaticVariables.levelId)
        {
            case 1:
                Levels[(StaticVariables.levelId-1)].SetActive(true);
                StaticVariables.targetTime = 123;
                StaticVariables.TotalTime = 123;
                StaticVariables.CheckPointCount = 2;
                break;
            case 2:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 123;
                 StaticVariables.TotalTime = 123;
                StaticVariables.CheckPointCount = 3;
                break;
            case 3:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 4;
                break;
            case 4:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 5;
                break;
            case 5:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 6;
                break;
            case 6:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 6;
                break;
            case 7:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 7;
                break;
            case 8:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 8;
                break;
            case 9:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 9;
                break;
            case 10:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 303;
                 StaticVariables.TotalTime = 303;
                StaticVariables.CheckPointCount = 10;
                break;

            case 11:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 803;
                 StaticVariables.TotalTime = 803;
                StaticVariables.CheckPointCount = 11;
                break;
            case 12:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 803;
                 StaticVariables.TotalTime = 803;
                StaticVariables.CheckPointCount = 12;
                break;
            case 13:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 803;
                 StaticVariables.TotalTime = 803;
                StaticVariables.CheckPointCount = 13;
                break;
            case 14:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 803;
                 StaticVariables.TotalTime = 803;
                StaticVariables.CheckPointCount = 14;
                break;
            case 15:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 803; 
                StaticVariables.TotalTime = 803;
                StaticVariables.CheckPointCount = 15;
                break;
        }
    }

    /// <summary>
    /// Does the same as ObjectiveToDisplayFirst but leaves the objective text as it is.
    /// </summary>
    public void ObjectiveToDisplay()
    {
        Time.timeScale = 0;
        GameControlsDisable();
        ObjectiveScreen.SetActive(true);
    }

    public void OkButtonClicked()
    {
        // targetCheck is raised only when the objective is dismissed.
        StaticVariables.targetCheck = true;
        Time.timeScale = 1;
        GameControlsEnable();
        ObjectiveScreen.SetActive(false);
    }

    public void GameControlsDisable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            GameControls[i].SetActive(false);
        }
    }

    public void GameControlsEnable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            GameControls[i].SetActive(true);
        }
    }
    public void PauseGame()
    {
        // Shows an ad in the same order as the end screens: Unity Ads first, else AdMob.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
        else if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
        AudioListener.pause = true;
        PauseScreen.SetActive(true);
        Time.timeScale = 0f;
        GameControlsDisable();
    }
    public void ResumeGame()
    {
        // Audio returns only if sound is on, so a sound-off choice survives the pause.
        if(!StaticVariables.SoundToggle)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
        PauseScreen.SetActive(false);
        Time.timeScale = 1;
        GameControlsEnable();
    }
    public void RestartGame()
    {
        // Reloads the current scene by its build index.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Next()
    {
       // Loads the level selection scene by name, while Home loads build index 1.
       Application.LoadLevel("LevelSelection");
    }
    public void Home()
    {
       Application.LoadLevel(1);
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

    public void GameOverFun()
    {
        // Invoke runs on scaled time, so the 0.2-second delay does not elapse while timeScale is
        // 0.
        Invoke("GameEnd", 0.2f);
    }
    void GameEnd()
    {
        StaticVariables.GameOverCrash = true;
    }

    /// <summary>
    /// Uses the same index-to-colour mapping as the selection screen: 0 yellow, 1 green, 2 red,
    /// 3 blue, 4 black.
    /// </summary>
    public void ColorSelection()
    {
        // Index values outside 0 to 4 match no branch and leave the colours the objects already
        // have.
        if (StaticVariables.SelectionIndex == 0)
        {
            AutoBody1.GetComponent<Renderer>().material.color = Color.yellow;
            AutoBody2.GetComponent<Renderer>().material.color = Color.yellow;

            mats[2].color = Color.yellow;
            mats1[2].color = Color.yellow;
        }
        if (StaticVariables.SelectionIndex == 1)
        {
            AutoBody1.GetComponent<Renderer>().material.color = Color.green;
            AutoBody2.GetComponent<Renderer>().material.color = Color.green;

            mats[2].color = Color.green;
            mats1[2].color = Color.green;
        }
        if (StaticVariables.SelectionIndex == 2)
        {
            AutoBody1.GetComponent<Renderer>().material.color = Color.red;
            AutoBody2.GetComponent<Renderer>().material.color = Color.red;
            mats[2].color = Color.red;
            mats1[2].color = Color.red;
        }
        if (StaticVariables.SelectionIndex == 3)
        {
            AutoBody1.GetComponent<Renderer>().material.color = Color.blue;
            AutoBody2.GetComponent<Renderer>().material.color = Color.blue;
            mats[2].color = Color.blue;
            mats1[2].color = Color.blue;
        }
        if (StaticVariables.SelectionIndex == 4)
        {
            AutoBody1.GetComponent<Renderer>().material.color = Color.black;
            AutoBody2.GetComponent<Renderer>().material.color = Color.black;
            mats[2].color = Color.black;
            mats1[2].color = Color.black;
        }
    }
    /// <summary>
    /// Called from Start; LevelObjective fills in the text for the current levelId.
    /// </summary>
    public void ObjectiveToDisplayFirst()
    {
        Time.timeScale = 0;
        GameControlsDisable();
        ObjectiveScreen.SetActive(true);
        LevelObjective(ObjectiveScreen);
    }

    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galvolix.chingchi.rickshaw.tuk.tuk.driving.sim");
    }
    /// <summary>
    /// Writes to the Text on the first child of the passed screen. A levelId outside 1 to 15 leaves
    /// the text unchanged. The figures match the thresholds checked in LevelCompleteScript.
    /// </summary>
    public void LevelObjective(GameObject ObjectiveScreen)
    {
        switch (StaticVariables.levelId)
        {
            case 1:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 500 m Distance in given Time.";
                break;
            case 2:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 1000 m Distance Score 300 point and pass from close by 1 car";
                break;
            case 3:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = " Cover 1300 m Distance and Score 500" + " and pass from close by 1 car";
                break;
            case 4:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = " Cover 1800 m Distance and Score 800" + " and pass from close by 2 cars";
                break;
            case 5:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = " Cover 2000 m Distance and Score 1000" + " and pass from close by 2 cars";
                break;
            case 6:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 2300 m Distance and Score 1200" + " and pass from close by 3 cars";
                break;
            case 7:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 2500 m Distance and Score 1400" + " and pass from close by 3 cars";
                break;
            case 8:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 2800 m Distance and Score 1700" + " and pass from close by 4 cars";
                break;
            case 9:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = " Cover 3000 m Distance and Score 2000" + " and pass from close by 4 cars";
                break;
            case 10:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 3200 m Distance and Score 2200" + " and pass from close by 5 cars";
                break;
            case 11:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 3300 m Distance and Score 2300" + " and pass from close by 5 cars";
                break;
            case 12:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 3500 m Distance and Score 2500" + " and pass from close by 6 cars";
                break;
            case 13:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 3800 m Distance and Score 2700" + " and pass from close by 6 cars";
                break;
            case 14:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 4000 m Distance and Score 3000" + " and pass from close by 7 cars";
                break;
            case 15:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Cover 4500 m Distance and Score 3500" + " and pass from close by 8 cars";
                break;

        }
    }
    /// <summary>
    /// Called from Update when targetTime goes negative. Play stays frozen until RewardedYes or
    /// RewardedNo.
    /// </summary>
    public void RewardedAdBarShow()
    {
        Time.timeScale = 0;
        RewardedAdScreen.SetActive(true);
    }

    public void RewardedYes()
    {
        Time.timeScale = 1;
        RewardedAdScreen.SetActive(false);
        // Play resumes before the ad is requested from the AdManager on this same object.
        GetComponent<AdManager>().ShowAd();
    }
    public void RewardedNo()
    {
        RewardedAdScreen.SetActive(false);
        // timeScale stays 0, and the next Update sees GameOverCrash and shows the fail screen.
        StaticVariables.GameOverCrash = true;
    }
}
