/*
 * Base class for both test classes: its constructor resets PlayerPrefs, quality and shared statics
 * before each test, and its helpers load scenes, run player commands and read named objects, with
 * StartRound, AllButOne and Win each building on the one before.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and fresh statics, loads a scene with the start's own
// builders and drives it with the commands a player types.
public abstract class Play
{
    /// <summary>
    /// Receives all console output, since the constructor redirects it here.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    [ModuleInitializer]
    internal static void KeepPrefsApart()
    {
        // Runs once when the module loads, before any test.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
    }

    protected Play()
    {
        // xUnit creates a new instance per test, so this clears whatever the previous test left.
        PlayerPrefs.DeleteAll();
        QualitySettings.SetQualityLevel(0);
        GameScript.shooting = false;
        Engine.quit = false;
        Console.SetOut(output);
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Program.Step();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    protected static string Scene() { return SceneManager.GetActiveScene().name; }
    /// <summary>
    /// False when any parent is inactive.
    /// </summary>
    protected static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
    protected static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<UILabel>(name).text; }
    protected static int[] Levels() { return PlayerPrefsX.GetIntArray("levels"); }

    // The level, past GO!
    protected static void StartRound(string level)
    {
        Load(level);
        // 3.5 s passes the 3-second countdown.
        Run("wait 3.5");
    }

    // Every target falls but Cannon2, which has one hp-step left.
    protected static void AllButOne(string level)
    {
        StartRound(level);
        // The last 2.1 s lets both houses fall, two seconds after their last hit.
        Run("hit House1 Projectile", "hit House1 Projectile", "hit House2 Projectile", "trigger House2 Fire", "hit Bowman Projectile",
            "hit Cannon1 Projectile", "hit Cannon1 Projectile", "hit Cannon1 Projectile", "hit Cannon2 Projectile", "hit Cannon2 Projectile", "wait 2.1");
    }

    protected static void Win(string level, float timeLeft)
    {
        AllButOne(level);
        // Set before the final hit so the rating reads it.
        Get<MainCanvas>("MainCanvas").cass = timeLeft;
        Run("hit Cannon2 Projectile");
    }

    protected static void Lose()
    {
        for (int i = 0; i < 10; i++)
            Run("hit Dragon Ball");
    }
}
