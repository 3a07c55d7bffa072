/*
 * Tests that drive the game through its loaded scene: each test starts it with Program.Start, acts
 * through the Run command strings (click, wait, quit) or direct calls, and checks the MainScript
 * state on Main along with the text and active flags of scene objects. Tests that change saved
 * values restart the game so that values read back at start are checked too.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start, taps, the shop, factories and levels, through the loaded scene.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Each test gets a new instance, so each one starts from the state that Program.Start builds.
    /// </summary>
    public ShopTests()
    {
        Program.Start();
    }

    /// <summary>
    /// A level counts as locked while its "Lock" child is active.
    /// </summary>
    static bool Locked(int level) { return Find("Level" + level).transform.FindChild("Lock").gameObject.activeSelf; }

    [Fact]
    public void StartReadsTheConfigAndBuildsTheShop()
    {
        // Levels are numbered from 0, so the highest level among the shops plus one gives the
        // level count.
        int levels = Main.shopList.Max(s => s.level) + 1;
        Assert.Equal(21, levels);
        Assert.All(Enumerable.Range(0, levels), level => Assert.NotNull(Find("Level" + level)));
        // At start only level 0 is open; level 1 waits for spending.
        Assert.False(Locked(0));
        Assert.True(Locked(1));
        Assert.True(Find(Main.shopList[0].name).activeInHierarchy);
        Assert.Equal("0$", TextOf("Money"));
        Assert.True(Main.tutorialPanels[0].activeSelf);
    }

    [Fact]
    public void TapEarnsAndItsParticleGoesAway()
    {
        // Starting from 0, one tap earns exactly 1.
        Assert.Equal("clicked TapButton", Run("click TapButton"));
        Assert.Equal(1, Main.money);
        Assert.Equal("1$", TextOf("Money"));
        Assert.NotNull(Find("Particle(Clone)"));
        // The particle must be gone by 1.5 seconds after the tap.
        Run("wait 1.5");
        Assert.Null(Find("Particle(Clone)"));
    }

    [Fact]
    public void TapUpgradeChargesRaisesIncomeAndShowsTheNextPrice()
    {
        Main.money = 1500;
        ShowTab("ShopBack", "GenericTab");
        // With 1500 the upgrade costs 1000 and leaves 500.
        Run("click TapUpgrade");
        Assert.Equal(500, Main.money);
        Assert.Equal(1000, Main.spentMoney);
        Assert.Equal(3, Main.tapIncome);
        Assert.Equal("Increase tap efficiency\nNext upgrade costs: 2006$", Main.tapTexts[0].text);
        // 500 is less than the 2006 now asked, so this click changes nothing.
        Run("click TapUpgrade");
        Assert.Equal(500, Main.money);
    }

    [Fact]
    public void MoneyAndPricesPastTenToTheEighteenAreKeptAndPaidInFull()
    {
        const long unit = 1000000000000000000;
        // One unit of 10^18 plus 5.
        Main.money = unit + 5;
        Run("wait 0.2");
        // After a frame only the 5 below 10^18 stays in money; the unit is still counted, as the
        // display shows 1 Quintillion.
        Assert.Equal(5, Main.money);
        Assert.Equal("1  Quintillion$", TextOf("Money"));
        ShowTab("ShopBack", "GenericTab");
        Run("click TapUpgrade");
        // Paying 1000 from 10^18 + 5 leaves 10^18 - 995, all of which now fits in money.
        Assert.Equal(unit - 995, Main.money);

        Run("quit");
        // Saved holder and cost values for the restart: 12 in ExtraMoneyHolder and a price whose
        // tapCost_Extra is 10.
        PlayerPrefs.SetString("Money", "0");
        PlayerPrefs.SetString("ExtraMoneyHolder", "12");
        PlayerPrefs.SetString("tapCost", "1000");
        PlayerPrefs.SetString("tapCost_Extra", "10");
        PlayerPrefs.Save();
        Program.Start();
        ShowTab("ShopBack", "GenericTab");
        Run("click TapUpgrade");
        // The assertions match 12·10^18 minus 10·10^18 + 1000, which leaves 2·10^18 - 1000, shown
        // as 1 Quintillion plus 10^18 - 1000 in money.
        Assert.Equal(unit - 1000, Main.money);
        Assert.Equal("1  Quintillion$", TextOf("Money"));
        // The next price is not affordable, so money stays the same.
        Run("click TapUpgrade");
        Assert.Equal(unit - 1000, Main.money);
    }

    [Fact]
    public void BuyingAFactorySpendsAddsARowAndMarksTheButtonSold()
    {
        Shop first = Main.shopList[0];
        Main.money = first.cost - 1;
        // One short of the cost: nothing is bought and nothing is charged.
        Run("click " + first.name);
        Assert.Empty(Main.buttons);
        Assert.Equal(first.cost - 1, Main.money);

        Main.money = first.cost;
        Run("click " + first.name);
        Assert.Equal(0, Main.money);
        Assert.Equal(first.cost, Main.spentMoney);
        Assert.Equal(first.name, Assert.Single(Jobs).jobName);
        Assert.Equal(first.describtion, TextOf("Question"));
        // After the purchase the shop button shows its Sell marker.
        Assert.True(Find(first.name).transform.FindChild("Sell").gameObject.activeSelf);
        Run("click Yes");
        Assert.Null(Find("Dialog"));
    }

    [Fact]
    public void AFreeFactoryRewardIsUsedBeforeMoney()
    {
        Main.freeFactoryReward = 1;
        // Money is 0 here, so the purchase can only be paid for by the reward.
        Run("click " + Main.shopList[1].name);
        Assert.Single(Main.buttons);
        Assert.Equal(0, Main.freeFactoryReward);
        Assert.Equal(0, Main.spentMoney);
    }

    [Fact]
    public void FactoriesFillTheirBarAndPayIncome()
    {
        Shop first = Main.shopList[0];
        BuyFactories(1);
        long money = Main.money;
        Image bar = Main.buttons[0].transform.FindChild("ProgressBar").GetComponent<Image>();
        // At half the completion time the bar is about half full and no income has been paid yet.
        Run("wait " + first.completionTime / 2);
        Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
        Assert.Equal(money, Main.money);
        Run("wait " + first.completionTime / 2);
        Assert.Equal(money + first.income, Main.money);
    }

    [Fact]
    public void AFactoryBoughtLaterFirstPaysOneCycle()
    {
        // Time passed before a purchase brings no extra income: after one cycle exactly one income
        // has been paid.
        Run("wait 300");
        Shop first = Main.shopList[0];
        BuyFactories(1);
        long money = Main.money;
        Run("wait " + (first.completionTime + 0.1f));
        Assert.Equal(money + first.income, Main.money);
    }

    [Fact]
    public void ClickingARowUpgradesItAndRecordsThePricePaid()
    {
        BuyFactories(1);
        JobScript job = Jobs[0];
        float income = job.income, cost = job.upgradeCost;
        long money = Main.money, spent = Main.spentMoney;
        Run("click Job(Clone)");
        // The cost is a float, so the expected money uses the truncated long value.
        Assert.Equal(money - (long)cost, Main.money);
        Assert.Equal(spent + (long)cost, Main.spentMoney);
        Assert.True(job.income > income);
        Assert.True(job.upgradeCost > cost);
        Assert.Contains("upgrade costs: " + job.upgradeCost, job.transform.FindChild("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void SellingAFactoryAsksThenRefundsAndDisablesItsButton()
    {
        Shop first = Main.shopList[0];
        BuyFactories(1);
        long money = Main.money;
        Run("click " + first.name);
        // Answering No leaves both the row and the money as they were.
        Run("click No");
        Assert.Single(Main.buttons);
        Assert.Equal(money, Main.money);

        Run("click " + first.name);
        Run("click Yes");
        Assert.Empty(Main.buttons);
        Assert.Null(Find("Job(Clone)"));
        // Yes returns the factory's cost plus one income and removes its row.
        Assert.Equal(money + first.cost + first.income, Main.money);
        // A sold shop button can't be clicked again.
        Assert.Equal(first.name + " is not interactable", Run("click " + first.name));
    }

    [Fact]
    public void ASoldLastFactoryStaysSoldAfterARestart()
    {
        Shop first = Main.shopList[0];
        BuyFactories(1);
        // Restart is used so the sale is checked from saved state as well as in memory.
        Restart();
        Assert.Single(Main.buttons);
        Run("click " + first.name);
        Run("click Yes");
        Restart();
        Assert.Empty(Main.buttons);
        Assert.Equal(first.name + " is not interactable", Run("click " + first.name));
    }

    [Fact]
    public void PastTheFactoryLimitTheLimitDialogShowsUntilASlotIsBought()
    {
        // One purchase more than the limit: it is refused, the limit dialog appears and tutorial
        // panel 4 is shown.
        BuyFactories(Main.GetMaxFac() + 1);
        Assert.Equal(Main.GetMaxFac(), Main.buttons.Count);
        Assert.StartsWith("You have reached the max amount of factories", TextOf("Question"));
        Assert.True(Main.tutorialPanels[4].activeSelf);

        ShowTab("ShopBack", "GenericTab");
        long money = Main.money;
        int max = Main.GetMaxFac();
        // A new slot costs 10000, and the price then shown is 20000.
        Run("click MaxFactories");
        Assert.Equal(max + 1, Main.GetMaxFac());
        Assert.Equal(money - 10000, Main.money);
        Assert.EndsWith("Upgrade cost: 20000$", Main.maxFacButton.transform.FindChild("Text").GetComponent<Text>().text);
        ShowTab("ShopBack", "FactoriesTab");
        // Once the limit is raised, the shop at index max can be bought.
        Run("click " + Main.shopList[max].name);
        Assert.Equal(max + 1, Main.buttons.Count);
    }

    [Fact]
    public void SpendingUnlocksLevelsWithPowerAtTenAndTheMarketAtTwenty()
    {
        BuyFactories(2);
        Assert.False(Locked(1));
        Assert.True(Find(Main.shopList[2].name).activeInHierarchy);
        Assert.True(Locked(2));

        // Spending 10,000,000 opens levels up to 10 but not 11.
        Main.money = Main.spentMoney = 10000000;
        Run("wait 0.1");
        Assert.False(Locked(10));
        Assert.True(Locked(11));
        Assert.False(Main.switchButton.activeSelf);
        // Buying Battery opens level 20 and shows the switch button and the second and third tap
        // texts.
        Run("click Battery");
        Assert.False(Locked(20));
        Assert.True(Find("SwitchButton").activeSelf);
        Assert.True(Main.tapTexts[1].transform.parent.gameObject.activeSelf);
        Assert.True(Main.tapTexts[2].transform.parent.gameObject.activeSelf);

        // The market button stays disabled until Stock Market has been bought.
        Assert.Equal("MarketButton is not interactable", Run("click MarketButton"));
        Run("click Stock Market");
        Assert.Equal("clicked MarketButton", Run("click MarketButton"));
        Assert.NotNull(Find("Market"));
    }

    [Fact]
    public void ALockedLevelsShopCannotBeBought()
    {
        Main.money = 1000000;
        // Level shops above 0 are hidden while locked, so the press is called on the object
        // directly.
        Main.PressShop(Main.shopScrollView.FindChild("Level1/" + Main.shopList[2].name).gameObject);
        Assert.Empty(Main.buttons);
        Assert.Equal(1000000, Main.money);
    }

    [Fact]
    public void LevelTabsShowTheirPriceAndHideTheirShopsUntilUnlocked()
    {
        Transform level10 = Main.shopScrollView.FindChild("Level10");
        Assert.Equal("Level - 10", level10.FindChild("LevelDisplay").GetComponent<Text>().text);
        Assert.StartsWith("Spend: ", level10.FindChild("Lock/Panel/Text").GetComponent<Text>().text);
        Assert.Equal(Main.lockColors[0], level10.FindChild("Lock/Panel").GetComponent<Image>().color);
        // Level 10 uses the first lock colour, while level 9 uses a different one.
        Assert.NotEqual(Main.lockColors[0], Main.shopScrollView.FindChild("Level9/Lock/Panel").GetComponent<Image>().color);
        Assert.All(Main.shopList, s => Assert.NotNull(Main.shopScrollView.FindChild("Level" + s.level + "/" + s.name)));
        // Every shop has an object under its level, but Find returns none for shops above level 0
        // while they are locked.
        Assert.All(Main.shopList.Where(s => s.level > 0), s => Assert.Null(Find(s.name)));
    }

    [Fact]
    public void ConfigCommentLinesAreSkipped()
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "CommentTest.txt");
        // Of these lines only "Real" ends up in shopList, with cost 7; the comment-like lines and
        // the line with "A/B" in it add nothing.
        File.WriteAllText(file, "0:5\n// 7:8\n#\n/ # a comment, not a section\nReal:7:0:2:3:4:5:Real Shop:Described.::0\nSkipped:1:0:2:3:4:5:Shop:A/B::0\n");
        MainScript main = new GameObject("config").AddComponent<MainScript>();
        main.ReadConfigFile("CommentTest");
        // The file is deleted before the asserts, so the parsed entries have to be held in
        // shopList by then.
        File.Delete(file);
        Assert.Equal("Real", Assert.Single(main.shopList).name);
        Assert.Equal(7, main.shopList[0].cost);
    }
}
