/*
 * Tests for Level1 extras beyond the fight itself: score points, the time-up panel, interstitial
 * ads, sword trails, the torch light and ground spells. Most tests start from Game.Level, which
 * loads a fresh Level1 with its HUD up, then drive commands through Game.Run and read scene
 * objects, components and PlayerPrefs back. Because PlayerPrefs and the loaded scene are shared
 * state, the assembly turns off parallel test runs.
 */
using System;
using Example;
using UnityEngine;
using Xunit;
using static Game;

public class LevelExtrasTests
{
    [Fact]
    public void PointsShowAndAreSavedWhenAPositionIsCleared()
    {
        Level();
        Run("UI_Manager.GetPoints");
        // The number is read from the seventh character on, and int.Parse accepts surrounding
        // whitespace around it.
        int points = int.Parse(Text("Score").Substring(6));
        // The points vary from one load to the next, so only their range is checked.
        Assert.InRange(points, 20, 49);
        // Points are shown at once but are not saved while the position is still being fought.
        Assert.Equal(0, PlayerPrefs.GetInt("SCORE"));
        Fight();
        // Zeroing the cloned enemy's health clears the position, and the three-second wait lets
        // that clear be handled before SCORE is read.
        Run("set EnemyAI0(Clone) v_AIController.currentHealth 0", "wait 3");
        // From a saved SCORE of zero, the saved total equals exactly the points that were shown.
        Assert.Equal(points, PlayerPrefs.GetInt("SCORE"));
    }

    [Fact]
    public void TimeUpShowsTheTimeOverPanelAlone()
    {
        Level();
        Run("UI_Manager.Timeup");
        Assert.True(Shown("btn_RESPAWN"));
        Assert.False(Shown("btn_PAUSE"));
        // An alpha of 0 means the HUD is faded out while the time-over panel is up.
        Assert.Equal(0, Get<CanvasGroup>("HUD").alpha);
    }

    [Fact]
    public void InterstitialsAlternateBetweenTheTwoUnits()
    {
        Level();
        // Each show flips both the saved ADname and the unit id that the next request prints, so
        // two shows in a row give two different values.
        Run("AD.ShowInterstitial");
        Assert.Equal("PartnerOne", PlayerPrefs.GetString("ADname"));
        Assert.Contains("UNIT_ID_A", Run("AD.RequestInterstitial"));
        Run("AD.ShowInterstitial");
        Assert.Equal("Priralio", PlayerPrefs.GetString("ADname"));
        Assert.Contains("UNIT_ID_B", Run("AD.RequestInterstitial"));
    }

    [Fact]
    public void AnInterstitialNotLoadedIsNotShown()
    {
        Level();
        Run("AD.ShowInterstitial");
        // The second show comes before any request has loaded a new ad, so it only prints the
        // not-ready message and leaves ADname as it was.
        Assert.Contains("Interstitial is not ready yet.", Run("AD.ShowInterstitial"));
        Assert.Equal("PartnerOne", PlayerPrefs.GetString("ADname"));
    }

    [Fact]
    public void SwordTrailShowsAboutHalfTheTimeForASecond()
    {
        Level();
        var trail = Get<MeleeWeaponTrail>("Sword0");
        int on = 0;
        for (int i = 0; i < 100; i++)
        {
            // Emit is cleared before each call so that every sample counts a single Fx roll; 25 to
            // 75 hits out of 100 means roughly even odds.
            trail.Emit = false;
            Run("SwordFX.Fx");
            on += trail.Emit ? 1 : 0;
        }
        Assert.InRange(on, 25, 75);
        Run("wait 1");
        // A second later, any trail that Fx turned on has turned itself off again.
        Assert.False(trail.Emit);
    }

    [Fact]
    public void TheChosenWeaponAloneIsShownAndTrails()
    {
        // Boots by hand so that mainWeapon is already set when the scene loads and picks which
        // sword to show.
        Commands.Boot();
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetInt("mainWeapon", 2);
        Run("bl_SceneLoader.LoadLevel Level1");
        Assert.True(Shown("Sword2"));
        Assert.False(Shown("Sword0") || Shown("Sword1") || Shown("Sword3"));
        var trail = Get<MeleeWeaponTrail>("Sword2");
        // Fx emits only some of the time, so up to 30 tries are made; at even odds, 30 misses in a
        // row happen about once in a billion runs.
        for (int i = 0; i < 30 && !trail.Emit; i++)
        {
            Run("SwordFX.Fx");
        }
        Assert.True(trail.Emit);
        // Switching the weapon hides the old sword and shows the new one straight away.
        Run("weaponL.enableCurrectWeapon 1");
        Assert.True(Shown("Sword1") && !Shown("Sword2"));
    }

    [Fact]
    public void TorchSliderKeepsTheLightInRange()
    {
        Level();
        Run("set Torch Torchelight.IntensityLight 9");
        // A value above the slider range is clamped to 2, and a value below it is clamped to 0.
        Assert.Equal(2, Get<Torchelight>("Torch").IntensityLight);
        Run("set Torch Torchelight.IntensityLight -1");
        Assert.Equal(0, Get<Torchelight>("Torch").IntensityLight);
    }

    [Fact]
    public void ASpellSpawnsOnTheGroundAndLastsItsDuration()
    {
        Level();
        Run("SC_SpawnSpellLocationGround.SpawnSpell EnemySpawn3");
        Transform spell = GameObject.Find("Spell(Clone)").transform;
        Vector3 hit = GameObject.Find("EnemySpawn3").transform.position;
        // The spell takes the x and z of the spawn point but a fixed height of 0.5.
        Assert.Equal(new Vector3(hit.x, 0.5f, hit.z), spell.position);
        Assert.Equal("SpellSpawner", spell.parent.name);
        // The spell lasts about three seconds: it is still there at 2.9 s and gone by 3.1 s.
        Run("wait 2.9");
        Assert.True(Shown("Spell(Clone)"));
        Run("wait 0.2");
        Assert.False(Shown("Spell(Clone)"));
    }

    [Fact]
    public void SpellPartsTurnPulseAndFaceTheCamera()
    {
        Level();
        Run("SC_SpawnSpellLocationGround.SpawnSpell EnemySpawn0");
        Transform sparks = GameObject.Find("Sparks").transform;
        // Sparks points along world forward yet its rotation is not identity, so it is turned
        // about its own forward axis.
        Assert.True((sparks.forward - Vector3.forward).magnitude < 0.001f);
        Assert.NotEqual(Quaternion.identity, sparks.rotation);
        Transform core = GameObject.Find("Core").transform;
        Vector3 before = core.forward;
        Run("wait 1");
        Vector3 after = core.forward;
        // In one second Core turns 50 degrees about the vertical, so the x/z dot product of its
        // old and new forward is cos 50°, about 0.643.
        Assert.Equal(MathF.Cos(50 * MathF.PI / 180), before.x * after.x + before.z * after.z, 3);
        // The scale pulses as 2 to the power sin(2t), so it swings between 0.5 and 2 around 1.
        Assert.Equal(Mathf.Pow(2, Mathf.Sin(Time.time * 2)), core.localScale.x, 3);
        // Once isRotating is false, the facing stays where it was.
        Run("set Core SC_Rotation.isRotating False", "wait 0.5");
        Assert.Equal(after, core.forward);
        Assert.Equal(Camera.main.transform.rotation, GameObject.Find("Glow").transform.rotation);
    }

    [Fact]
    public void AFiredSpellFliesForwardAtItsSpeed()
    {
        Level();
        Run("SC_SpawnSpellLocationGround.SpawnSpell EnemySpawn0");
        Transform spell = GameObject.Find("Spell(Clone)").transform;
        float z = spell.position.z;
        Run("SC_Projectile.FireProjectile PlayerSpawn1", "wait 1");
        Assert.Equal("PlayerSpawn1", Get<SC_Projectile>("Spell(Clone)").target.name);
        // A gain of 5 to 5.2 along z in one second means a speed of about 5 units a second, with
        // the spell's height kept at 0.5.
        Assert.InRange(spell.position.z - z, 5, 5.2f);
        Assert.Equal(0.5f, spell.position.y, 3);
    }
}
