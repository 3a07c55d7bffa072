using System;
using System.IO;
using System.Linq;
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

    protected static JobScript[] Jobs { get { return Main.buttons.Select(b => b.GetComponent<JobScript>()).ToArray(); } }

    /// <summary>Buys the first `count` factories of levels 0 to 9, in order, each unlocking the next.</summary>
    protected static void BuyFactories(int count)
    {
        Main.money = 1000000;
        foreach (Shop shop in Main.shopList.Where(s => s.level < 10).Take(count))
            Run("click " + shop.name);
    }

    /// <summary>Spends enough for level 10 and buys the Battery there.</summary>
    protected static void ReachLevel10()
    {
        Main.money = Main.spentMoney = 10000000;
        Run("wait 0.1");
        Run("click Battery");
    }

    /// <summary>Flips a tab group back (refused where it is not shown), then to the tab's view.</summary>
    protected static void ShowTab(string back, string tab)
    {
        Run("click " + back);
        Run("wait 1.5");
        Run("click " + tab);
        Run("wait 1.5");
    }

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
