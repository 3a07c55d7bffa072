/*
 * Checks the ad token, the wheel of fortune and a turning decoration through the console host.
 * Watching an ad gives one token and disables the button for a 60-second cooldown, shown in the
 * Waiting text. A spin spends a token, and EvaulateRewards applies the reward chosen by the
 * wheel's final z angle.
 */
using UnityEngine;
using Xunit;

/// <summary>The ad token, the wheel of fortune and the turning decoration.</summary>
public class RewardTests : GameTest
{
    public RewardTests()
    {
        Program.Start();
    }

    static SpinningWithCurve Wheel { get { return Find("Wheel").GetComponent<SpinningWithCurve>(); } }

    [Fact]
    public void AnAdGivesATokenThenWaitsItsCooldown()
    {
        Assert.Equal("clicked AdButton", Run("click AdButton"));
        Assert.Equal(1, Main.adToken);
        Assert.Equal("AdButton is not interactable", Run("click AdButton"));
        // After 10 of the 60 seconds the text shows 50 left, and at 60 the button works again.
        Run("wait 10");
        Assert.Equal("Next ad is available in 50 seconds.", TextOf("Waiting"));
        Run("wait 50");
        Assert.Equal("clicked AdButton", Run("click AdButton"));
        Assert.Equal(2, Main.adToken);
    }

    [Fact]
    public void ASpinCostsATokenAndPaysTheRewardOfItsFinalAngle()
    {
        // With no token the click still goes through, but the wheel does not turn and no dialog
        // opens.
        Assert.Equal("clicked Spin", Run("click Spin"));
        Assert.Null(Find("Dialog"));
        Assert.Equal(0f, Wheel.transform.eulerAngles.z);

        Main.adToken = 1;
        Main.money = 1000;
        Run("click Spin");
        Assert.Equal(0, Main.adToken);
        // The dialog is absent 2.8 seconds in and present by 10.1, so the spin ends between the
        // two.
        Run("wait 2.8");
        Assert.Null(Find("Dialog"));
        Run("wait 7.3");
        Assert.NotNull(Find("Dialog"));
        float angle = Wheel.transform.eulerAngles.z;
        int tokens = Main.adToken, free = Main.freeFactoryReward;
        long money = Main.money;
        // The state is reset to its pre-spin values and the rewards are evaluated again from the
        // same angle; matching results show the spin paid exactly what its final angle gives.
        Main.adToken = 0;
        Main.freeFactoryReward = 0;
        Main.money = 1000;
        Wheel.EvaulateRewards();
        Assert.Equal(tokens, Main.adToken);
        Assert.Equal(free, Main.freeFactoryReward);
        Assert.Equal(money, Main.money);
    }

    /// <summary>
    /// One angle per quarter centre: 45 frees a factory, 135 adds 50% (1000 becomes 1500), 225
    /// gives 3 tokens, 315 adds 20% (1000 becomes 1200), and 90 pays nothing.
    /// </summary>
    [Theory]
    [InlineData(45, "Your next factory is for free! Congratz!", 1000, 0, 1)]
    [InlineData(135, "You have added an extra 50% to your funds!", 1500, 0, 0)]
    [InlineData(225, "You have won extra 3 tokens!", 1000, 3, 0)]
    [InlineData(315, "You have added an extra 20% to your funds!", 1200, 0, 0)]
    [InlineData(90, "It seems like you were out of luck this time.", 1000, 0, 0)]
    public void TheWheelRewardFollowsTheAngle(float angle, string message, long money, int tokens, int free)
    {
        Main.money = 1000;
        Wheel.transform.eulerAngles = new Vector3(0, 0, angle);
        Wheel.EvaulateRewards();
        Assert.Equal(message, TextOf("Question"));
        Assert.Equal(money, Main.money);
        Assert.Equal(tokens, Main.adToken);
        Assert.Equal(free, Main.freeFactoryReward);
    }

    [Fact]
    public void TheDecorationTurnsAtItsSpeed()
    {
        Transform decoration = Find("Decoration").transform;
        float start = decoration.eulerAngles.z;
        Run("wait 2");
        // The expected angle is the start plus two seconds at rotateSpeed degrees per second,
        // wrapped into 0 to 360 and compared to two decimal places.
        Assert.Equal((start + 2 * decoration.GetComponent<RotateSprite>().rotateSpeed) % 360, decoration.eulerAngles.z, 2);
    }
}
