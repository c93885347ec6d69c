/*
 * Runs xUnit tests of the stat scripts, driving frames by hand with Host.RunFrame. Each test class
 * derives from SceneTest, whose constructor loads a new scene, empties the collection registry and
 * builds a player with hunger 0, health 100 and a collection named player. Tests add the component
 * under test and run one frame, so it gets Awake and Start before any stat changes. Printed
 * warnings are caught by swapping Console.Out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// StatCollection.collections and the stand-in are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and registry, and joins the scripts as the example does.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameObject player = new GameObject();
    protected readonly StatCollection stats;

    protected SceneTest()
    {
        // Loading destroys every component the previous test left live, so none of them gets
        // Awake, Start or Update again.
        SceneManager.LoadScene("Test");
        StatCollection.collections.Clear();
        addStat("hunger", 0);
        addStat("health", 100);
        stats = player.AddComponent<StatCollection>();
        stats.collectionId = "player";
    }

    protected ClampedFloatStat addStat(string id, float value)
    {
        ClampedFloatStat stat = player.AddComponent<ClampedFloatStat>();
        stat.id = id;
        // The set goes through the clamp, so a value outside the default 0 to 100 is stored at the
        // nearest bound.
        stat.value = value;
        return stat;
    }

    protected ClampedFloatStat stat(string id) { return stats.getStatObject(id); }

    protected static string console(Action action)
    {
        TextWriter standard = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        // The finally restores Console.Out even when the action throws; without it, later output
        // would go into the dropped writer.
        try { action(); }
        finally { Console.SetOut(standard); }
        return written.ToString();
    }
}

public class StatCollectionTests : SceneTest
{
    [Fact]
    public void registersServesAndUnregisters()
    {
        // Registration is checked only after a frame, once the collection has had its Awake and
        // Start.
        Host.RunFrame(0.5f);
        Assert.Same(stats, StatCollection.collections["player"]);
        Assert.Equal(100, stat("health").value);
        UnityEngine.Object.Destroy(stats);
        Assert.False(StatCollection.collections.ContainsKey("player"));
    }

    [Fact]
    public void duplicateIdIsDeniedAndOnlyTheOriginalUnregisters()
    {
        StatCollection duplicate = new GameObject().AddComponent<StatCollection>();
        duplicate.collectionId = "player";
        string warning = console(() => Host.RunFrame(0.5f));
        Assert.Contains("player has already been registered", warning);
        Assert.Same(stats, StatCollection.collections["player"]);
        // Destroying the denied duplicate must not remove the original's entry.
        UnityEngine.Object.Destroy(duplicate);
        Assert.Same(stats, StatCollection.collections["player"]);
        // Destroying the GameObject destroys each of its components, the collection among them.
        UnityEngine.Object.Destroy(player);
        Assert.False(StatCollection.collections.ContainsKey("player"));
    }

    [Fact]
    public void unknownStatIdThrows()
    {
        Assert.Throws<KeyNotFoundException>(() => stat("thirst"));
    }
}

public class ClampedFloatStatTests : SceneTest
{
    [Fact]
    public void setTellsListenerNewAndOldValue()
    {
        ClampedFloatStat hunger = stat("hunger");
        List<string> heard = new List<string>();
        hunger.listener += (newVal, oldVal, from) => heard.Add($"{newVal} {oldVal} {from.id}");
        hunger.value = 30;
        Assert.Equal(new[] { "30 0 hunger" }, heard);
    }

    [Fact]
    public void setClampsAtBothBounds()
    {
        ClampedFloatStat health = stat("health");
        // Raising lowerBound does not move the stored 100; only the next set is clamped: 150
        // becomes 100 and -5 becomes 10.
        health.lowerBound = 10;
        health.value = 150;
        Assert.Equal(100, health.value);
        health.value = -5;
        Assert.Equal(10, health.value);
    }
}

public class TimedStatIncrementerTests : SceneTest
{
    [Fact]
    public void addsRateTimesDeltaTimeEachFrame()
    {
        TimedStatIncrementer incrementer = player.AddComponent<TimedStatIncrementer>();
        incrementer.stats = stats;
        incrementer.statToIncrement = "hunger";
        incrementer.rate = 4;
        Host.RunFrame(0.5f);
        Host.RunFrame(0.25f);
        // Two frames add 4 × 0.5 + 4 × 0.25 = 2 + 1 = 3.
        Assert.Equal(3, stat("hunger").value);
    }
}

public class StatLinkTests : SceneTest
{
    private StatLink link(string from, string to, float incRatio, float decRatio)
    {
        StatLink link = player.AddComponent<StatLink>();
        link.stats = stats;
        link.focusedStatId = from;
        link.linkedStatId = to;
        link.incRatio = incRatio;
        link.decRatio = decRatio;
        return link;
    }

    [Fact]
    public void passesRiseAndFallScaled()
    {
        // Hunger 0 to 40 is a rise of 40, times -1, so health goes 100 to 60; hunger 40 to 20 is a
        // change of -20, times 0.5, so health goes 60 to 50.
        link("hunger", "health", -1, 0.5f);
        Host.RunFrame(0.5f);
        stat("hunger").value = 40;
        Assert.Equal(60, stat("health").value);
        stat("hunger").value = 20;
        Assert.Equal(50, stat("health").value);
    }

    [Fact]
    public void unchangedValuePassesNothingOn()
    {
        link("hunger", "health", -1, -1);
        Host.RunFrame(0.5f);
        int updates = 0;
        stat("health").listener += (newVal, oldVal, from) => updates++;
        // The setter tells its listener even when the value stays 0, yet no update may reach
        // health.
        stat("hunger").value = 0;
        Assert.Equal(0, updates);
    }

    [Fact]
    public void loopOfTwoLinksIsCutWithAWarning()
    {
        addStat("a", 50);
        addStat("b", 50);
        link("a", "b", -1, -1);
        link("b", "a", 1, 1);
        Host.RunFrame(0.5f);
        // Each link feeds the other: a rise of 1 in a lowers b by 1, whose fall lowers a by 1, and
        // so on; the chain must stop with a printed warning.
        string warning = console(() => stat("a").value = 51);
        Assert.Contains("Warning: you might've made an infinite loop.", warning);
    }
}

public class StatThresholdBangTests : SceneTest
{
    private int bangs;

    private void bangAtOrBelow(float threshold, float cooldown)
    {
        StatThresholdBang bang = player.AddComponent<StatThresholdBang>();
        bang.stats = stats;
        bang.focusedStatId = "health";
        bang.threshold = threshold;
        bang.cooldown = cooldown;
        bang.bangListener.AddListener(() => bangs++);
        // The frame here starts the component before the test changes health.
        Host.RunFrame(0.5f);
    }

    [Fact]
    public void bangsOnEnteringThreshold()
    {
        bangAtOrBelow(50, 0);
        // 50 counts as entering, since the bang is at or below the threshold.
        stat("health").value = 50;
        Host.RunFrame(0.5f);
        Assert.Equal(1, bangs);
    }

    [Fact]
    public void bangIsNotRepeatedInsideHeldByCooldownAndDroppedOnLeaving()
    {
        bangAtOrBelow(50, 1);
        ClampedFloatStat health = stat("health");
        health.value = 40;
        Host.RunFrame(0.5f);
        // The 2 s frame passes the 1 s cooldown, yet staying inside at 30 brings no second bang.
        Host.RunFrame(2);
        health.value = 30;
        Host.RunFrame(0.5f);
        Assert.Equal(1, bangs);

        // Leaving and entering again, long after the last bang, bangs on the next frame: 2.
        health.value = 60;
        health.value = 40;
        Host.RunFrame(0.5f);
        // This entry comes only 0.5 s after that bang, so the cooldown holds it; one more 0.5 s
        // frame lets it through: 3.
        health.value = 60;
        health.value = 40;
        Host.RunFrame(0.5f);
        Assert.Equal(2, bangs);
        Host.RunFrame(0.5f);
        Assert.Equal(3, bangs);

        // The entry is undone by leaving before the frame, so even a 2 s frame brings no bang.
        health.value = 60;
        health.value = 40;
        health.value = 60;
        Host.RunFrame(2);
        Assert.Equal(3, bangs);
    }
}

public class StatChangeSceneTests : SceneTest
{
    /// <summary>
    /// With positiveBounds true the load comes when health falls from 10 to 0; with false it comes
    /// when health rises from 70 to 80.
    /// </summary>
    [Theory]
    [InlineData(0, true, 10, 0)]
    [InlineData(80, false, 70, 80)]
    public void loadsSceneOnceStatReachesThreshold(float threshold, bool positiveBounds, float before, float reached)
    {
        StatChangeScene changeScene = player.AddComponent<StatChangeScene>();
        changeScene.stats = stats;
        changeScene.focusedStatId = "health";
        changeScene.threshold = threshold;
        changeScene.positiveBounds = positiveBounds;
        changeScene.sceneToLoad = "GameOver";
        Host.RunFrame(0.5f);
        stat("health").value = before;
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        // The load happens within the set itself, with no frame run, and destroying the collection
        // takes player out of the registry.
        stat("health").value = reached;
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Assert.False(StatCollection.collections.ContainsKey("player"));
    }
}
