/*
 * Covers saving on quit or on an Android pause, and loading on start or resume, including money
 * earned while away. The last-online time is kept in PlayerPrefs under LastOnlineDate, so AwayFor
 * pushes it back to fake time away before the next load. Offline pay for each job is its income
 * times passedTime over its completion time, rounded, and jobs bought in the running session are
 * left out.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Saving, loading, time away, and deleting the saves.</summary>
public class SaveTests : GameTest
{
    public SaveTests()
    {
        Program.Start();
    }

    // Moves the saved time back, as if the player had been away that long.
    static void AwayFor(int seconds)
    {
        // Subtracting the seconds makes the next load see that much more time since the last save.
        PlayerPrefs.SetInt("LastOnlineDate", PlayerPrefs.GetInt("LastOnlineDate") - seconds);
    }

    [Fact]
    public void QuitSavesAndTheNextStartRestoresWithOfflineEarnings()
    {
        BuyFactories(2);
        Main.IncreaseTap(0);
        Main.adToken = 2;
        long money = Main.money, spent = Main.spentMoney;
        float tapIncome = Main.tapIncome;
        // Quit saves the game; AwayFor then edits the saved time, and Save writes it before the
        // new start loads it.
        Run("quit");
        AwayFor(100);
        PlayerPrefs.Save();
        Program.Start();

        // Jobs come back in purchase order, and the third factory stays unlocked by the second
        // purchase.
        Assert.Equal(new[] { Main.shopList[0].name, Main.shopList[1].name }, Array.ConvertAll(Jobs, j => j.jobName));
        Assert.Equal(spent, Main.spentMoney);
        Assert.Equal(tapIncome, Main.tapIncome);
        Assert.Equal(2, Main.adToken);
        Assert.True(Find(Main.shopList[2].name).activeInHierarchy);
        long offline = 0;
        foreach (JobScript job in Jobs)
            offline += Convert.ToInt64(job.income * (Main.passedTime / job.completionTime));
        Assert.InRange(Main.passedTime, 100, 102);
        Assert.Equal(money + offline, Main.money);
        Assert.StartsWith("You were last online on ", TextOf("Question"));
        Assert.Contains("earned: " + offline + "$", TextOf("Question"));
    }

    [Fact]
    public void AFactoryBoughtThisSessionEarnsNothingOffline()
    {
        BuyFactories(1);
        JobScript job = Jobs[0];
        Main.passedTime = 100;
        // A newly bought job returns only its name and adds nothing. Once the flag is cleared it
        // returns name->amount, for example income 10 over a 5-second cycle gives 10 × 100 / 5 =
        // 200.
        Assert.Equal(job.jobName, job.OfflineMoneyCalc());
        Assert.Equal(0, Main.offlineMoney);
        job.newlyBought = false;
        Assert.Equal(job.jobName + "->" + Convert.ToInt64(job.income * 100 / job.completionTime), job.OfflineMoneyCalc());
    }

    [Fact]
    public void OnAndroidPauseSavesAndResumeShowsTheEarnings()
    {
        BuyFactories(1);
        Restart();
        // With the platform set to Android, pause saves the job names, and resume pays for the
        // time away without a restart.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        Run("pause");
        Assert.Equal(Main.shopList[0].name, PlayerPrefs.GetString("ButtonNames"));
        AwayFor(100);
        long money = Main.money;
        Run("resume");
        Assert.True(Main.money > money);
        Assert.StartsWith("You were last online on ", TextOf("Question"));
    }

    [Fact]
    public void ASavedUpgradeCostOfABillionLoads()
    {
        BuyFactories(1);
        string name = Main.shopList[0].name;
        Run("quit");
        string[] saved = PlayerPrefs.GetString(name).Split(':');
        // The second colon-separated field of the job's save, the upgrade cost, is replaced with
        // 1e9 written as float text, which must load back as the same float.
        saved[1] = 1e9f.ToString();
        PlayerPrefs.SetString(name, string.Join(":", saved));
        PlayerPrefs.Save();
        Program.Start();
        Assert.Equal(1e9f, Assert.Single(Jobs).upgradeCost);
    }

    [Fact]
    public void DeleteSavesAsksThenClearsEverything()
    {
        BuyFactories(1);
        Restart();
        ShowTab("SettingsBack", "OptionsTab");
        Run("click DeleteSaves");
        Assert.StartsWith("Are you sure", TextOf("Question"));
        // Answering No keeps the saves; answering Yes removes them and zeroes money.
        Run("click No");
        Assert.True(PlayerPrefs.HasKey("Money"));

        Run("click DeleteSaves");
        Run("click Yes");
        Assert.False(PlayerPrefs.HasKey("Money"));
        Assert.Equal(0, Main.money);
        Assert.Equal(0, Main.spentMoney);
        // Past the next event tick the saves must still be absent. After a restart no jobs remain,
        // the first factory can be bought, and the first tutorial panel shows.
        Run("wait " + (Main.eventTimer + 1));
        Assert.False(PlayerPrefs.HasKey("Money"));
        Restart();
        Assert.Empty(Main.buttons);
        Assert.True(Find(Main.shopList[0].name).GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(Main.tutorialPanels[0].activeSelf);
    }
}
