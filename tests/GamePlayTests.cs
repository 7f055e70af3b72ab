/*
 * Xunit tests that open the gameplay scene and drive it with the same text commands the console
 * takes. They then read back screens, texts, colours, saved values and the static game state. Each
 * run begins frozen on the objective screen, so almost every test taps OkButtonClicked first.
 * Waits are in seconds, and several tests probe just before and just after a deadline to pin its
 * timing. The text returned by Run holds what was printed, which is how shown ads and opened store
 * links are checked.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void RunStartsFrozenOnTheLevelsObjectiveUntilOk()
    {
        // A saved high score of 70 must show on HighScoreText, and vehicle 1, marked bought, must
        // come out green.
        PlayerPrefs.SetInt("highscore", 70);
        PlayerPrefs.SetInt("BuyCheck1", 1);
        GamePlay(vehicle: 1);
        // Time stands still until the objective is dismissed, and ObjectiveToDisplay freezes it
        // again.
        Assert.Equal(0, Time.timeScale);
        Assert.False(On("GameControls"));
        Assert.Equal("Cover 500 m Distance in given Time.", Text("ObjectiveText"));
        Assert.True(On("Level1"));
        Assert.False(On("Level2"));
        Assert.Equal(2, StaticVariables.CheckPointCount);
        Assert.Equal(Color.green, Colour("AutoBody1"));
        Assert.Equal("70", Text("HighScoreText"));
        Run("tap OkButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("ObjectiveScreen"));
        Assert.True(On("GameControls"));
        Run("tap ObjectiveToDisplay");
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("ObjectiveScreen"));
    }

    [Fact]
    public void BlueAndBlackVehiclesDriveInTheirColour()
    {
        PlayerPrefs.SetInt("BuyCheck3", 1);
        PlayerPrefs.SetInt("BuyCheck4", 1);
        GamePlay(vehicle: 3);
        Assert.Equal(Color.blue, Colour("AutoBody2"));
        Assert.Equal(Color.blue, Colour("WheelBackward", 2));
        // The chain goes home through the pause screen and on to vehicle selection, where it taps
        // BackBtn, then starts level one again. It waits 4.1 seconds, as the other tests do,
        // before the colour is read.
        Run("tap OkButtonClicked", "tap PauseGame", "tap Home", "tap Play", "tap BackBtn", "tap SelectBtn", "tap LevelOne", "wait 4.1");
        Assert.Equal(Color.black, Colour("AutoBody1"));
    }

    [Fact]
    public void TimerCountsDownAsMinutesAndSeconds()
    {
        GamePlay();
        // 02:03 is 123 seconds, the same limit the reward sum below uses.
        Assert.Equal("02:03", Text("TimeText"));
        Run("tap OkButtonClicked", "wait 9");
        Assert.Equal("01:53", Text("TimeText"));
    }

    [Fact]
    public void CoinAddsTenPlaysTheEffectAndSavesTheHighScore()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 1.1");
        // Coins are counted first because the touched coin must be gone afterwards.
        int coins = Engine.Objects.Count(o => o.tag == "Item");
        Run("touch Item");
        Assert.Equal("10", Text("ScoreText"));
        Assert.Equal(coins - 1, Engine.Objects.Count(o => o.tag == "Item"));
        Assert.Contains(Engine.Objects, o => o.name == "CoinEffect(Clone)");
        Assert.Equal(10, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void ClosePassAddsTenAndOnePassOncePerCar()
    {
        GamePlay();
        // The second pass comes 1.5 seconds after the first, yet the count and score stay at one
        // pass and 10 points.
        Run("tap OkButtonClicked", "wait 0.2", "pass", "wait 1.5", "pass");
        Assert.Equal(1, StaticVariables.CarPassCount);
        Assert.Equal("1", Text("PassCountText"));
        Assert.Equal(10, StaticVariables.Score);
    }

    [Fact]
    public void FuelDrainsEachFiveSecondWindowRefillsAndRunsOut()
    {
        GamePlay();
        Image fuel = Find("FuelBar").GetComponent<Image>();
        Run("tap OkButtonClicked", "wait 1.9");
        Assert.Equal(1, fuel.fillAmount);
        Run("wait 3");
        // By now one five-second window has passed, taking 0.026 off a full tank.
        Assert.Equal(0.974f, fuel.fillAmount, 4);
        Run("touch petrol");
        Assert.Equal(1, fuel.fillAmount);
        Assert.False(On("PetrolStation"));
        // With 0.02 left, the tank empties at the next window: not yet after 2 seconds, but by 3.
        fuel.fillAmount = 0.02f;
        Run("wait 2");
        Assert.False(On("FailScreen"));
        Run("wait 1");
        Assert.True(On("FailScreen"));
    }

    [Fact]
    public void FallingIntoTheSeaEndsTheRunAFifthOfASecondLater()
    {
        GamePlay();
        // The fail screen is not shown 0.1 seconds after the sea, but is shown by 0.25.
        Run("tap OkButtonClicked", "touch Sea", "wait 0.1");
        Assert.False(On("FailScreen"));
        Run("wait 0.15");
        Assert.True(On("FailScreen"));
    }

    [Fact]
    public void TimeOutOffersExtraTimeForAFinishedAdAndEndsOnNo()
    {
        GamePlay();
        // 123.1 seconds outlasts the 123-second timer, which opens the extra-time offer and
        // freezes time.
        Run("tap OkButtonClicked", "wait 123.1");
        Assert.True(On("RewardedAdScreen"));
        Assert.Equal(0, Time.timeScale);
        Run("tap RewardedYes");
        Assert.False(On("RewardedAdScreen"));
        // A finished ad grants about 25 more seconds, and waiting them out brings the offer back.
        Assert.InRange(StaticVariables.targetTime, 24, 25);
        Run("wait 25");
        Assert.True(On("RewardedAdScreen"));
        Run("tap RewardedNo");
        Assert.True(On("FailScreen"));
        Assert.False(On("RewardedAdScreen"));
    }

    [Fact]
    public void SkippedExtraTimeAdEndsTheRun()
    {
        GamePlay();
        Run("tap OkButtonClicked");
        StaticVariables.targetTime = 0.1f;
        // Time runs out within 0.2 s. With the next ad set to skipped, accepting shows videoFail,
        // and the fail screen follows between 2.4 and 2.6 seconds later.
        Run("wait 0.2", "ad skipped", "tap RewardedYes", "wait 2.4");
        Assert.True(On("videoFail"));
        Assert.False(On("FailScreen"));
        Run("wait 0.2");
        Assert.True(On("FailScreen"));
    }

    [Fact]
    public void EndedRunShowsTheFailScreenWithTheScoreAndAnAd()
    {
        GamePlay();
        Run("tap OkButtonClicked", "wait 1.1", "touch Item", "touch Sea");
        Assert.Contains("Ad video", Run("wait 0.3"));
        Assert.Equal("10", Text("ScoreFinal"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DrivingPastTheDistanceCompletesTheLevelOnce()
    {
        GamePlay();
        // At 500 the level is not done. At 501 it completes, with one ad in that second and level
        // 2 unlocked.
        Run("tap OkButtonClicked", "wait 3", "goto 0 500", "wait 0.1");
        Assert.False(On("SuccessScreen"));
        string shown = Run("goto 0 501", "wait 1");
        Assert.True(On("SuccessScreen"));
        Assert.Single(Regex.Matches(shown, "Ad video"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        // If targetTime were 119, the reward would be 4 × 10 + 200 = 240 coins, shown rounded.
        float reward = (123 - StaticVariables.targetTime) * 10 + 2 * 100;
        Assert.Equal(reward, Saved("Coins"), 2);
        Assert.Equal(Mathf.Round(reward).ToString(), Text("CoinTextComplete"));
    }

    [Fact]
    public void ReplayStartsFromNoDistance()
    {
        GamePlay();
        // Restarting after a completed run must set the distance back to 0.
        Run("tap OkButtonClicked", "goto 0 501", "wait 0.1", "tap RestartGame", "tap OkButtonClicked", "wait 0.1");
        Assert.False(On("SuccessScreen"));
        Assert.Equal(0, StaticVariables.distance);
    }

    [Fact]
    public void PauseFreezesWithAnAdAndResumeGoesOn()
    {
        GamePlay();
        Run("tap OkButtonClicked");
        // Pausing shows an ad, hides the controls, freezes time and pauses audio; resuming undoes
        // all of it.
        Assert.Contains("Ad video", Run("tap PauseGame"));
        Assert.True(On("PauseScreen"));
        Assert.False(On("GameControls"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Run("tap RateUS"));
        Run("tap ResumeGame");
        Assert.False(On("PauseScreen"));
        Assert.True(On("GameControls"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SoundFlagDecidesSoundAtTheStartAndOnResume()
    {
        Menu();
        // Sound switched off on the menu carries into gameplay, and each resume applies whatever
        // the flag then says.
        Run("tap SoundBtn", "tap Play", "tap SelectBtn", "tap LevelOne", "wait 4.1");
        Assert.True(AudioListener.pause);
        Run("tap OkButtonClicked", "tap PauseGame", "tap SoundBtn", "tap ResumeGame");
        Assert.Equal("SoundOn", Find("SoundBtn").GetComponent<Image>().sprite.name);
        Assert.False(AudioListener.pause);
        Run("tap PauseGame", "tap SoundBtn", "tap ResumeGame");
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void RestartNextAndHome()
    {
        GamePlay();
        // Restart zeroes the score, Next after a fail goes to level selection, and Home goes to
        // the main menu.
        Run("tap OkButtonClicked", "wait 1.1", "touch Item", "tap PauseGame", "tap RestartGame");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(0, StaticVariables.Score);
        Run("tap OkButtonClicked", "touch Sea", "wait 0.3", "tap Next");
        Assert.Equal("LevelSelection", Scene);
        Run("tap LevelOne", "wait 4.1", "tap OkButtonClicked", "tap PauseGame", "tap Home");
        Assert.Equal("MainMenu", Scene);
    }
}
