/*
 * Drives the end-of-level WinScene through the Run harness: Slot starts a fresh game in save slot
 * 1, resets the static player state and applies commands, then each test taps buttons by name and
 * checks the static fields of PlayerScript and LevelManager, the printed text and the saved
 * PlayerPrefs. Because that state is static and shared between tests, every test starts through
 * Slot. Pass sets a private timer of Win by reflection on each frame, so the upgrade tutorial's
 * real-time pauses are already over when the next command runs.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EndScreenTests
{
    /// <summary>
    /// A new game in save slot 1, past BeginScene as every start is; the commands then set the
    /// finished level before "load WinScene", as the level's end would leave them.
    /// </summary>
    static Run Slot(bool tutorialDone, params string[] commands)
    {
        // The statics are reset after the Run is built, so what an earlier test left in
        // PlayerScript, First.Back or the three simulated Moga button states does not reach the
        // commands.
        var run = new Run("BeginScene");
        PlayerScript.Reset();
        First.Back = false;
        MogaCursorScript.simulateMouseButtonDown = MogaCursorScript.simulateMouseButton = MogaCursorScript.simulateMouseButtonUp = false;
        if (tutorialDone)
        {
            // Marking Tutorial2 as done makes WinScene skip the upgrade tutorial.
            // UpgradeTutorialBuysTwoSkillsAndWritesTutorial2 passes false and sees the key missing
            // until the tutorial ends.
            PlayerPrefs.SetInt("Tutorial2", 1);
        }
        // These defaults describe a won level. The caller's commands run afterwards, so a test
        // passing "set PlayerScript.Gameover true" overrides this and plays a lost level instead.
        run.Do("set PlayerScript.loadedSave 1", "set PlayerScript.Gameover false");
        run.Do(commands);
        return run;
    }

    /// <summary>
    /// If the private field is renamed, GetField gives null and Pass fails with a
    /// NullReferenceException at SetValue.
    /// </summary>
    static readonly FieldInfo tutorialDue = typeof(Win).GetField("timeToShowNextElement", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Runs game seconds as if the tutorial's real-time pauses (DateTime.Now) had already passed.
    /// </summary>
    static void Pass(Run run, float seconds)
    {
        var win = Engine.Existing("Main Camera").GetComponent<Win>();
        // Each frame lasts 1/30 s of game time, so for example Pass(run, 1.5f) runs 45 frames and
        // Pass(run, 0.5f) runs 15.
        for (var i = 0; i < seconds * 30; i++)
        {
            // The timer is set back to the earliest date before every frame, so whatever due time
            // Win stored in the previous frame has already passed.
            tutorialDue.SetValue(win, DateTime.MinValue);
            run.host.Frames(1);
        }
    }

    static Transform Holder()
    {
        return Engine.Existing("achivmentHolder").transform;
    }

    /// <summary>
    /// The saved inventory of slot 1, one item a line.
    /// </summary>
    static string[] SavedItems(Run run)
    {
        return PlayerPrefs.GetString("1Invertory").Split('\n');
    }

    [Fact]
    public void J9_EndScreenUpgradesEquipsShopsAndGoesBack()
    {
        using (var run = Slot(true, "set PlayerScript.money 5000", "set LevelManager.Level 10", "load WinScene", "wait 1"))
        {
            // The screen shows the finished level 10 while LevelManager.Level has already advanced
            // to 11.
            Assert.Contains("LeveNumber: \"10\"", run.Do("text LeveNumber"));
            Assert.Equal(11, LevelManager.Level);
            // The notice is tapped away, the second inventory item (index 1) is equipped, and one
            // Speed upgrade costs 500 coins: 5000 - 500 = 4500.
            run.Do("tap Notification", "tap Item2", "tap Equip", "tap Skills", "tap Speed", "tap Upgrade");
            Assert.Equal(1, PlayerScript.equipped);
            Assert.Equal(2.2f, PlayerScript.fireRate, 3);
            Assert.Equal(4500, PlayerScript.money);
            // Store purchases are never paid in this run, so the money stays unchanged.
            Assert.Contains("InAppStore.Buy(Coins5000): not paid", run.Do("tap InApp", "tap aItem4"));
            Assert.Equal(4500, PlayerScript.money);
            // Leaving through Back reaches FirstScene after the 1.5 s wait, and slot 1's prefs
            // then hold the advanced level, the equipped item and the remaining coins.
            var printed = run.Do("tap InAppBack", "tap Back", "wait 1.5", "scene", "prefs 1Level", "prefs 1Equipped", "prefs 1Money");
            Assert.Contains("scene FirstScene", printed);
            Assert.Contains("1Level = 11", printed);
            Assert.Contains("1Equipped = 1", printed);
            Assert.Contains("1Money = 4500", printed);
        }
    }

    /// <summary>
    /// Each fifth level unlocks one item, and the item index does not follow the level order: level
    /// 5 gives item 4 and level 10 gives item 1.
    /// </summary>
    [Theory]
    [InlineData(5, 4)]
    [InlineData(10, 1)]
    [InlineData(15, 5)]
    [InlineData(20, 2)]
    [InlineData(25, 6)]
    [InlineData(30, 3)]
    public void WinningALevelOfFiveUnlocksItsItemWithANotice(int level, int item)
    {
        using (var run = Slot(true, "set LevelManager.Level " + level, "load WinScene", "wait 1"))
        {
            for (var i = 0; i < 7; i++)
            {
                // Of the seven items, only item 0 and the level's item are unlocked.
                Assert.Equal(i == 0 || i == item, PlayerScript.Invertory[i].Unlocked);
            }
            // The notice sits at z -3.4 only while it is shown;
            // NoItemAfterALostLevelOrAnotherLevel checks that this position is absent.
            Assert.Contains("position=(0.0, 0.0, -3.4)", run.Do("show Notification"));
            // Tapping the notice away opens the inventory on the item; Play saves it.
            Assert.Contains("UnlockedText: \"Unlocked\"", run.Do("tap Notification", "tap Item" + (item + 1), "text UnlockedText"));
            run.Do("tap Play");
            Assert.EndsWith("|True", SavedItems(run)[item]);
        }
    }

    /// <summary>
    /// A lost level 5 stays at 5 and gives no item even though 5 is a level of five. A won level 6
    /// advances to 7 but is not a multiple of five.
    /// </summary>
    [Theory]
    [InlineData(true, 5, 5)]
    [InlineData(false, 6, 7)]
    public void NoItemAfterALostLevelOrAnotherLevel(bool lost, int level, int next)
    {
        using (var run = Slot(true, "set PlayerScript.Gameover " + lost, "set LevelManager.Level " + level, "load WinScene", "wait 1"))
        {
            Assert.Equal(next, LevelManager.Level);
            Assert.False(PlayerScript.Gameover);
            Assert.DoesNotContain(PlayerScript.Invertory, u => u.Unlocked && u.Name != "greenhorn");
            Assert.DoesNotContain("position=(0.0, 0.0, -3.4)", run.Do("show Notification"));
        }
    }

    [Fact]
    public void UpgradeTutorialBuysTwoSkillsAndWritesTutorial2()
    {
        using (var run = Slot(false, "set LevelManager.Level 5", "load WinScene", "wait 1"))
        {
            // The tutorial tops the funds up to one Intense Shooter and one Energy Blast.
            Assert.Equal(500, PlayerScript.money);
            Assert.Equal(150, PlayerScript.energyPoints);
            Assert.Contains("Tutorial2 = (missing)", run.Do("prefs Tutorial2"));
            Pass(run, 1.5f);
            run.Do("tap Tutorail");
            Pass(run, 1.5f);
            run.Do("tap Tutorail");
            Pass(run, 1.5f);
            Assert.Contains("Intense Shooter", run.Do("text Tutorail"));
            // The first tap only clears the level-5 item notice.
            run.Do("tap Damage", "tap Damage");
            Pass(run, 1.5f);
            run.Do("tap Tutorail");
            Pass(run, 2.5f);
            run.Do("tap Tutorail");
            Pass(run, 1.5f);
            Assert.Contains("Click the upgrade", run.Do("text Tutorail"));
            run.Do("tap Upgrade");
            // One Intense Shooter level raises the damage from the base 18 to 22.
            Assert.Equal(22, PlayerScript.playerDamage);
            Pass(run, 1.5f);
            Assert.Contains("Energy Blast", run.Do("text Tutorail"));
            run.Do("tap EnergyBlast");
            Pass(run, 1.5f);
            run.Do("tap Tutorail");
            Pass(run, 1.5f);
            Assert.Contains("again", run.Do("text Tutorail"));
            run.Do("tap Upgrade");
            Pass(run, 0.5f);
            // The tutorial's top-up covered exactly the two prices, so both the coins (500) and
            // the energy points (150) end at zero.
            Assert.Equal(65f, PlayerScript.iceDmg);
            Assert.Equal(0, PlayerScript.money);
            Assert.Equal(0, PlayerScript.energyPoints);
            // Tutorial2 is written only once the last tutorial step is done, not when the tutorial
            // starts.
            Assert.Contains("Tutorial2 = 1", run.Do("prefs Tutorial2"));
        }
    }

    [Fact]
    public void ShockOpensAtTheThirdIntenseShooterLevel()
    {
        // Nothing equipped (-1): no item bonus to show.
        using (var run = Slot(true, "set PlayerScript.money 5000", "set PlayerScript.equipped -1", "set PlayerScript.Gameover true", "load WinScene", "wait 1"))
        {
            // Stun is locked below Intense Shooter level 3, so Upgrade only names the requirement
            // and takes no money.
            Assert.Contains("Line1Text: \"intense shooter 3\"", run.Do("tap Stun", "tap Upgrade", "text Line1Text"));
            Assert.Equal(0f, PlayerScript.stunChance);
            Assert.Equal(5000, PlayerScript.money);
            run.Do("tap Damage", "tap Upgrade", "tap Upgrade", "tap Upgrade");
            Assert.Equal(30, PlayerScript.playerDamage);
            // The Damage prices rise 500, 700, 900 while the damage rises by 4 each time (18 to
            // 30), leaving 5000 - 2100 = 2900.
            Assert.Equal(5000 - 500 - 700 - 900, PlayerScript.money);
            Assert.Contains("DamageText: \"3\"", run.Do("text DamageText"));
            run.Do("tap Stun", "tap Upgrade");
            Assert.Equal(1f, PlayerScript.stunChance);
            Assert.Equal(2900 - 500, PlayerScript.money);
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void TooLittleMoneyBuysNothingAndOpensTheUnpaidShop()
    {
        using (var run = Slot(true, "set PlayerScript.money 100", "set PlayerScript.Gameover true", "load WinScene", "wait 1"))
        {
            var printed = run.Do("tap Damage", "tap Upgrade", "show InAppBack");
            // 100 coins cannot pay the first Damage level, so the damage stays 18 and Upgrade
            // opens the in-app shop, whose InAppBack collider turns on.
            Assert.Equal(18, PlayerScript.playerDamage);
            Assert.Equal(100, PlayerScript.money);
            Assert.Contains("OpenInapp()", printed);
            Assert.Contains("collider=on", printed);
            Assert.Contains("InAppStore.Buy(Atoms1500): not paid", run.Do("tap aItem1"));
            Assert.Equal(0, PlayerScript.energyPoints);
            // A tile held in the shop is looked up in the shop, not among the skills.
            run.Do("press Item2", "release");
            // The check passes only when upgradeMenu holds no renderer named Item2, so the pressed
            // Item2 must have been matched among the shop tiles.
            Assert.DoesNotContain(Engine.Existing("upgradeMenu").GetComponentsInChildren<Renderer>(), r => r.name == "Item2");
        }
    }

    [Fact]
    public void AchievementsShowProgressAndThePanelScrollsAndCloses()
    {
        using (var run = Slot(true, "set PlayerScript.Gameover true"))
        {
            BeginScript.achievements[0] = 450;
            // achievements[0] is set before WinScene loads, so the screen reads 450 from the
            // start: progress0 is capped at its goal of 200 and progress2 counts 450 toward 600.
            var printed = run.Do("load WinScene", "wait 1", "text progress0", "text progress2", "text text1", "show progress1");
            Assert.Contains("progress0: \"200/200\"", printed);
            Assert.Contains("progress2: \"450/600\"", printed);
            Assert.Contains("text1: \"You have killed\n400 enemies\nwith Blast\"", printed);
            Assert.Contains("renderer=off", printed);
            // The panel starts hidden below y -40, AchIcon raises it above -6, and Close sends it
            // back down.
            Assert.True(Holder().parent.position.y < -40);
            run.Do("tap AchIcon", "wait 1");
            Assert.True(Holder().parent.position.y > -6);
            // While the panel is open a drag scrolls the holder in it and other buttons wait.
            var top = Holder().position.y;
            run.Do("press achivmentHolder", "drag 0 100", "release", "wait 1", "tap Back", "wait 1.5");
            Assert.True(Holder().position.y > top + 1);
            // With the panel open, Back does not leave the scene even after the 1.5 s that takes
            // it to FirstScene in J9_EndScreenUpgradesEquipsShopsAndGoesBack.
            Assert.Equal("WinScene", Application.loadedLevelName);
            run.Do("tap Close", "wait 1");
            Assert.True(Holder().parent.position.y < -40);
        }
    }
}
