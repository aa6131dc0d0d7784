// A level's course (J5): the wave, its end won or lost, Survival's waves; and the story level's
// tutorial (J8), played through the start's host and scene table.
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Level 1's wave, with a ship that kills what crosses its line of fire at one shot and lives
    /// through the rest ramming it; it fires often enough that a swarmer looping round it cannot
    /// pass between two volleys.
    /// </summary>
    static Run Level(params string[] more)
    {
        var run = new Run("BeginScene");
        run.Do("set PlayerScript.playerDamage 1000", "set PlayerScript.fireRate 10", "set PlayerScript.MaxHP 100000");
        run.Do(more);
        run.Do("load PlayScene");
        return run;
    }

    [Fact]
    public void J5_AClearedWaveWinsTheLevelWithARank()
    {
        // The shots harm nothing until the first two are counted: one could come in on the line
        // of fire.
        using (var run = Level("set PlayerScript.playerDamage 0"))
        {
            // Chargers and swarmers take turns, one every 1.5 s after 3 s.
            Assert.Contains("Enemy: 0", run.Do("wait 2.5", "count Enemy"));
            Assert.Contains("Enemy: 2", run.Do("wait 2.5", "count Enemy"));
            Assert.Contains("Charger(Clone)", run.Do("show Charger(Clone)"));
            Assert.Contains("Swarmer(Clone)", run.Do("show Swarmer(Clone)"));
            Assert.Contains("scene WinScene", run.Do("set PlayerScript.playerDamage 1000", "wait 40", "scene"));
            Assert.Contains("LeveNumber: \"1\"", run.Do("text LeveNumber"));
            Assert.Equal(2, LevelManager.Level);
            Assert.False(PlayerScript.Gameover);
            // One rank, one digit of counter 6; rank A (the digit 1) also counts in counter 3.
            int ranks = BeginScript.achievements[6];
            Assert.Contains(ranks, new[] { 1, 10, 100, 1000, 10000 });
            Assert.Equal(ranks == 1 ? 1 : 0, BeginScript.achievements[3]);
        }
    }

    [Fact]
    public void J5_ALevelIsLostWhenTheShipDies()
    {
        // Shots that harm nothing: the first charger to ram the ship ends it.
        using (var run = Level("set PlayerScript.playerDamage 0", "set PlayerScript.MaxHP 1"))
        {
            var printed = run.Do("wait 40", "scene", "text LeveNumber");
            Assert.Contains("scene WinScene\nLeveNumber: \"1\"", printed);
            Assert.Equal(1, LevelManager.Level);
            // No rank; counter 1 takes the combo multiplier, which starts at 1.
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 0 }, BeginScript.achievements);
        }
    }

    [Fact]
    public void J9_ALevelsComboAndCountersReachTheEndScreenAndOutliveAMenuVisit()
    {
        using (var run = Level("set PlayerScript.playerDamage 0", "set PlayerScript.MaxHP 1"))
        {
            // Three kills a frame apart, then the first charger to ram the ship ends the level.
            run.Do("wait 1", "send player AddPoints 10.0", "send player AddPoints 10.0", "send player AddPoints 10.0");
            Assert.Contains("progress3: \"3/25\"", run.Do("wait 40", "scene", "text progress3"));
            Assert.Contains("achievements = 0|3|0|0|0|0|0|0", run.Do("load BeginScene", "wait 1", "prefs achievements"));
            Assert.Equal(3, BeginScript.achievements[1]);
        }
    }

    [Fact]
    public void J5_SurvivalRaisesTheLevelWithEachWaveUntilTheShipDies()
    {
        using (var run = Level("set BeginScript.Survival 1"))
        {
            for (var second = 0; second < 40 && LevelManager.Level == 1; second++)
            {
                run.Do("wait 1");
            }
            Assert.Equal(2, LevelManager.Level);
            // Level 2's wave follows in the same scene.
            Assert.Contains("scene PlayScene\nwait 3.2\nEnemy: 1", run.Do("scene", "wait 3.2", "count Enemy"));
            var printed = run.Do("send player Hit 1000000.5", "scene", "wait 0.1", "text LeveNumber");
            Assert.Contains("scene WinScene\nwait 0.1\nLeveNumber: \"2\"", printed);
            Assert.Equal(2, LevelManager.Level);
        }
    }

    [Fact]
    public void J8_TheStoryLevelTeachesSalvoBlastAndMegaThenTheUpgrades()
    {
        using (var run = new Run("BeginScene"))
        {
            Assert.Contains("scene StoryScene", run.Do("tap Campain", "wait 2", "tap Save1", "wait 2", "scene"));
            // Blast stays locked until Salvo has been used; Salvo is ready 5.5 s in.
            Assert.Contains("collider=off", run.Do("show FireImg"));
            run.Do("wait 5", "tap CloneImg", "wait 0.1");
            Assert.True(PlayerScript.clone);
            Assert.Contains("collider=on", run.Do("show FireImg"));
            run.Do("wait 2", "tap FireImg", "wait 0.5");
            Assert.Contains("collider=on", run.Do("show MegaImg"));
            // Salvo and Blast are held back now, so the mana fills to Mega's 110.
            Assert.True(LevelManager.ReadySuperWeapon);
            run.Do("wait 25", "tap CloneImg", "tap FireImg");
            Assert.Contains("ManaText: \"110\"", run.Do("text ManaText"));
            Assert.Contains("Tutorial = (missing)", run.Do("tap MegaImg", "prefs Tutorial"));

            // Mega reports some game seconds on.
            var clock = Stopwatch.StartNew();
            while (Application.loadedLevelName != "WinScene" && clock.ElapsedMilliseconds < 4000)
            {
                run.host.Frames(1);
                Thread.Sleep(30);
            }
            Assert.Contains("scene WinScene\nTutorial = 1", run.Do("scene", "prefs Tutorial"));
            // The weapons are locked again and the mana is back as a new game has them.
            Assert.Equal(99f, PlayerScript.cloneDmg);
            Assert.Equal(60f, PlayerScript.iceDmg);
            Assert.Equal(0.4f, PlayerScript.chargedBlast);
            Assert.Equal(100f, PlayerScript.MaxMana);
            // The end screen's upgrade tutorial follows, with the funds for its two upgrades.
            Assert.Contains("upgrade", run.Do("wait 0.1", "text Tutorail"));
            Assert.Equal(500, PlayerScript.money);
        }
    }
}
