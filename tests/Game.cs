using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start as a player would, and reads the screen back.
/// </summary>
static class Game
{
    public static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Commands.Run));
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static int Throw(string panel)
    {
        return Get<Animator>(panel).GetInteger("throw");
    }

    /// <summary>
    /// Level 1 loaded at a saved fighting position, with its HUD up.
    /// </summary>
    public static string Level(int position = 0)
    {
        Commands.Boot();
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetFloat("Player0Health", 100);
        PlayerPrefs.SetInt("0Level1", position);
        return Run("bl_SceneLoader.LoadLevel Level1", "wait 4.5");
    }

    /// <summary>
    /// Walks into the ring and starts the fight.
    /// </summary>
    public static string Fight()
    {
        return Run("PlayerC.OnTriggerEnter Ring", "wait 1", "ButtonHandler.buttonDownEvent btn_FStart");
    }
}
