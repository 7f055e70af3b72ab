/*
 * Drives the vehicle, colour and level selection menus through scripted taps, waits and ad
 * outcomes, then checks scenes, visibility, colours, labels and saved values. Each test seeds
 * PlayerPrefs before Menu() so that ownership, coins or the unlocked level count start fixed, then
 * Run plays its commands in order. Timed checks split one delay into two waits, so they land just
 * before and just after a change. StaticVariables is read to see the current vehicle index and the
 * picked level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Play
{
    [Fact]
    public void ArrowsStepThroughVehiclesWithWrapColoursAndPrices()
    {
        // Vehicle 3 is marked owned. Stepping back from index 0 wraps to 4, and a second back step
        // reaches 3, which shows no buy button.
        PlayerPrefs.SetInt("BuyCheck3", 1);
        Menu();
        Run("tap Play", "tap BackBtn");
        Assert.Equal(4, StaticVariables.SelectionIndex);
        Assert.Equal(Color.black, Colour("AutoBody2"));
        Assert.Equal(Color.black, Colour("WheelBackward", 2));
        Assert.Equal("40000", Text("BuyButtonText"));
        Run("tap BackBtn");
        Assert.Equal(Color.blue, Colour("AutoBody1"));
        Assert.False(On("BuyButton"));
        // Three forward taps from index 3 go 4, 0, 1, wrapping past the end. Vehicle 1 is unowned,
        // so its price appears.
        Run("tap ForwardBtn", "tap ForwardBtn", "tap ForwardBtn");
        Assert.Equal(1, StaticVariables.SelectionIndex);
        Assert.Equal(Color.green, Colour("WheelForward", 2));
        Assert.True(On("BuyButton"));
        Assert.Equal("5000", Text("BuyButtonText"));
    }

    [Fact]
    public void FreeOrOwnedVehicleOpensLevelSelection()
    {
        PlayerPrefs.SetInt("BuyCheck2", 1);
        Menu();
        // Only vehicle 2 is owned, so selecting unowned vehicle 1 keeps the scene, while vehicle 2
        // opens level selection.
        Run("tap Play", "tap ForwardBtn", "tap SelectBtn");
        Assert.Equal("AutoSelection", Scene);
        Run("tap ForwardBtn", "tap SelectBtn");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void BuyingTakesThePriceAfterConfirmation()
    {
        // 6000 coins cover vehicle 1's 5000 price once and leave 1000, too little for vehicle 2.
        PlayerPrefs.SetFloat("Coins", 6000);
        Menu();
        Run("tap Play", "tap ForwardBtn", "tap SelectBtn");
        // Selecting an unowned vehicle first raises a confirmation prompt that hides the model. No
        // closes it without charging.
        Assert.True(On("RewardAdScreen"));
        Assert.False(On("Vehicle1"));
        Run("tap No");
        Assert.False(On("RewardAdScreen"));
        Assert.True(On("Vehicle1"));
        Run("tap SelectBtn", "tap Yes");
        Assert.Equal(1000, Saved("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyCheck1"));
        Assert.False(On("BuyButton"));
        // Nocoin is up at 0.9 seconds and gone by 1.1, and the balance stays at 1000.
        Run("tap ForwardBtn", "tap SelectBtn", "wait 0.9");
        Assert.True(On("Nocoin"));
        Run("wait 0.2");
        Assert.False(On("Nocoin"));
        Assert.Equal(1000, Saved("Coins"));
    }

    [Fact]
    public void RewardedAdPaysCoinsOnlyWhenFinished()
    {
        Menu();
        Run("tap Play", "tap YesBtn");
        Assert.Equal(500, Saved("Coins"));
        // A failed ad shows videoFail, hiding Vehicle0, for between 2.4 and 2.6 seconds. A skipped
        // ad does the same, and neither changes the 500 coins.
        Run("ad failed", "tap YesBtn", "wait 2.4");
        Assert.True(On("videoFail"));
        Assert.False(On("Vehicle0"));
        Run("wait 0.2");
        Assert.False(On("videoFail"));
        Assert.True(On("Vehicle0"));
        Run("ad skipped", "tap YesBtn");
        Assert.True(On("videoFail"));
        Run("wait 2.6");
        Assert.False(On("videoFail"));
        Assert.Equal(500, Saved("Coins"));
    }

    [Fact]
    public void MainMenuButtonGoesBack()
    {
        Menu();
        Run("tap Play", "tap MainMenuBtn");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ColourPickerLocksPaidColoursBehindTheRewardPrompt()
    {
        // With colours: true, Play reaches ColourSelection after a round trip through the main
        // menu.
        Menu(colours: true);
        Run("tap Play", "tap MainMenuBtn", "tap Play");
        Assert.Equal("ColourSelection", Scene);
        Run("tap BackBtn");
        Assert.Equal(Color.red, Colour("AutoBody1"));
        // Red is locked, so the bike's RickshawRotate is off and Next raises the reward prompt
        // instead of advancing.
        Assert.True(On("Lock"));
        Assert.False(Find("Bike").GetComponent<RickshawRotate>().enabled);
        Run("tap NextBtn");
        Assert.True(On("RewardAdScreen"));
        Assert.False(On("Bike"));
        Run("tap NoBtn");
        Assert.False(On("RewardAdScreen"));
        Assert.True(On("Bike"));
        // After Yes closes the prompt, stepping forward reaches yellow, which shows no lock, turns
        // rotation on and lets Next proceed.
        Run("tap NextBtn", "tap YesBtn");
        Assert.False(On("RewardAdScreen"));
        Run("tap ForwardBtn");
        Assert.Equal(Color.yellow, Colour("WheelForward", 2));
        Assert.False(On("Lock"));
        Assert.True(Find("Bike").GetComponent<RickshawRotate>().enabled);
        Run("tap NextBtn");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void UnlockedLevelsHaveTheirLocksHiddenAndButtonsOn()
    {
        // With three levels unlocked, Lock3 is hidden and LevelThree is enabled while level four
        // stays locked. The show output agrees.
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Menu();
        Run("tap Play", "tap SelectBtn");
        Assert.False(On("Lock3"));
        Assert.True(On("Lock4"));
        string shown = Run("show");
        Assert.DoesNotContain("Lock3", shown);
        Assert.Contains("Lock4", shown);
        Assert.True(Find("LevelThree").GetComponent<Button>().enabled);
        Assert.False(Find("LevelFour").GetComponent<Button>().enabled);
    }

    [Fact]
    public void PickingALevelStoresItShowsAnAdAndOpensGamePlay()
    {
        Menu();
        // Only level one is open, so tapping LevelTwo changes nothing. LevelOne stores
        // SelectedLevel 1, plays an ad and loads GamePlay between 3.9 and 4.1 seconds.
        Run("tap Play", "tap SelectBtn", "tap LevelTwo");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.False(On("loadingIMG"));
        Assert.Contains("Ad video", Run("tap LevelOne", "wait 3.9"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal("LevelSelection", Scene);
        Run("wait 0.2");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void BackOpensVehicleSelection()
    {
        Menu();
        Run("tap Play", "tap SelectBtn", "tap backbtnfun");
        Assert.Equal("AutoSelection", Scene);
    }

    [Fact]
    public void LevelSelectionOpensAfterTheLastLevelIsBeaten()
    {
        // 16 is one past the fifteenth level. Opening the screen must raise no exception, and
        // level fifteen stays open.
        PlayerPrefs.SetInt("UnlockedLevels", 16);
        Menu();
        Assert.DoesNotContain("Exception", Run("tap Play", "tap SelectBtn"));
        Assert.False(On("Lock15"));
        Assert.True(Find("LevelFifteen").GetComponent<Button>().enabled);
    }

    [Fact]
    public void LevelsElevenToFifteenCanBePicked()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 15);
        Menu();
        Run("tap Play", "tap SelectBtn");
        // Levels 14 and 15 are swapped so that the last tap, level 14, is the one loaded, and its
        // objective is checked after the wait.
        string[] names = { "LevelEleven", "LevelTwelve", "LevelThirteen", "LevelFifteen", "LevelFourteen" };
        int[] ids = names.Select(n => { Run("tap " + n); return StaticVariables.levelId; }).ToArray();
        Assert.Equal(new[] { 11, 12, 13, 15, 14 }, ids);
        Run("wait 4");
        Assert.True(On("Level14"));
        Assert.EndsWith("pass from close by 7 cars", Text("ObjectiveText"));
    }
}
