/*
 * Tests for the LevelSelection scene: menu panels, Escape handling, sound and volume settings, the
 * car shop, garage upgrades, level buttons, the saved-level prompt, swipes and the camera. Each
 * panel's move is read from the "throw" integer on its Animator: 1 while it moves in, 2 while it
 * moves out, 0 while it is left alone. Boot wipes PlayerPrefs and then loads the scene with a
 * chosen UINumber, so every test starts from an empty save. The shops read coins from the "Coin"
 * pref, so after setting it a test calls UpdateCoin or getData before buying anything.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelSelectionTests
{
    /// <summary>
    /// These are all the panels the menu moves; the delay theory zeroes each one so that only the
    /// call under test sets a value.
    /// </summary>
    static readonly string[] Panels = { "MainMenuPanel", "WarningPanel", "LoadingPanel", "VehiclePanel", "GaragePanel", "SettingPanel", "LevelPanel" };

    static void Boot(string uiNumber = "0")
    {
        Commands.Boot();
        // The prefs are wiped after Commands.Boot, so that the scene's first-run writes happen on
        // an empty save.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("UINumber", int.Parse(uiNumber));
        // The 0.1 s wait lets the scene's start-up run before any test reads it.
        Run("bl_SceneLoader.LoadLevel LevelSelection", "wait 0.1");
    }

    [Fact]
    public void MenuButtonsMoveThePanels()
    {
        Boot();
        // On an empty save the scene owns and chooses the first car.
        Assert.Equal(1, PlayerPrefs.GetInt("car1"));
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
        Assert.Equal(1, Throw("MainMenuPanel"));
        // Play moves the main menu out at once, while the vehicle panel stays at 0 until its
        // three-second delay has passed.
        Run("MainMenuBttn_Click.play", "wait 1");
        Assert.Equal(2, Throw("MainMenuPanel"));
        Assert.Equal(0, Throw("VehiclePanel"));
        Run("wait 2");
        Assert.Equal(1, Throw("VehiclePanel"));
        Run("MainMenuBttn_Click.setMenuNumber 1");
        Assert.Equal(1, PlayerPrefs.GetInt("UINumber"));
    }

    [Theory]
    [InlineData("play", "MainMenuPanel", "VehiclePanel", 3)]
    [InlineData("vehicleBack", "VehiclePanel", "MainMenuPanel", 0)]
    [InlineData("vehiclePlay", "VehiclePanel", "LevelPanel", 0.5)]
    [InlineData("garage 0", "VehiclePanel", "GaragePanel", 2)]
    [InlineData("garage 1", "GaragePanel", "VehiclePanel", 1)]
    [InlineData("Setting 0", "MainMenuPanel", "SettingPanel", 2)]
    [InlineData("Setting 1", "SettingPanel", "MainMenuPanel", 1)]
    [InlineData("levelBack", "LevelPanel", "VehiclePanel", 1)]
    [InlineData("loadingPanel", "LevelPanel", "LoadingPanel", 1)]
    public void EachPanelMoveWaitsItsDelay(string call, string leaving, string entering, float delay)
    {
        Boot();
        foreach (string panel in Panels)
        {
            Get<Animator>(panel).SetInteger("throw", 0);
        }
        Run("MainMenuBttn_Click." + call);
        if (delay > 0)
        {
            // The entering panel is checked 0.1 s before its delay and again 0.1 s after it; for
            // vehiclePlay that means still 0 at 0.4 s and 1 at 0.6 s. A zero delay skips the early
            // check.
            Run("wait " + (delay - 0.1f));
            Assert.Equal(0, Throw(entering));
        }
        Run("wait 0.2");
        Assert.Equal(1, Throw(entering));
        Assert.Equal(2, Throw(leaving));
    }

    [Theory]
    [InlineData("1", "VehiclePanel", "Mount1")]
    [InlineData("2", "LevelPanel", "Mount2")]
    public void SavedMenuNumberPicksTheScreenAndMount(string uiNumber, string panel, string mount)
    {
        // A saved UINumber of 1 opens the vehicle panel with the camera on Mount1, and 2 opens the
        // level panel on Mount2, while the main menu stays untouched.
        Boot(uiNumber);
        Assert.Equal(1, Throw(panel));
        Assert.Equal(0, Throw("MainMenuPanel"));
        Assert.Equal(mount, Get<Flying_Camera>("Main Camera").currentMount.name);
    }

    [Fact]
    public void EscapeGoesBackAtMostOnceInTwoSeconds()
    {
        Boot();
        // The first Escape brings up the warning panel; the second, only 1.1 s later, is ignored;
        // the third, 2.2 s after the first, moves the warning out and the main menu back in.
        Run("key Escape", "wait 1.1");
        Assert.Equal(1, Throw("WarningPanel"));
        Assert.Equal(2, Throw("MainMenuPanel"));
        Run("key Escape", "wait 1.1");
        Assert.Equal(1, Throw("WarningPanel"));
        Run("key Escape", "wait 1.1");
        Assert.Equal(2, Throw("WarningPanel"));
        Assert.Equal(1, Throw("MainMenuPanel"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        Boot();
        // Each press flips the listener pause, the saved flag between 1 and 0, and the button
        // sprite.
        Run("MainMenuBttn_Click.soundOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));
        Assert.Equal("Sound2", Get<Image>("SoundButton").overrideSprite.name);
        Run("MainMenuBttn_Click.soundOnOff");
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        Assert.Equal("Sound1", Get<Image>("SoundButton").overrideSprite.name);
    }

    [Fact]
    public void MoreGamesOpensTheStoreAndQuitEndsTheStart()
    {
        Boot();
        Assert.Contains("Application.OpenURL https://", Run("MainMenuBttn_Click.Moregames"));
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        // Runs the console loop of Commands.Main on scripted input (play, quit, show), catching
        // its output and putting the real console back afterwards; the last thing printed must be
        // the quit.
        System.Console.SetIn(new StringReader("MainMenu._play\nMainMenuBttn_Click.Quit_app\nshow\n"));
        System.Console.SetOut(output);
        Commands.Main();
        System.Console.SetOut(console);
        Assert.EndsWith("Application.Quit", output.ToString().Trim());
    }

    [Fact]
    public void ResetGameRestartsTheShops()
    {
        Boot();
        PlayerPrefs.SetInt("Coin", 7000);
        // With 7000 coins and car 2 chosen, the reset zeroes the coins, keeps only the first car
        // owned, returns to car 1 and locks level 2 again.
        Run("CarSelection.UpdateCoin", "CarSelection.right_bttn");
        Run("MainMenuBttn_Click.resetGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car1"));
        Assert.Equal("0", Text("Coins"));
        Assert.Equal(1, CarSelection.carNumber);
        Assert.False(Get<Button>("2_Level").interactable);
    }

    [Fact]
    public void SettingsApplyAndSaveTheVolumes()
    {
        Boot();
        Assert.Equal(0.5f, Get<Slider>("Music").value);
        Assert.Equal(0.5f, AudioListener.volume);
        // The slider values take effect only when their handlers run: music sets both the listener
        // volume and VolumeLevel, while sfx is only saved to Sfx.
        Run("set Music Slider.value 0.8", "Setting.musicHandler", "set Sfx Slider.value 0.3", "Setting.sfxHandler");
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("VolumeLevel"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sfx"));
    }

    [Fact]
    public void CarShopBuysAndDrivesACar()
    {
        Boot();
        // The first car is owned, so Prev is off and no cost is shown.
        Assert.False(Get<Button>("Prev").interactable);
        Assert.False(Shown("Cost"));
        Run("CarSelection.right_bttn");
        Assert.Equal("Car2", Get<Flying_Camera>("Main Camera").currentMount.name);
        Assert.Equal("Car2", Get<Image>("CarImage").overrideSprite.name);
        Assert.Equal("5000", Text("CostText"));
        // The garage is hidden for a car that is not owned.
        Assert.False(Shown("Garage"));
        // With no coins, Buy opens the store panel instead of buying.
        Run("CarSelection.Buy_bttn");
        Assert.True(Shown("StorePanel"));
        PlayerPrefs.SetInt("Coin", 6000);
        Run("CarSelection.UpdateCoin", "CarSelection.Buy_bttn", "CarSelection.Drive_bttn");
        // 6000 minus Car2's 5000 price leaves 1000, and Drive saves car 2 as the chosen car.
        Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void ArrowsStopAtTheFirstAndLastCar()
    {
        Boot();
        // Left on the first car changes nothing; two rights reach car 3, the last one, which turns
        // Next off and costs 10000.
        Run("CarSelection.left_bttn");
        Assert.Equal(1, CarSelection.carNumber);
        Run("CarSelection.right_bttn", "CarSelection.right_bttn");
        Assert.Equal(3, CarSelection.carNumber);
        Assert.False(Get<Button>("Next").interactable);
        Assert.True(Get<Button>("Prev").interactable);
        Assert.Equal("10000", Text("CostText"));
        // Choosing a car directly turns the arrows back on to match.
        Run("CarSelection.busselection 2");
        Assert.True(Get<Button>("Next").interactable);
    }

    [Fact]
    public void DrivingALockedCarKeepsTheSavedOne()
    {
        Boot();
        // Driving a car that is not owned leaves the saved choice on car 1.
        Run("CarSelection.busselection 3", "CarSelection.Drive_bttn");
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void GarageBuysOneLevelAClick()
    {
        Boot();
        PlayerPrefs.SetInt("Coin", 5000);
        Run("Store.getData");
        // Car 1's first item starts at level 1 and costs 1000.
        Assert.Equal(1, Get<Slider>("ShopLevel1").value);
        Assert.Equal("1000", Text("Price1"));
        Run("Store.Mall shope_1");
        // Buying it spends 1000, which leaves 4000, raises the saved level to 2 and makes the next
        // price 2000.
        Assert.Equal(4000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("1_shope_1_1"));
        Assert.Equal("2000", Text("Price1"));
        Assert.Equal("4000", Text("GarageCoins"));
        // Picking item 2 first does not stop shope_1 from buying its own level: another 2000 is
        // spent, leaving 2000, and the level goes to 3.
        Run("Store.Mall shopeItem_2", "Store.Mall shope_1");
        Assert.Equal(2000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3, PlayerPrefs.GetInt("1_shope_1_1"));
    }

    [Fact]
    public void GaragePricesFollowTheCarAndStopAtLevelFive()
    {
        Boot();
        PlayerPrefs.SetInt("Coin", 99999);
        PlayerPrefs.SetInt("2_shope_3_1", 5);
        Run("CarSelection.busselection 2", "Store.getData");
        // With car 2 chosen the prices are higher; item 3 is already at level 5 and shows 11000.
        Assert.Equal("3000", Text("Price1"));
        Assert.Equal("11000", Text("Price3"));
        Run("Store.Mall shope_3");
        // At level 5 the buy is refused: the level, the slider and the coins all stay as they
        // were.
        Assert.Equal(5, PlayerPrefs.GetInt("2_shope_3_1"));
        Assert.Equal(5, Get<Slider>("ShopLevel3").value);
        Assert.Equal(99999, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void TooFewCoinsShowTheMessageForTwoSeconds()
    {
        Boot();
        Run("Store.getData", "Store.Mall shope_2");
        // With no coins, the message shows and the item's saved level stays unset at 0.
        Assert.True(Shown("InsufficientMessage"));
        Assert.Equal(0, PlayerPrefs.GetInt("1_shope_2_1"));
        Run("wait 2");
        // Two seconds later the message has hidden itself again.
        Assert.False(Shown("InsufficientMessage"));
    }

    [Fact]
    public void UpgradesAfterItemOne()
    {
        Boot();
        PlayerPrefs.SetInt("Coin", 5000);
        Run("Store.getData", "Store.Mall shopeItem_2");
        // With item 2 picked, upgrade_1 only prints a prompt and buys nothing.
        Assert.Contains("First upgrade 1", Run("Store.Mall upgrade_1"));
        PlayerPrefs.SetInt("1_shope_1_1", 5);
        // Once item 1 is at level 5, upgrade_1 raises its second key to 2 and spends nothing.
        Run("Store.Mall upgrade_1");
        Assert.Equal(2, PlayerPrefs.GetInt("1_shope_1_2"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
        PlayerPrefs.SetInt("1_shope_1_1", 1);
        // With item 1 picked and at level 1, upgrade_1 buys an item 1 level for 1000 instead.
        Run("Store.Mall shopeItem_1", "Store.Mall upgrade_1");
        Assert.Equal(4000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(2, PlayerPrefs.GetInt("1_shope_1_1"));
    }

    [Fact]
    public void ProgressOpensLevelButtons()
    {
        Boot();
        // On an empty save only level 1 is open, and ten level buttons exist.
        Assert.True(Get<Button>("1_Level").interactable);
        Assert.False(Get<Button>("2_Level").interactable);
        Assert.True(Shown("10_Level"));
        Assert.False(Shown("11_Level"));
        PlayerPrefs.SetInt("TotalLevel", 3);
        PlayerPrefs.SetInt("mainPlayer", 1);
        PlayerPrefs.SetInt("Player2Level", 4);
        Run("LevelSelection.ResetGame");
        // After the refresh, level 3 opens and level 4 stays shut, even though Player2Level is 4.
        Assert.True(Get<Button>("3_Level").interactable);
        Assert.False(Get<Button>("4_Level").interactable);
    }

    [Fact]
    public void LevelButtonStartsAFreshLevel()
    {
        Boot();
        Run("LevelSelection.levelLoad 1_Level");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        // Starting a level fresh saves it as the current level with full health of 100.
        Assert.Equal(100f, PlayerPrefs.GetFloat("Player0Health"));
    }

    [Theory]
    [InlineData("ResetLevel", 0)]
    [InlineData("continueLevel", 2)]
    public void ASavedLevelAsksFirst(string answer, int position)
    {
        Boot();
        PlayerPrefs.SetInt("0Level1", 2);
        Run("LevelSelection.levelLoad 1_Level");
        // A saved position keeps the scene on LevelSelection and asks first.
        Assert.True(Shown("SavedLevelMessage"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Run("LevelSelection." + answer);
        Assert.Equal("Level1", Application.loadedLevelName);
        // ResetLevel starts again from position 0, while continueLevel keeps the saved position 2.
        Assert.Equal(position, PlayerPrefs.GetInt("0Level1"));
    }

    [Fact]
    public void OnlyALongSwipeTurnsThePage()
    {
        Boot();
        // A swipe of 100 turns the page; one of 40 is too short, and one of -100 goes the other
        // way.
        Assert.Contains("right_bttn", Run("swipe 100"));
        Assert.DoesNotContain("right_bttn", Run("swipe 40"));
        Assert.DoesNotContain("right_bttn", Run("swipe -100"));
    }

    [Fact]
    public void BackLoadsTheMainMenu()
    {
        Boot();
        Run("LevelSelection.LoadMainMenu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CameraGlidesToItsMount()
    {
        Boot();
        Run("wait 1");
        Transform camera = GameObject.Find("Main Camera").transform;
        // Within a second the camera is within 0.1 of its mount, and it follows again when the car
        // changes.
        Assert.True((camera.position - GameObject.Find("Mount0").transform.position).magnitude < 0.1f);
        Run("CarSelection.right_bttn", "wait 1");
        Assert.True((camera.position - GameObject.Find("Car2").transform.position).magnitude < 0.1f);
    }
}
