/*
 * xUnit tests that drive the fight levels through the static Game helpers and then check the
 * resulting state: which objects are shown, HUD texts, Time.timeScale, saved PlayerPrefs keys and
 * the text the run writes out. Every test but one starts from Level(), and several call Fight()
 * before acting. Actions go to Run as strings that name a script method with an optional argument,
 * a "set" of a component field on a named object, or a "wait" in seconds. Tests seed saved
 * progress with PlayerPrefs before the scene or command that reads it.
 */
using Example;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Game;

public class FightTests
{
    /// <summary>
    /// Reads the enabled flag of the NavMeshAgent on the named object; the pause and toggle tests
    /// use it.
    /// </summary>
    static bool AgentOn(string enemy)
    {
        return Get<NavMeshAgent>(enemy).enabled;
    }

    [Fact]
    public void LevelLoadsPlayerEnemiesRingAndHud()
    {
        Level();
        // With no saved position the player clone should stand exactly on PlayerSpawn0.
        Assert.Equal(GameObject.Find("PlayerSpawn0").transform.position, GameObject.Find("player0(Clone)").transform.position);
        Assert.True(Shown("Sword0") && !Shown("Sword1"));
        Assert.True(Shown("EnemyAI0(Clone)") && Shown("EnemyAI3(Clone)"));
        Assert.True(Shown("BG_0_0(Clone)"));
        Assert.Equal("SCORE 0", Text("Score"));
        Assert.Equal("4", Text("Enemies"));
        Assert.Equal("100", Text("Health"));
        // A fresh boot, choosing 4_Level from the menu and waiting 4.5 s must give a scene with 8
        // enemies, against the 4 that Level() gives.
        Commands.Boot();
        Run("MainMenu._play", "LevelSelection.levelLoad 4_Level", "wait 4.5");
        Assert.Equal("8", Text("Enemies"));
        Assert.Equal("100", Text("Health"));
    }

    [Fact]
    public void ASavedPositionSkipsTheRowsBeforeIt()
    {
        Commands.Boot();
        // Seeds mainPlayer 1 with the key 1Level1 = 2, the same key form as the 0Level1 read in
        // the player0 tests; with rows 0 and 1 skipped, 4 − 2 = 2 enemies remain and the player
        // stands on PlayerSpawn2.
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetInt("mainPlayer", 1);
        PlayerPrefs.SetFloat("Player1Health", 60);
        PlayerPrefs.SetInt("1Level1", 2);
        Run("bl_SceneLoader.LoadLevel Level1", "wait 4.5");
        Assert.Equal(GameObject.Find("PlayerSpawn2").transform.position, GameObject.Find("player1(Clone)").transform.position);
        Assert.False(Shown("EnemyAI1(Clone)"));
        Assert.True(Shown("EnemyAI2(Clone)") && Shown("BG_0_2(Clone)"));
        Assert.Equal("2", Text("Enemies"));
        Assert.Equal("60", Text("Health"));
    }

    [Fact]
    public void EnteringTheRingShowsTheFightMessage()
    {
        Level();
        // Output is accumulated so the ad-request check covers both steps; the fight message is
        // expected only after 0.5 s, not on entry.
        string output = Run("PlayerC.OnTriggerEnter Ring");
        Assert.False(Shown("Ring"));
        Assert.False(Shown("FightPanel"));
        output += Run("wait 0.5");
        Assert.True(Shown("FightPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("FightMusic", Get<AudioSource>("GameManager").clip.name);
        Assert.Contains("Ad request", output);
    }

    [Fact]
    public void FightStartWakesThatPositionsEnemies()
    {
        Level();
        Fight();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Get<CanvasGroup>("HUD").alpha);
        Assert.True(Shown("btn_PAUSE") && !Shown("FightPanel"));
        Assert.True(Get<v_AIController>("EnemyAI0(Clone)").enabled);
        Assert.True(Get<AiHealthCheck>("EnemyAI0(Clone)").enabled);
        Assert.True(Get<v_SpriteHealth>("HealthBar").enabled);
        // Only the enemy at the current position, 0, is woken; EnemyAI1 stays off.
        Assert.False(Get<v_AIController>("EnemyAI1(Clone)").enabled);
        Assert.True(Get<MeshCollider>("Area").enabled);
    }

    [Fact]
    public void EnemyDownMovesToTheNextPosition()
    {
        Level();
        Fight();
        // Player health is set to 70 before the kill so that the saved Player0Health can be
        // checked; 3 s after the kill the count goes from 4 to 3, 0Level1 becomes 1 and background
        // BG_0_1 replaces BG_0_0.
        Run("set player0(Clone) vThirdPersonController.currentHealth 70", "set EnemyAI0(Clone) v_AIController.currentHealth 0", "wait 3");
        Assert.Equal("3", Text("Enemies"));
        Assert.Equal(1, PlayerPrefs.GetInt("0Level1"));
        Assert.Equal(70f, PlayerPrefs.GetFloat("Player0Health"));
        Assert.True(Shown("BG_0_1(Clone)") && !Shown("BG_0_0(Clone)"));
        // Four more seconds bring the EnemyDownPanel and stop time; btn_GO resumes it.
        Run("wait 4");
        Assert.True(Shown("EnemyDownPanel"));
        Assert.Equal(0, Time.timeScale);
        Run("ButtonHandler.buttonDownEvent btn_GO");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("btn_PAUSE") && !Shown("EnemyDownPanel"));
    }

    [Fact]
    public void AKillWhileThePlayerIsDeadDoesNotAdvance()
    {
        Level();
        Fight();
        // Same kill as above but with the player at 0 health, so 0Level1 must stay 0 and no new
        // background appears.
        Run("set player0(Clone) vThirdPersonController.currentHealth 0", "set EnemyAI0(Clone) v_AIController.currentHealth 0", "wait 3");
        Assert.Equal(0, PlayerPrefs.GetInt("0Level1"));
        Assert.False(Shown("BG_0_1(Clone)"));
    }

    [Fact]
    public void TheLastKillCompletesTheLevel()
    {
        Level(3);
        Run("UI_Manager.GetPoints");
        Fight();
        // Drops the 6 characters of "SCORE " so that, for example, "SCORE 0" leaves "0" to compare
        // with score_txt and the saved SCORE.
        string score = Text("Score").Substring(6);
        Run("set EnemyAI3(Clone) v_AIController.currentHealth 0", "wait 3");
        Assert.Equal("LEVEL COMPLETED", Text("Title"));
        Assert.True(Shown("btn_MAINMENU") && Shown("btn_LEVEL") && Shown("btn_TWITTER") && Shown("btn_NEXT"));
        Assert.False(Shown("btn_RETRY") || Shown("btn_RESUME"));
        Assert.Equal(1, Throw("LevelStatePanel"));
        Assert.Equal(score, Text("score_txt"));
        Assert.Equal(score, PlayerPrefs.GetInt("SCORE").ToString());
        // Completing the level stores Player1Level 1, resets 0Level1 to 0 and restores
        // Player0Health to 100.
        Assert.Equal(1, PlayerPrefs.GetInt("Player1Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("0Level1"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("Player0Health"));
    }

    [Fact]
    public void TheEnemyCountFallsByOneAKillOverTheLevel()
    {
        Level();
        // Kill k leaves 3 − k enemies: 3, 2, 1, 0; after each of the first three, 4 s of waiting
        // and btn_GO lead into the next fight, while the fourth kill ends the level.
        for (int k = 0; k < 4; k++)
        {
            Fight();
            Run("set EnemyAI" + k + "(Clone) v_AIController.currentHealth 0", "wait 3");
            Assert.Equal((3 - k).ToString(), Text("Enemies"));
            if (k < 3)
            {
                Run("wait 4", "ButtonHandler.buttonDownEvent btn_GO");
            }
        }
        Assert.Equal("LEVEL COMPLETED", Text("Title"));
    }

    [Fact]
    public void NoHealthFailsTheLevelOnce()
    {
        Level();
        string output = Run("set player0(Clone) vThirdPersonController.currentHealth 0", "wait 4");
        Assert.Equal("LEVEL FAILED", Text("Title"));
        Assert.True(Shown("btn_RETRY") && !Shown("btn_NEXT"));
        // Four seconds of waiting after death must show the interstitial exactly once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "HandleInterstitialOpened"));
        Assert.DoesNotContain("not ready", output);
    }

    [Fact]
    public void PauseAndResume()
    {
        Level();
        Fight();
        Run("wait 1");
        string output = Run("ButtonHandler.buttonDownEvent btn_PAUSE");
        Assert.Contains("HandleInterstitialOpened", output);
        Assert.Equal("PAUSE", Text("Title"));
        Assert.True(Shown("btn_RESUME") && !Shown("btn_PAUSE"));
        Assert.False(AgentOn("EnemyAI0(Clone)"));
        Assert.Equal(0, Time.timeScale);
        output = Run("ButtonHandler.buttonDownEvent btn_RESUME");
        Assert.Contains("Ad request", output);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("btn_PAUSE") && !Shown("LevelStatePanel"));
        // Right after resume the agent is still off; it comes back on only after a further 0.2 s.
        Assert.False(AgentOn("EnemyAI0(Clone)"));
        Run("wait 0.2");
        Assert.True(AgentOn("EnemyAI0(Clone)"));
    }

    [Fact]
    public void AgentsToggleOnlyFromTheSavedPosition()
    {
        Level();
        // Seeds position 2 directly: the first call leaves EnemyAI1 on and EnemyAI2 off, and the
        // second call turns EnemyAI2 on.
        PlayerPrefs.SetInt("0Level1", 2);
        Run("ButtonHandler.EnmeyAiDisableNavMesh");
        Assert.True(AgentOn("EnemyAI1(Clone)"));
        Assert.False(AgentOn("EnemyAI2(Clone)"));
        Run("ButtonHandler.EnmeyAiDisableNavMesh");
        Assert.True(AgentOn("EnemyAI2(Clone)"));
    }

    [Theory]
    [InlineData("btn_RETRY", "Level1")]
    [InlineData("btn_RESPAWN", "Level1")]
    [InlineData("btn_MAINMENU", "MainMenu")]
    public void LevelButtonsLoadTheirScene(string button, string scene)
    {
        Level();
        // Time is stopped first so the later check shows that the button itself restores timeScale
        // to 1.
        Time.timeScale = 0;
        Run("ButtonHandler.buttonDownEvent " + button, "wait 3");
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        // The player clone should exist only when the loaded scene is Level1.
        Assert.Equal(scene == "Level1", Shown("player0(Clone)"));
    }

    [Fact]
    public void NextLoadsTheFollowingLevel()
    {
        Level();
        // Next is pressed from the pause panel and must raise CurrentLevel from 1 to 2.
        Run("ButtonHandler.buttonDownEvent btn_PAUSE", "ButtonHandler.buttonDownEvent btn_NEXT", "wait 4.5");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("100", Text("Health"));
        Assert.True(Shown("EnemyAI3(Clone)"));
        Assert.Equal("8", Text("Enemies"));
    }

    [Fact]
    public void LevelButtonOpensTheVehiclePanel()
    {
        Level();
        Run("ButtonHandler.buttonDownEvent btn_LEVEL", "wait 0.1");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.Equal(1, Throw("VehiclePanel"));
        Assert.Equal("Mount1", Get<Flying_Camera>("Main Camera").currentMount.name);
    }

    [Fact]
    public void DealsAcceptAndContinue()
    {
        Level();
        string output = Run("ButtonHandler.buttonDownEvent btn_ACCEPT");
        Assert.True(Shown("DealsPanel") && Shown("btn_PAUSE"));
        Assert.Equal(1, Get<CanvasGroup>("HUD").alpha);
        Assert.Contains("Ad request", output);
        Time.timeScale = 0;
        Run("ButtonHandler.buttonDownEvent btn_CONTINUE");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NothingSelectedDoesNothing()
    {
        Level();
        // With no button given the command must print nothing and leave the HUD as it was.
        Assert.Equal("", Run("ButtonHandler.buttonDownEvent"));
        Assert.True(Shown("btn_PAUSE"));
    }
}
