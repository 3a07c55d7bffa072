/*
 * Tests formatting and money rules on components added to a bare GameObject, so no scene or
 * Program.Start is needed.
 */
using UnityEngine;
using Xunit;

/// <summary>Rules the jobs rest on that need no scene.</summary>
public class RulesTests : GameTest
{
    static T Script<T>() where T : Component, new()
    {
        return new GameObject("rules").AddComponent<T>();
    }

    [Fact]
    public void MoneyDisplayUsesTheLargestUnitAndTheExtraHolder()
    {
        MainScript main = Script<MainScript>();
        Assert.Equal("999999", main.ConvertMoneyDisplay(999999, 0));
        Assert.Equal("1.50M", main.ConvertMoneyDisplay(1500000, 0));
        Assert.Equal("2.50B", main.ConvertMoneyDisplay(2500000000, 0));
        Assert.Equal("3.00Tr", main.ConvertMoneyDisplay(3000000000000, 0));
        Assert.Equal("4.00 Quadrillion", main.ConvertMoneyDisplay(4000000000000000, 0));
        // A nonzero second argument switches to units from Quintillion up and ignores the first,
        // so 7 gives "7  Quintillion" and 2000000 gives 2.00 Septillion; below a million, money
        // shows in full.
        Assert.Equal("7  Quintillion", main.ConvertMoneyDisplay(123, 7));
        Assert.Equal("2.00 Septillion", main.ConvertMoneyDisplay(0, 2000000));
    }

    [Fact]
    public void SpendingNeedsEnoughMoney()
    {
        MainScript main = Script<MainScript>();
        main.money = 100;
        // A spend that fits subtracts and returns true, and one over the balance returns false and
        // leaves money alone. A negative amount adds money, so 40 becomes 50.
        Assert.True(main.ComputeCorrectMoneySpending(60));
        Assert.Equal(40, main.money);
        Assert.False(main.ComputeCorrectMoneySpending(41));
        Assert.Equal(40, main.money);
        Assert.True(main.ComputeCorrectMoneySpending(-10));
        Assert.Equal(50, main.money);
    }

    [Fact]
    public void TimeOfflineSplitsIntoDaysHoursMinutesSeconds()
    {
        Statistics stats = Script<Statistics>();
        // 90061 seconds is 86400 + 3600 + 60 + 1, one of each unit.
        stats.longesTimeOffline = 90061;
        Assert.Equal("1 Days 1 Hours 1 Minutes 1 Seconds", stats.ConvertTime());
        stats.longesTimeOffline = 59;
        Assert.Equal("0 Days 0 Hours 0 Minutes 59 Seconds", stats.ConvertTime());
    }

    [Fact]
    public void JobDisplayUsesTheLargestUnit()
    {
        JobScript job = Script<JobScript>();
        // Unlike the money display, job values shorten from a thousand up, use K, and drop
        // trailing zeros, so 1500 gives 1.5K and 3e9 gives 3B.
        Assert.Equal("1000", job.ConvertDisplay(1000));
        Assert.Equal("1.5K", job.ConvertDisplay(1500));
        Assert.Equal("2.5M", job.ConvertDisplay(2500000));
        Assert.Equal("3B", job.ConvertDisplay(3e9f));
        Assert.Equal("4Tr", job.ConvertDisplay(4e12f));
    }
}
