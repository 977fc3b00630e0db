/*
 * Test helper that sets up a known game state and drives it with host input lines, returning what
 * was printed to the console. Fresh clears the engine, the PlayerPrefs temp file and static game
 * fields, then applies the given prefs and registers scenes. Load and Level build on Fresh, and
 * all runs go through Output, which captures the console and fails the test on any recorded engine
 * error.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Starts the game as the host does, from fresh prefs, and plays host input lines.</summary>
public static class Play
{
    static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "sniper-tests.PlayerPrefs.txt");

    public static void Fresh(params (string key, object value)[] prefs)
    {
        Engine.Reset();
        PlayerPrefs.path = PrefsFile;
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
        ConsoliPELDERIXUtills.adsRemoved = false;
        myGameConstants.status = myGameConstants.whyFail = myGameConstants.levelScreen = "";
        myGameConstants.adCountLevelEnd = 0;
        myGameConstants.setArray();
        Scenes.Register();
    }

    public static string Load(string scene, params (string key, object value)[] prefs)
    {
        Fresh(prefs);
        return Run("load " + scene);
    }

    public static string Level(int level, params (string key, object value)[] prefs)
    {
        Fresh(prefs);
        // Set after Fresh, so this overrides any CurrentLevel passed in prefs.
        PlayerPrefs.SetInt("CurrentLevel", level);
        return Run("load Levels");
    }

    /// <summary>Plays host input lines (and "load SCENE"), returns what was printed; the scripts must not throw.</summary>
    public static string Run(params string[] lines) => Output(() =>
    {
        foreach (string line in lines)
        {
            // Substring(5) strips the "load " prefix; two host frames then run after the scene
            // load.
            if (line.StartsWith("load ")) { SceneManager.LoadScene(line.Substring(5)); Host.Frames(2); }
            else Host.Execute(line);
        }
    });

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        // Reached only if the action did not throw; the failure message lists every error, one per
        // line.
        Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
        return output.ToString();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static T Script<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
