/*
 * Drives statistics, settings, tutorial panels and tab groups through the console host after
 * Program.Start, checking shown texts, interactable flags and which views exist. Tabs change in
 * two steps: a click starts a flip, and the new view appears only after a wait, which ShowTab
 * covers with 1.5-second waits. Sound is checked through what the host writes to standard error,
 * which ErrorOutput captures around a single command.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Statistics, settings, tutorial panels and tabs.</summary>
public class InterfaceTests : GameTest
{
    public InterfaceTests()
    {
        Program.Start();
    }

    static bool Interactable(string button) { return Find(button).GetComponent<Button>().interactable; }

    // What the stand-in writes to standard error while the command runs.
    static string ErrorOutput(string command)
    {
        // The previous writer is put back after the command, so output from later commands goes to
        // the usual stream again.
        TextWriter error = Console.Error;
        var captured = new StringWriter();
        Console.SetError(captured);
        Run(command);
        Console.SetError(error);
        return captured.ToString();
    }

    [Fact]
    public void StatsShowMoneyIncomeTimeOfflineFactoriesAndFromLevelTenPower()
    {
        BuyFactories(1);
        // Restarting after the purchase means the stats are read from a loaded game; the offline
        // time stays under a minute, so days, hours and minutes all read 0.
        Restart();
        ShowTab("SettingsBack", "StatsTab");
        Run("click Stats");
        JobScript job = Jobs[0];
        string stats = Main.SettingsText.text;
        Assert.Contains("Most money owned at once: " + Main.stats.mostMoneyAtOnce, stats);
        Assert.Contains("\nIncome per second: " + job.income / job.completionTime, stats);
        Assert.Contains("\nLongest time offline: 0 Days 0 Hours 0 Minutes", stats);
        // The backslash is a literal character between the owned and the maximum factory counts.
        Assert.Contains("\nFactories: 1\\" + Main.GetMaxFac(), stats);
        // The capacity and power lines appear only from level 10; after ReachLevel10 buys the
        // Battery they close the text, with capacity 100 and nothing used yet.
        Assert.DoesNotContain("Max Capacity", stats);

        ReachLevel10();
        Run("click Stats");
        Assert.EndsWith("\nMax Capacity: 100\nPower usage per second: 0", Main.SettingsText.text);
    }

    [Fact]
    public void MuteSilencesArialSetsEveryFontAndVolumeIsKept()
    {
        ShowTab("SettingsBack", "OptionsTab");
        // A tap is heard only as a line on standard error, and after Mute that line must be gone.
        Assert.Contains("sound: tap", ErrorOutput("click TapButton"));
        Run("click Mute");
        Assert.DoesNotContain("sound: tap", ErrorOutput("click TapButton"));

        Run("click Arial");
        // Every Text found, not only those on the shown tab, must take the Arial font.
        Assert.All((Text[])UnityEngine.Object.FindObjectsOfType(typeof(Text)), t => Assert.Equal(Main.arialText, t.font));

        Assert.Equal("Volume set to 0.25", Run("set Volume 0.25"));
        Assert.Equal(0.25f, Main.GetComponent<AudioSource>().volume);
        // The volume must survive a restart both in the AudioSource and in the slider.
        Restart();
        Assert.Equal(0.25f, Main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.25f, Main.volumeSlider.value);
    }

    [Fact]
    public void TutorialPanelsShowAtTheirMomentsOnceEach()
    {
        Assert.True(Main.tutorialPanels[0].activeSelf);
        // Panel 0 shows at start. Panel 1 appears between 0.5 and 2 seconds after money is set to
        // 10, panel 3 appears when the first factory is bought, and panel 2 appears on reaching
        // level 10.
        Run("click Close");
        Main.money = 10;
        Run("wait 0.5");
        Assert.False(Main.tutorialPanels[1].activeSelf);
        Run("wait 1.5");
        Assert.True(Main.tutorialPanels[1].activeSelf);
        Assert.False(Main.tutorialPanels[3].activeSelf);
        BuyFactories(1);
        Assert.True(Main.tutorialPanels[3].activeSelf);
        Assert.False(Main.tutorialPanels[2].activeSelf);
        ReachLevel10();
        Assert.True(Main.tutorialPanels[2].activeSelf);

        // Panels hidden before quitting must stay hidden after a restart and a wait, so each one
        // shows only once.
        Array.ForEach(Main.tutorialPanels, panel => panel.SetActive(false));
        Restart();
        Run("wait 2");
        Assert.All(Main.tutorialPanels, panel => Assert.False(panel.activeSelf));
    }

    [Fact]
    public void TabsFlipThenShowTheirView()
    {
        // The Factories view stays until the 1.5-second flip ends; then GenericTab becomes
        // interactable and ShopBack does not.
        Run("click ShopBack");
        Assert.NotNull(Find("Factories"));
        Run("wait 1.5");
        Assert.True(Interactable("GenericTab"));
        Assert.False(Interactable("ShopBack"));
        Assert.Null(Find("Factories"));

        Run("click GenericTab");
        Assert.Null(Find("Generic"));
        Run("wait 1.5");
        Assert.NotNull(Find("Generic"));
        Assert.False(Interactable("FactoriesTab"));
        Assert.True(Interactable("ShopBack"));

        Run("click OptionsTab");
        Run("wait 1.5");
        Assert.NotNull(Find("OptionsView"));
        Assert.Null(Find("StatsView"));
        // With OptionsTab shown, StatsTab is not interactable, and the host answers a click on it
        // with this message instead of pressing it.
        Assert.Equal("StatsTab is not interactable", Run("click StatsTab"));
    }
}
