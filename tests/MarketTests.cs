/*
 * Exercises the stock market, which the constructor opens by reaching level 10, buying the Stock
 * Market and pressing MarketButton. Each of the four slots shows a good's name and price as two
 * lines of its Text child, and an ItemCounter child shows how many are owned; the helpers below
 * parse these texts. The countdown text and the stopperFill image show the time left in a round,
 * and the end of a round brings new goods.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stock market, open from level 20.</summary>
public class MarketTests : GameTest
{
    public MarketTests()
    {
        Program.Start();
        ReachLevel10();
        Run("click Stock Market");
        Run("click MarketButton");
    }

    static MarketSimScript Market { get { return Main.GetComponent<MarketSimScript>(); } }

    static string SlotText(int slot, string path) { return Market.Buttons[slot].transform.FindChild(path).GetComponent<Text>().text; }

    static string Good(int slot) { return SlotText(slot, "Text").Split('\n')[0]; }

    /// <summary>
    /// The price line ends in a dollar sign, so "120$" parses to 120.
    /// </summary>
    static long Price(int slot) { return long.Parse(SlotText(slot, "Text").Split('\n')[1].TrimEnd('$')); }

    // The countdown text "m:ss" in seconds.
    static int Countdown
    {
        get
        {
            string[] time = Market.stopperFill.transform.GetChild(0).GetComponent<Text>().text.Split(':');
            // For example, "1:05" gives 1 × 60 + 5 = 65 seconds.
            return int.Parse(time[0]) * 60 + int.Parse(time[1]);
        }
    }

    [Fact]
    public void SlotsShowGoodsThatCanBeBoughtAndSold()
    {
        Assert.NotNull(Find("Market"));
        Assert.All(Enumerable.Range(0, 4), slot => Assert.InRange(Price(slot), Market.minCost, Market.maxCost));
        long money = Main.money, price = Price(0);
        Run("click Buy 1");
        Run("click Buy 1");
        Assert.Equal(money - 2 * price, Main.money);
        Assert.Equal("2", SlotText(0, "ItemCounter/Text"));
        // Two buys cost twice the price, and one sell refunds one price. SellAll sells the rest,
        // so money returns to where it began, and Sell or SellAll with none owned changes nothing.
        Run("click Sell 1");
        Assert.Equal(money - price, Main.money);
        Assert.Equal("1", SlotText(0, "ItemCounter/Text"));
        Run("click SellAll 1");
        Assert.Equal(money, Main.money);
        Run("click Sell 1");
        Run("click SellAll 1");
        Assert.Equal(money, Main.money);
        Assert.Equal("0", SlotText(0, "ItemCounter/Text"));
    }

    [Fact]
    public void TheCountdownRunsDownSpeedsUpForATokenAndBringsANewRound()
    {
        int start = Countdown;
        Run("wait 10");
        // The range gives one second of slack for how the shown seconds round; the fill is the
        // seconds left over 60, with the same slack.
        Assert.InRange(Countdown, start - 11, start - 10);
        Assert.InRange(Market.stopperFill.fillAmount, (start - 11) / 60f, (start - 9) / 60f);
        start = Countdown;
        // Without a token, SpeedUp leaves timerSpeed at 1. With one, it takes the token, and the
        // next 10 seconds remove 20 from the countdown, so time runs at double speed.
        Run("click SpeedUp");
        Assert.Equal(1f, Market.timerSpeed);
        Main.adToken = 1;
        Run("click SpeedUp");
        Assert.Equal(0, Main.adToken);
        Run("wait 10");
        Assert.InRange(Countdown, start - 21, start - 20);

        string good = Good(0);
        start = Countdown;
        // A 30-second wait at double speed must end the round: slot 0 gets a new good, the
        // countdown starts again higher, and the speed is back to 1.
        Run("wait 30");
        Assert.NotEqual(good, Good(0));
        Assert.True(Countdown > start);
        Assert.Equal(1f, Market.timerSpeed);
    }

    [Fact]
    public void OwnedGoodsAreKeptAcrossARestart()
    {
        string good = Good(0);
        Run("click Buy 1");
        Restart();
        // The owned amount is looked up by name in MarketItems rather than through a slot.
        Assert.Equal(1, Market.MarketItems.Single(item => item.name == good).amountOwned);
    }

    [Fact]
    public void ARoundNeverRepeatsAGoodAndEachSlotFindsItsGood()
    {
        for (int round = 0; round < 50; round++)
        {
            // The draw is run directly 50 times so its randomness is tried often; each round's
            // four slots must hold four different goods.
            Market.NextRoundOfItems();
            Market.UpdateButtons();
            Assert.Equal(4, Enumerable.Range(0, 4).Select(Good).Distinct().Count());
            for (int slot = 0; slot < 4; slot++)
                Assert.Equal(Good(slot), Market.MarketItems[Market.FindItemInMainArray(Market.Buttons[slot])].name);
            // An object that is not a slot button, here the main object, must still map to slot
            // 0's good.
            Assert.Equal(Good(0), Market.MarketItems[Market.FindItemInMainArray(Main.gameObject)].name);
        }
    }
}
