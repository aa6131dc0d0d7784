// The start and the menu jobs (J1 main menu, J2 save slots, J3 loading screen, J12 gamepad in the
// menus) and the rules they rest on, played through the start's host and scene table.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at BeginScene and walks the menus with taps, keys or gamepad commands, checking
/// the printed output, the preferences and the player's statics.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// A fresh slot's Save preference is compared against this text as a whole.
    /// </summary>
    const string NewGameSlot = "Level: 1\n\n0\n\n0";

    /// <summary>
    /// The printed line that starts with the text.
    /// </summary>
    [Fact]
    public void J1_SettingsPersistAndCampainGoesToTheSlots()
    {
        using (var run = new Run("BeginScene"))
        {
            // Each of the three settings taps toggles one setting away from its default, and the
            // prefs commands print the stored values.
            var printed = run.Do("tap Settings", "tap SettingsMusic", "tap SettingsSound", "tap SettingsJoyPad",
                "prefs musicOn", "prefs soundOn", "prefs JoyPosition", "tap moreApps");
            Assert.Contains("musicOn = 0\nsoundOn = 0\nJoyPosition = 1", printed);
            // The more-apps button prints a CMS action call with Level.
            Assert.Contains("ZenvirixCMS.StartCMSAction(Level)", printed);

            // The scene is reloaded so that the settings textures are shown from the stored
            // preferences, not from the taps made earlier.
            printed = run.Do("load BeginScene", "wait 1", "show SettingsMusicText", "show SettingsJoyPadText", "tap Campain", "wait 2", "scene");
            Assert.Contains("texture=Off", Run.Line(printed, "SettingsMusicText:"));
            Assert.Contains("texture=On", Run.Line(printed, "SettingsJoyPadText:"));
            Assert.Contains("scene FirstScene", printed);
        }
    }

    [Theory]
    [InlineData("tap Quit")]
    [InlineData("key Escape")]
    public void J1_QuitAndEscapeSaveTheAchievementsAndExit(string command)
    {
        using (var run = new Run("BeginScene"))
        {
            // As a won level would have counted it.
            BeginScript.achievements[2] = 7;
            var printed = run.Do(command, "prefs achievements");
            Assert.Contains("ZenvirixCMS.StartCMSAction(Exit)", printed);
            // The achievements are stored as eight counters separated by bars, with the 7 set
            // above in third place.
            Assert.Contains("achievements = 0|0|7|0|0|0|0|0", printed);
            // The host records the quit request, so the test keeps running after it.
            Assert.True(run.host.Quit);
        }
    }

    [Fact]
    public void SurvivalIsGreyedAndUntappableUntilASlotIsSaved()
    {
        using (var run = new Run("BeginScene"))
        {
            var printed = run.Do("show Survival", "tap Survival", "wait 2", "scene");
            // With no saved slot, Survival is drawn grey at 0.4 and its collider is off, so a tap
            // on it stays in BeginScene.
            Assert.Contains("colour=(0.4, 0.4, 0.4, 1) collider=off", Run.Line(printed, "Survival:"));
            Assert.Contains("scene BeginScene", printed);

            // Tapping the empty Save1 creates that slot, and on the menu's return Survival is then
            // drawn white with its collider on.
            printed = run.Do("tap Campain", "wait 2", "tap Save1", "load BeginScene", "wait 1", "show Survival", "tap Survival", "wait 2",
                "scene", "show Save2", "get BeginScript.Survival");
            Assert.Contains("colour=(1, 1, 1, 1) collider=on", Run.Line(printed, "Survival:"));
            Assert.Contains("scene FirstScene", printed);
            Assert.Contains("collider=off", Run.Line(printed, "Save2:"));
            // Tapping Survival sets its flag to 1 and goes to FirstScene, where Save2 shows its
            // collider off.
            Assert.Contains("BeginScript.Survival = 1", printed);
        }
    }

    [Fact]
    public void J2_NewGameThenDeleteWithNoAndYesThenBack()
    {
        using (var run = new Run("BeginScene"))
        {
            // An empty slot reads New Game. Tapping it writes the fresh-slot text, loads slot 1
            // and goes on to StoryScene.
            var printed = run.Do("tap Campain", "wait 2", "text Save1Text", "tap Save1", "prefs Save1", "get PlayerScript.loadedSave", "wait 2", "scene");
            Assert.Contains("Save1Text: \"New Game\"", printed);
            Assert.Contains("Save1 = " + NewGameSlot, printed);
            Assert.Contains("PlayerScript.loadedSave = 1", printed);
            Assert.Contains("scene StoryScene", printed);

            // Answering no to the delete question leaves the slot as it was.
            printed = run.Do("load FirstScene", "wait 1", "tap Save1Delete", "tap RateAppNo", "wait 1", "prefs Save1");
            Assert.Contains("Save1 = " + NewGameSlot, printed);

            // Answering yes empties the slot's text, resets its label to New Game and turns its
            // delete button off, after which Back returns to BeginScene.
            printed = run.Do("tap Save1Delete", "tap RateAppYes", "wait 1", "prefs Save1", "prefs Save0", "text Save1Text", "show Save1Delete", "tap Back", "wait 2", "scene");
            Assert.Contains("Save1 = \n", printed);
            // The reset stats go to no slot: none is loaded once the slot is deleted.
            Assert.Contains("Save0 = (missing)", printed);
            Assert.Contains("Save1Text: \"New Game\"", printed);
            Assert.Contains("collider=off", Run.Line(printed, "Save1Delete:"));
            Assert.Contains("scene BeginScene", printed);
        }
    }

    [Fact]
    public void AFingerHeldAcrossASceneChangeIsLiftedWithNoEffect()
    {
        using (var run = new Run("BeginScene"))
        {
            // Pressed as the menu slides away, lifted on the slots; pressed as they slide back,
            // lifted on the menu.
            var printed = run.Do("tap Campain", "press Settings", "wait 2", "scene", "release", "text Save1Text",
                "tap Back", "press Save2", "wait 2", "scene", "release", "wait 1", "scene");
            // The slot label printed right after the lift shows that the lift opened nothing.
            Assert.Contains("scene FirstScene\nrelease\nSave1Text: \"New Game\"", printed);
            Assert.Contains("scene BeginScene\nrelease\nwait 1\nscene BeginScene", printed);
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void FilledSlotLoadsWhatWasSavedInIt()
    {
        using (var run = new Run("BeginScene"))
        {
            // Tapping Save2 creates slot 2 and loads it, and the preferences with the "2" prefix
            // written next are the ones that slot reads.
            run.Do("tap Campain", "wait 2", "tap Save2");
            // As the upgrade hub would have saved them after some play.
            PlayerPrefs.SetInt("2Money", 250);
            PlayerPrefs.SetInt("2Level", 4);
            PlayerPrefs.SetFloat("2Critical", 3);
            PlayerScript.Invertory[1].Unlocked = true;
            PlayerPrefs.SetString("2Invertory", PlayerScript.saveInvertory());
            PlayerPrefs.SetInt("2Equipped", 1);
            // Reset clears the player's statics, so the values printed after reloading can only
            // have come from the preferences.
            PlayerScript.Reset();

            var printed = run.Do("load FirstScene", "wait 1", "tap Save2", "get PlayerScript.money", "get LevelManager.Level",
                "get PlayerScript.criticalChance", "get PlayerScript.equipped", "get PlayerScript.loadedSave");
            Assert.Contains("PlayerScript.money = 250\nLevelManager.Level = 4\nPlayerScript.criticalChance = 3\nPlayerScript.equipped = 1\nPlayerScript.loadedSave = 2", printed);
            Assert.True(PlayerScript.Invertory[1].Unlocked);
            // Only the inventory entry unlocked before the save comes back unlocked.
            Assert.False(PlayerScript.Invertory[2].Unlocked);
        }
    }

    [Fact]
    public void SlotFromBeforeTheDamageChangeIsScaledOnce()
    {
        using (var run = new Run("BeginScene"))
        {
            run.Do("tap Campain", "wait 2", "tap Save3");
            // Removing this key marks slot 3 as saved before the damage change.
            PlayerPrefs.DeleteKey("3DamageThing");
            PlayerPrefs.SetInt("3PlayerDamage", 30);

            var printed = run.Do("load FirstScene", "wait 1", "tap Save3", "get PlayerScript.playerDamage",
                "load FirstScene", "wait 1", "tap Save3", "get PlayerScript.playerDamage", "prefs 3PlayerDamage");
            // The first load scales 30 to 40. A second scaling would make 40 into 53, and its
            // absence shows the scaling happens once, with 40 stored back.
            Assert.Contains("PlayerScript.playerDamage = 40\n", printed);
            Assert.DoesNotContain("PlayerScript.playerDamage = 53", printed);
            Assert.Contains("3PlayerDamage = 40", printed);
        }
    }

    [Fact]
    public void WhileTheDeleteQuestionIsUpOtherButtonsAreIgnored()
    {
        using (var run = new Run("BeginScene"))
        {
            // Slot 1 is created and loaded, and the scene then returns to the slot list.
            run.Do("tap Campain", "wait 2", "tap Save1", "load FirstScene", "wait 1");
            // With the delete question open, the taps on another delete, on Save2 and on Back are
            // all ignored: the scene stays, Save2 is not created and slot 1 stays loaded.
            var printed = run.Do("tap Save2Delete", "tap Save1Delete", "tap Save2", "tap Back", "wait 2", "scene", "prefs Save2", "get PlayerScript.loadedSave");
            Assert.Contains("scene FirstScene", printed);
            Assert.Contains("Save2 = (missing)", printed);
            Assert.Contains("PlayerScript.loadedSave = 1", printed);

            // Answering no closes the question, after which Back works again and slot 1 is kept.
            printed = run.Do("tap RateAppNo", "tap Back", "wait 2", "scene", "prefs Save1");
            Assert.Contains("scene BeginScene", printed);
            Assert.Contains("Save1 = " + NewGameSlot, printed);
        }
    }

    [Fact]
    public void J3_LoadingScreenTapShowsAJokeOrHidesTheText()
    {
        // A joke only has to begin with one of these texts to count.
        var jokes = new[] { "Stop Clicking!!", "Leave me Alone!!!", "I wont load any faster", "I don't think we're", "These aren't the" };
        using (var run = new Run("BeginScene"))
        {
            // The loading text starts empty, and pressing it either shows a joke or hides the
            // text.
            var printed = run.Do("load LoadingScene", "text text", "press text", "show text", "release");
            Assert.Contains("text: \"\"", printed);
            // The last line that starts with "text:" is the one printed by show after the press.
            var text = printed.Split('\n').Where(l => l.StartsWith("text:")).Last();
            Assert.True(text.Contains("renderer=off") || jokes.Any(j => text.Contains("text=\"" + j)), text);
        }
    }

    [Theory]
    [InlineData(false, false, 0, "StoryScene")]
    [InlineData(true, false, 0, "PlayScene")]
    [InlineData(true, true, 0, "StartScene")]
    [InlineData(false, false, 1, "PlayScene")]
    public void LoadingPicksTheNextScene(bool tutorialDone, bool restart, int survival, string next)
    {
        using (var run = new Run("BeginScene"))
        {
            if (tutorialDone)
            {
                PlayerPrefs.SetInt("Tutorial", 1);
            }
            // No tutorial leads to StoryScene. With the tutorial done, play goes to PlayScene, or
            // to StartScene on a restart, and Survival goes straight to PlayScene.
            var printed = run.Do("set PauseScript.restart " + restart, "set BeginScript.Survival " + survival, "load LoadingScene", "wait 0.5", "scene", "get PauseScript.restart");
            Assert.Contains("scene " + next, printed);
            // The restart flag reads true again only in rows without the tutorial done, so the row
            // that restarts with the tutorial done has the flag read back false.
            Assert.Contains("PauseScript.restart = " + (restart && !tutorialDone), printed);
        }
    }

    [Fact]
    public void J12_PadStickMovesTheCursorAClicksBIsEscape()
    {
        using (var run = new Run("BeginScene"))
        {
            // A over nothing does nothing.
            var printed = run.Do("pad connect", "pad A", "wait 0.5", "scene");
            Assert.Contains("scene BeginScene", printed);

            // Holding the stick fully right for a second moves the cursor to x 3.9, and A there
            // opens the slot list in FirstScene.
            printed = run.Do("pad axis 1 0", "wait 1", "pad axis 0 0", "show cursor", "pad A", "wait 2", "scene");
            Assert.Contains("position=(3.9, 0.0, 0.0)", Run.Line(printed, "cursor:"));
            Assert.Contains("scene FirstScene", printed);

            // B acts as Escape: from the slots it returns to BeginScene, and on BeginScene it
            // exits.
            printed = run.Do("pad B", "wait 2", "scene", "pad B");
            Assert.Contains("scene BeginScene", printed);
            Assert.Contains("ZenvirixCMS.StartCMSAction(Exit)", printed);
        }
    }
}
