// Plays the scenes as the example builds them, with the example's own commands, and reads what changed.
using System;
using System.Collections.Generic;
using System.IO;
using AppAdvisory.social;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    readonly StringWriter output = new();

    protected Play()
    {
        Engine.prefs.Clear();
        Engine.keys.Clear();
        Engine.quit = false;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.platform = RuntimePlatform.Android;
        LeaderboardManager.bestScore = 0;
        CannonMovment.gameOver = false;
        Console.SetOut(output);
        Host.Boot();
    }

    /// <summary>Saved prefs as the game finds them at a fresh start.</summary>
    protected static void Restart(params (string key, object value)[] saved)
    {
        foreach (var (key, value) in saved) Engine.prefs[key] = value;
        Host.Boot();
    }

    protected static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);
    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static object Pref(string key) => Engine.prefs.GetValueOrDefault(key);
    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static Game_Manager StartGame(params string[] more)
    {
        Run("click Navigator.OnPlay", "press Space");
        Run(more);
        return Find<Game_Manager>();
    }
}
