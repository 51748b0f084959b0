/*
 * Tests for the main menu: the first-run defaults, Play, the game reset, the fighter shop paid for
 * with SCORE, the one-second lock on presses, and the ad banner. Each test starts from
 * Commands.Boot and then drives the menu's objects directly, reading PlayerPrefs and what is
 * shown.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MainMenuTests
{
    [Fact]
    public void FirstRunWritesTheDefaultsOnce()
    {
        Commands.Boot();
        string prefs = Run("prefs");
        // The dump must hold these defaults in this order; carriage returns are dropped so the
        // check works with either line ending.
        Assert.Contains("_isLoginOnce True\nAD True\nmainPlayer 0\nSfx 0.5\nsoundOnOff 0\nVolumeLevel 0.5", prefs.Replace("\r", ""));
        PlayerPrefs.SetFloat("Sfx", 0.9f);
        // Reloading the menu keeps a changed Sfx, since the defaults are only written once.
        Run("bl_SceneLoader.LoadLevel MainMenu");
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Sfx"));
    }

    [Fact]
    public void PlayOpensLevelSelection()
    {
        Commands.Boot();
        Run("MainMenu._play");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        // Play also saves TotalLevel as 1 on a fresh save.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalLevel"));
    }

    [Fact]
    public void ResetGameWipesAndWritesTheDefaults()
    {
        Commands.Boot();
        PlayerPrefs.SetInt("SCORE", 500);
        PlayerPrefs.SetFloat("Sfx", 0.9f);
        // The reset wipes SCORE and then writes the defaults again, Sfx and the first-run flag
        // included.
        Run("MainMenu.ResetGame");
        Assert.Equal(0, PlayerPrefs.GetInt("SCORE"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sfx"));
        Assert.Equal("True", PlayerPrefs.GetString("_isLoginOnce"));
    }

    [Fact]
    public void FighterShopBuysAndSelectsAFighter()
    {
        Commands.Boot();
        PlayerPrefs.SetInt("SCORE", 2500);
        Run("PlayerSelect.right_bttn");
        Assert.True(Shown("Fighter1") && !Shown("Fighter0"));
        Assert.Equal("2000", Text("CostText"));
        Assert.True(Get<Image>("Lock").enabled);
        Run("PlayerSelect.Buy_bttn");
        // 2500 minus fighter 1's 2000 price leaves 500, and the lock and cost are hidden once the
        // fighter is owned.
        Assert.Equal(500, PlayerPrefs.GetInt("SCORE"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player1"));
        Assert.False(Get<Image>("Lock").enabled);
        Assert.False(Shown("Cost"));
        // Selecting makes the fighter the main one and hides the Select button.
        Run("PlayerSelect.SelectSword");
        Assert.Equal(1, PlayerPrefs.GetInt("mainPlayer"));
        Assert.False(Shown("Select"));
    }

    [Fact]
    public void FighterZeroIsFreeAndTheOthersPriced()
    {
        Commands.Boot();
        Assert.False(Get<Image>("Lock").enabled);
        Assert.False(Shown("Cost") || Shown("Select"));
        // Waits a second between presses, since faster presses are ignored; fighter 2 costs 5000
        // and fighter 3 costs 10000.
        Run("wait 1", "PlayerSelect.right_bttn", "wait 1", "PlayerSelect.right_bttn");
        Assert.Equal("5000", Text("CostText"));
        Run("wait 1", "PlayerSelect.right_bttn");
        Assert.Equal("10000", Text("CostText"));
        Run("wait 1", "PlayerSelect.right_bttn");
        Assert.True(Shown("Fighter3"));
    }

    [Fact]
    public void APressWithinASecondIsIgnored()
    {
        Commands.Boot();
        // The second press falls within the same second and is ignored, so only one step is taken.
        Run("PlayerSelect.right_bttn", "PlayerSelect.right_bttn");
        Assert.True(Shown("Fighter1"));
        // After the wait, the first right reaches Fighter2, and the next right and the left are
        // both ignored.
        Run("wait 1", "PlayerSelect.right_bttn", "PlayerSelect.right_bttn", "PlayerSelect.left_bttn");
        Assert.True(Shown("Fighter2"));
    }

    [Fact]
    public void TooLittleScoreShowsTheMessageAndBuysNothing()
    {
        Commands.Boot();
        PlayerPrefs.SetInt("SCORE", 1999);
        // 1999 is one short of the 2000 price, so nothing changes but the message.
        Run("PlayerSelect.right_bttn", "PlayerSelect.Buy_bttn");
        Assert.True(Shown("NoScoreMessage"));
        Assert.Equal(1999, PlayerPrefs.GetInt("SCORE"));
        Assert.Equal(0, PlayerPrefs.GetInt("Player1"));
        Assert.True(Get<Image>("Lock").enabled);
    }

    [Fact]
    public void SelectShowsOnlyForAnOwnedFighterNotChosen()
    {
        Commands.Boot();
        PlayerPrefs.SetInt("Player1", 1);
        Run("PlayerSelect.right_bttn");
        // Select shows for an owned fighter that is not the main one; after mainPlayer becomes 1,
        // leaving that fighter and coming back hides it.
        Assert.True(Shown("Select"));
        PlayerPrefs.SetInt("mainPlayer", 1);
        Run("wait 1", "PlayerSelect.right_bttn", "wait 1", "PlayerSelect.left_bttn");
        Assert.False(Shown("Select"));
    }

    [Fact]
    public void BannerPicksAnAdAgainWhenAskedTo()
    {
        Commands.Boot();
        var banner = Get<Image>("AdBanner");
        Assert.StartsWith("Ad", banner.overrideSprite.name);
        banner.overrideSprite = null;
        // Clearing AdLoaded makes the banner pick a sprite again and set the flag back to true.
        Run("set AdBanner RandomAd.AdLoaded False");
        Assert.StartsWith("Ad", banner.overrideSprite.name);
        Assert.True(RandomAd.AdLoaded);
    }
}
