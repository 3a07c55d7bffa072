/*
 * Checks power mode after reaching level 10 with the Battery bought. Taps fill power, shown as a
 * battery percentage, and upgrades on the generic tab charge money and update their texts in
 * tapTexts. Factories with a power usage draw power while they earn, both in live play and in the
 * offline calculation. AddPower keeps power between zero and the capacity.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Power mode from level 10.</summary>
public class PowerTests : GameTest
{
    public PowerTests()
    {
        Program.Start();
        ReachLevel10();
    }

    static string Battery { get { return Find("BatteryFill").transform.FindChild("Text").GetComponent<Text>().text; } }

    [Fact]
    public void PowerModeSwitchesTheTapsAndTapsFillTheBattery()
    {
        Run("click SwitchButton");
        Assert.False(Main.moneyTapButton.activeSelf);
        // Each tap adds 1, so two taps give power 2, shown as 2%.
        Run("click PowerTapButton");
        Run("click PowerTapButton");
        Assert.Equal(2, Main.power);
        Assert.Equal("2%", Battery);
        Run("click SwitchButton");
        Assert.True(Main.moneyTapButton.activeSelf);
        Assert.False(Main.powerTapButton.activeSelf);
    }

    [Fact]
    public void PowerTapUpgradeSharesTheTapPriceAndShowsTheNext()
    {
        ShowTab("ShopBack", "GenericTab");
        long money = Main.money;
        Run("click PowerTapUpgrade");
        Assert.Equal(money - 1000, Main.money);
        // The next price is 2000 plus twice the tap income, and TapUpgrade then charges that same
        // price: with tap income 1 that is 2002, so the two upgrades share one price sequence.
        string next = "Increase tap efficiency\nNext upgrade costs: " + (2000 + 2 * (long)Main.tapIncome) + "$";
        Assert.Equal(next, Main.tapTexts[1].text);
        Run("click TapUpgrade");
        Assert.Equal(money - 1000 - (2000 + 2 * 1), Main.money);
    }

    [Fact]
    public void CapacityUpgradeChargesRecordsThePriceAndShowsTheNext()
    {
        ShowTab("ShopBack", "GenericTab");
        long money = Main.money, spent = Main.spentMoney;
        Run("click CapacityUpgrade");
        // One capacity upgrade takes capacity to 200 for 10000, which is also counted in
        // spentMoney, and the next one costs 40000.
        Assert.Equal(200, Main.GetCapacity());
        Assert.Equal(money - 10000, Main.money);
        Assert.Equal(spent + 10000, Main.spentMoney);
        Assert.Equal("Increase capacity\nNext upgrade costs: 40000$", Main.tapTexts[2].text);
    }

    [Fact]
    public void APowerFactoryPaysOnlyWhilePowerLastsAndDrainsItToZero()
    {
        Shop farm = Main.shopList.First(s => s.powerUsage > 0);
        // Power is set to exactly one cycle's usage. After one completion time plus a margin,
        // power is 0 and money has risen, and the next cycle pays nothing.
        Main.power = farm.powerUsage;
        Run("click " + farm.name);
        long money = Main.money;
        Run("wait " + (farm.completionTime + 0.2f));
        Assert.Equal(0, Main.power);
        Assert.True(Main.money > money);
        money = Main.money;
        Run("wait " + farm.completionTime);
        Assert.Equal(money, Main.money);
    }

    [Fact]
    public void OfflineAPowerFactoryUsesPowerAndPaysOnlyIfItLasts()
    {
        Shop farm = Main.shopList.First(s => s.powerUsage > 0);
        Run("click " + farm.name);
        JobScript job = Assert.Single(Jobs);
        // Clearing newlyBought lets the job earn offline; a job bought in the running session
        // earns nothing offline.
        job.newlyBought = false;
        Main.passedTime = 2 * farm.completionTime;
        // Two cycles need 2 × powerUsage. One unit short gives no offline money at all, not one
        // cycle's worth, while the exact amount pays two incomes and leaves power at 0.
        Main.power = 2 * farm.powerUsage - 1;
        job.OfflineMoneyCalc();
        Assert.Equal(0, Main.offlineMoney);
        Main.power = 2 * farm.powerUsage;
        job.OfflineMoneyCalc();
        Assert.Equal(0, Main.power);
        Assert.Equal(2 * (long)farm.income, Main.offlineMoney);
    }

    [Fact]
    public void PowerStaysWithinZeroAndCapacity()
    {
        Main.AddPower(Main.GetCapacity());
        Assert.Equal(Main.GetCapacity(), Main.power);
        Main.AddPower(1);
        Assert.Equal(Main.GetCapacity(), Main.power);
        // A drain larger than the power held is refused and leaves power unchanged; a drain equal
        // to it empties power to 0.
        Main.AddPower(-Main.GetCapacity() - 1);
        Assert.Equal(Main.GetCapacity(), Main.power);
        Main.AddPower(-Main.GetCapacity());
        Assert.Equal(0, Main.power);
    }
}
