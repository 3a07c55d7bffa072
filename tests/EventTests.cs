/*
 * Checks the game's random events through the console host, with the event chance set to 100.
 * Slowing events must scale the completion time of the job they name by their factor just once and
 * leave a saved mark. A paying event must fire on some calls but not all, and must show its reward
 * in a matching message. The event list is read by reflection from MainScript's non-public
 * eventList field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Random events, each eventTimer.</summary>
public class EventTests : GameTest
{
    public EventTests()
    {
        Program.Start();
        Main.eventProbability = 100;
    }

    static List<MyEvent> Events
    {
        get { return (List<MyEvent>)typeof(MainScript).GetField("eventList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main); }
    }

    [Fact]
    public void EventsSlowTheNamedJobsOnlyOnce()
    {
        BuyFactories(4);
        Main.eventTimer = 1;
        List<MyEvent> slowing = Events.Where(e => e.type == 2).ToList();
        Dictionary<string, float> before = Jobs.ToDictionary(j => j.jobName, j => j.completionTime);
        Run("wait 120");
        Assert.NotEmpty(slowing);
        foreach (MyEvent e in slowing)
        {
            Assert.True(PlayerPrefs.HasKey("event" + e.id));
            // The expected time is the pre-wait time multiplied once by reward2, so an event
            // applied twice in the 120 seconds would fail here.
            Assert.Equal(before[e.requirements] * e.reward2, Jobs.Single(j => j.jobName == e.requirements).completionTime);
        }
    }

    [Fact]
    public void AnEventFiresOnlyWhenEveryJobItNamesIsOwnedAndTypeOnePays()
    {
        BuyFactories(2);
        MyEvent tip = Events.Single(e => e.type == 1 && e.requirements == Main.shopList[0].name);
        Assert.Contains(Events, e => e.requirements.Split(';').Contains(Main.shopList[1].name) && e.requirements.Contains(';'));
        int fired = 0;
        for (int i = 0; i < 60; i++)
        {
            long money = Main.money;
            Main.TryEvent();
            // A call that leaves money unchanged counts as not fired. Each firing must be the tip
            // event, whose reward1 is subtracted, so a negative reward1 adds money and shows as a
            // positive amount in the message.
            if (Main.money == money) continue;
            fired++;
            Assert.Equal(money - tip.reward1, Main.money);
            Assert.Equal(tip.describtion + "\nAdded " + -tip.reward1 + " extra money!", TextOf("Question"));
        }
        // Firing on every one of the 60 calls, or on none, fails the test.
        Assert.InRange(fired, 1, 59);
    }
}
