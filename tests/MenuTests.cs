/*
 * Xunit tests for the splash and main menu. The splash starts the ads and banner and hands over
 * after two seconds. The menu's buttons open vehicle selection, toggle sound, run the exit dialog
 * and open store pages.
 */
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashStartsTheAdsThenOpensTheMenuAfterTwoSeconds()
    {
        // false picks vehicle selection rather than colour selection as scene 2.
        Game.Start(false);
        Run("wait 1.9");
        Assert.True(Advertisement.IsReady());
        Assert.Equal("defaultBanner", Admob.banner);
        Assert.Equal("Splash", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LoadingCoverHidesAfterFourSecondsAndAnInterstitialShows()
    {
        Game.Start(false);
        // The menu opens at about 2 seconds, so its loading cover is still up at 5.9 seconds and
        // gone by 6.1, four seconds after the menu.
        Assert.Contains("Interstitial", Run("wait 2.1"));
        Run("wait 3.8");
        Assert.True(On("LoadingScreen"));
        Run("wait 0.2");
        Assert.False(On("LoadingScreen"));
    }

    [Fact]
    public void PlayOpensVehicleSelection()
    {
        Menu();
        Run("tap Play");
        Assert.Equal("AutoSelection", Scene);
    }

    [Fact]
    public void SoundButtonFlipsTheFlagAndSprite()
    {
        Menu();
        Run("tap SoundBtn");
        Assert.False(StaticVariables.SoundToggle);
        Assert.Equal("SoundOff", Find("SoundBtn").GetComponent<Image>().sprite.name);
        Run("tap SoundBtn");
        Assert.True(StaticVariables.SoundToggle);
        Assert.Equal("SoundOn", Find("SoundBtn").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ExitDialogClosesOnNoAndQuitsOnYes()
    {
        Menu();
        Run("tap ExitBtn");
        Assert.True(On("ExitDialog"));
        Run("tap NoBtn");
        Assert.False(On("ExitDialog"));
        Assert.Contains("Quit", Run("tap ExitBtn", "tap YesBtn"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MoreAppsAndRateUsOpenTheStore()
    {
        Menu();
        string opened = Run("tap MoreApps", "tap RateUS");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", opened);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", opened);
    }
}
