using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no saved prefs, on the Windows player.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        Engine.Clear();
    }

    protected static MainScript Main { get { return Camera.main.GetComponent<MainScript>(); } }

    protected static string Run(string command) { return Program.Run(command); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

    /// <summary>Quits, as the player would, and starts the game again.</summary>
    protected static void Restart()
    {
        Run("quit");
        Program.Start();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
