/*
 * Drives the upgrade hub scene through Run's command host and checks what it prints:
 * PlayerScript's static stats and funds, the cost text, the PlayerPrefs keys of save slot 1, the
 * scene loaded and the engine's error list. Each test builds its own Run inside a using block,
 * which deletes the PlayerPrefs folder afterwards, and each new Run puts every static back to its
 * new-game value. A skill is always picked by tapping its button before Upgrade is tapped. Buy is
 * the shared helper, and it waits out the notice that a first level of some skills raises.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Tests run one at a time, set by the assembly attribute in Run.cs, because they share the static
/// stats.
/// </summary>
public class UpgradeTests
{
    /// <summary>
    /// The upgrade hub for save slot 1, as First leaves it, after the commands.
    /// </summary>
    static Run Hub(params string[] commands)
    {
        // Setting loadedSave after the scene starts makes slot 1 the key prefix, so saves are
        // written as 1Money, 1PlayerDamage and so on.
        var run = new Run("StartScene");
        run.Do("set PlayerScript.loadedSave 1");
        run.Do(commands);
        return run;
    }

    /// <summary>
    /// Picks the skill and taps Upgrade; after each tap, the notice a first Barrier or Capacity
    /// level shows is tapped away (a tap after a second) and left to go.
    /// </summary>
    static string Buy(Run run, string skill, int times)
    {
        // The first tap selects the skill, so a call with times 0 only prints that selection.
        var printed = run.Do("tap " + skill);
        for (var i = 0; i < times; i++)
        {
            // The wait of 1.1 lets a notice accept taps again, the second skill tap dismisses the
            // notice, and the wait of 0.5 lets it go before the next Upgrade.
            printed += run.Do("tap Upgrade", "wait 1.1", "tap " + skill, "wait 0.5");
        }
        return printed;
    }

    [Fact]
    public void HubBuysAnUpgradeAndPlaySavesIt()
    {
        using (var run = Hub("set PlayerScript.money 600"))
        {
            // Damage is the first level: it costs 500, so 600 leaves 100, and damage goes from 18
            // to 22. Play then writes both values to the slot before LoadingScene loads.
            var printed = run.Do("tap Damage", "text CostText", "tap Upgrade", "get PlayerScript.playerDamage", "get PlayerScript.money",
                "tap Play", "scene", "prefs 1PlayerDamage", "prefs 1Money");
            Assert.Contains("CostText: \"500\"", printed);
            Assert.Contains("PlayerScript.playerDamage = 22", printed);
            Assert.Contains("PlayerScript.money = 100", printed);
            Assert.Contains("scene LoadingScene", printed);
            Assert.Contains("1PlayerDamage = 22", printed);
            Assert.Contains("1Money = 100", printed);
            Assert.Empty(Engine.errors);
        }
    }

    [Theory]
    [InlineData("Damage", "money", 2100, "PlayerScript.playerDamage = 30", "1100")]
    [InlineData("Speed", "money", 2100, "PlayerScript.fireRate = 2.6", "1100")]
    [InlineData("Barrier", "energyPoints", 1800, "PlayerScript.MaxHP = 130", "800")]
    [InlineData("Capacity", "energyPoints", 1800, "PlayerScript.MaxMana = 160", "800")]
    [InlineData("Dual", "energyPoints", 600, "PlayerScript.cloneDmg = 102", "300")]
    [InlineData("EnergyBlast", "energyPoints", 600, "PlayerScript.iceDmg = 75", "300")]
    public void EachLevelCostsMoreThanTheLast(string skill, string funds, int exactlyThreeLevels, string raised, string fourthCost)
    {
        // Each case's funds pay for exactly three levels. For Damage, 18 becomes 30 in steps of 4
        // for 2100 in all, and the fourth level would cost 1100.
        using (var run = Hub("set PlayerScript." + funds + " " + exactlyThreeLevels))
        {
            // The stat name is the part of the expected line before the first space.
            var printed = Buy(run, skill, 3) + run.Do("get " + raised.Split(' ')[0], "get PlayerScript." + funds, "text CostText");
            Assert.Contains(raised, printed);
            // Funds of exactly 0 show that each level is charged once, with no level missing and
            // none charged twice.
            Assert.Contains("PlayerScript." + funds + " = 0", printed);
            Assert.Contains("CostText: \"" + fourthCost + "\"", printed);
        }
    }

    [Theory]
    [InlineData("Stun", "PlayerScript.stunChance = 1", "Damage")]
    [InlineData("Critical", "PlayerScript.criticalChance = 1", "Speed")]
    [InlineData("Freeze", "PlayerScript.iceDur = 0.5", "EnergyBlast", "Barrier")]
    [InlineData("DualTime", "PlayerScript.cloneDuration = 5", "Dual", "Capacity")]
    public void GatedSkillOpensAtThreeLevelsOfEachNeed(string gated, string bought, params string[] needs)
    {
        // The funds are large enough that the gate can only come from the needed skills' levels.
        using (var run = Hub("set PlayerScript.money 100000", "set PlayerScript.energyPoints 100000"))
        {
            var hub = Engine.Existing("Main Camera").GetComponent<StartScript>();
            var button = Engine.Existing("upgradeMenu").transform.Find(gated).GetComponent<Renderer>();
            foreach (var need in needs)
            {
                // Two levels of each need are one level short of opening the gate.
                Buy(run, need, 2);
            }
            var before = run.Do("get " + bought.Split(' ')[0], "get PlayerScript.money", "get PlayerScript.energyPoints");
            // Buying the locked skill must change nothing: its stat and both funds print the same
            // as before. It must not open the shop, and its button must keep a material other than
            // the enabled one.
            var locked = Buy(run, gated, 1) + run.Do("get " + bought.Split(' ')[0], "get PlayerScript.money", "get PlayerScript.energyPoints");
            Assert.DoesNotContain(bought, locked);
            Assert.EndsWith(before, locked);
            Assert.DoesNotContain("OpenInapp", locked);
            Assert.NotEqual(hub.enabledMenu, button.sharedMaterial);

            foreach (var need in needs)
            {
                // The third level of each need swaps the button to the enabled material, and the
                // gated skill can then be bought.
                Buy(run, need, 1);
            }
            Assert.Equal(hub.enabledMenu, button.sharedMaterial);
            Assert.Contains(bought, Buy(run, gated, 1) + run.Do("get " + bought.Split(' ')[0]));
        }
    }

    [Theory]
    [InlineData("Damage", "set PlayerScript.money 499", "PlayerScript.playerDamage = 18", true)]
    [InlineData("Barrier", "set PlayerScript.energyPoints 499", "PlayerScript.MaxHP = 100", true)]
    [InlineData("Stun", "set PlayerScript.money 0", "PlayerScript.stunChance = 0", false)]
    public void TooLittleFundsOpenTheShopInsteadOfBuying(string skill, string funds, string unchanged, bool shopOpens)
    {
        using (var run = Hub(funds))
        {
            // One Upgrade tap with too little money or energy.
            var printed = Buy(run, skill, 1) + run.Do("get " + unchanged.Split(' ')[0], "get PlayerScript.money", "get PlayerScript.energyPoints");
            Assert.Contains(unchanged, printed);
            // Turns a setup command such as "set PlayerScript.money 499" into the printed
            // "PlayerScript.money = 499", so the funds are checked as unchanged.
            Assert.Contains(funds.Replace("set ", string.Empty).Replace(" ", " = "), printed);
            // Stun with no money is still gated, so it prints no shop call. The ungated skills
            // call the Android shop activity instead.
            Assert.Equal(shopOpens, printed.Contains("com.unity3d.player.UnityPlayer.currentActivity.OpenInapp()"));
        }
    }

    [Theory]
    [InlineData("tap Play", "LoadingScene")]
    [InlineData("tap Back", "FirstScene")]
    [InlineData("key Escape", "FirstScene")]
    public void LeavingSavesEveryStatToTheSlot(string leave, string scene)
    {
        // Every stat gets a value that differs from its new-game value, so a key that is not
        // written reads back as the wrong number.
        using (var run = Hub("set PlayerScript.money 12", "set PlayerScript.energyPoints 34", "set PlayerScript.playerDamage 26",
            "set PlayerScript.fireRate 2.4", "set PlayerScript.gunNumber 2", "set PlayerScript.ScatterLevel 1", "set PlayerScript.scaterPercent 0.5",
            "set PlayerScript.criticalChance 3", "set PlayerScript.stunChance 4", "set PlayerScript.MaxHP 120", "set PlayerScript.MaxMana 140",
            "set PlayerScript.cloneDmg 101", "set PlayerScript.cloneDuration 5.5", "set PlayerScript.iceDmg 70", "set PlayerScript.iceDur 1.5",
            "set PlayerScript.chargedBlast 0.6", "set PlayerScript.equipped 0", "set LevelManager.Level 7"))
        {
            // Back and Escape first play the hub's slide back.
            var printed = run.Do(leave, "scene", "wait 1.5", "scene");
            // Scene is printed before and after the wait, and either print may name the target.
            Assert.Contains("scene " + scene, printed);
            var saved = new[]
            {
                "1Money = 12", "1EnergyPoints = 34", "1PlayerDamage = 26", "1BulletSpeed = 2.4", "1NumberofGuns = 2", "1ScaterLevel = 1",
                "1ScaterPercente = 0.5", "1Critical = 3", "1Stun = 4", "1MaxHP = 120", "1MaxMana = 140", "1CloneDmg = 101", "1CloneDur = 5.5",
                "1IceDmg = 70", "1IceDur = 1.5", "1ChargedBlast = 0.6", "1Equipped = 0", "1Level = 7", "1PlayerSpeed = 0"
            };
            foreach (var line in saved)
            {
                // PlayerSpeed is never set here, so it must save as 0.
                Assert.Contains(line, run.Do("prefs " + line.Split(' ')[0]));
            }
            // The slot's summary line holds the level, the money and the energy, with blank lines
            // between them. Carriage returns are removed so the comparison does not depend on the
            // line-ending style.
            Assert.Contains("Save1 = Level: 7\n\n12\n\n34", run.Do("prefs Save1").Replace("\r", string.Empty));
            // In a new game the first inventory entry is the only unlocked item.
            Assert.Contains("1Invertory = greenhorn|0|0|0|0|0|0|0|True", run.Do("prefs 1Invertory"));
        }
    }

    [Fact]
    public void OnlyAnUnlockedItemIsEquipped()
    {
        // Item5 is inventory index 4, which starts locked, so Equip leaves equipped at its
        // new-game 0.
        using (var run = Hub("tap Invertory", "tap Item5", "tap Equip"))
        {
            Assert.Contains("PlayerScript.equipped = 0", run.Do("text UnlockedText", "get PlayerScript.equipped"));
            // Writing the static directly unlocks the item without buying it, and the next tap on
            // Item5 shows the change.
            PlayerScript.Invertory[4].Unlocked = true;
            var printed = run.Do("tap Item5", "text UnlockedText", "tap Equip", "get PlayerScript.equipped", "text DamageText2");
            Assert.Contains("UnlockedText: \"Unlocked\"", printed);
            Assert.Contains("PlayerScript.equipped = 4", printed);
            // The damage text shows the equipped item's damage bonus with a plus sign.
            Assert.Contains("DamageText2: \"+3\"", printed);
        }
    }

    [Fact]
    public void TheHubOpensAndUpgradesWithNoItemEquipped()
    {
        using (var run = new Run("BeginScene"))
        {
            // The scene starts from BeginScene rather than Hub, so that equipped is already -1
            // when StartScene builds its panels.
            var printed = run.Do("set PlayerScript.equipped -1", "set PlayerScript.criticalChance 1", "set PlayerScript.money 600",
                "load StartScene", "wait 1", "tap Damage", "tap Upgrade", "get PlayerScript.playerDamage");
            Assert.Contains("PlayerScript.playerDamage = 22", printed);
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void AchievementsPanelHoldsTapsScrollsAndCloses()
    {
        using (var run = Hub("set PlayerScript.money 1000", "tap AchIcon", "wait 2"))
        {
            var holder = Engine.Existing("achivmentHolder").transform;
            // Opening the panel slides its holder into view within two seconds.
            Assert.InRange(holder.position.y, -5.5f, 4.5f);
            // While the panel is open the Upgrade tap is held, so damage stays at 18.
            Assert.Contains("PlayerScript.playerDamage = 18", Buy(run, "Damage", 1) + run.Do("get PlayerScript.playerDamage"));

            var shown = holder.position.y;
            run.Do("press text0", "drag 0 100", "release", "wait 1");
            // Dragging up from a row scrolls the holder up by more than one unit.
            Assert.True(holder.position.y > shown + 1);

            run.Do("tap Close", "wait 1");
            Assert.True(holder.position.y < -30);
            // Once the panel is closed, taps reach the hub again, and one level takes damage from
            // 18 to 22.
            Assert.Contains("PlayerScript.playerDamage = 22", Buy(run, "Damage", 1) + run.Do("get PlayerScript.playerDamage"));
        }
    }

    [Fact]
    public void TheFirstBarrierNoticeHoldsTapsUntilDismissed()
    {
        using (var run = Hub("set PlayerScript.energyPoints 1100"))
        {
            // The second Upgrade tap falls on the notice, so MaxHP stays at 110 after one level.
            var printed = run.Do("tap Barrier", "tap Upgrade", "show UnlockedHP", "tap Upgrade", "get PlayerScript.MaxHP");
            Assert.Contains("playing=[UnlockAppear]", printed);
            Assert.Contains("PlayerScript.MaxHP = 110", printed);

            // After the wait, the first Barrier tap dismisses the notice, and the second, half a
            // second later, selects the skill again before the level to 120.
            printed = run.Do("wait 1", "tap Barrier", "show UnlockedHP", "wait 0.5", "tap Barrier", "tap Upgrade", "get PlayerScript.MaxHP");
            Assert.Contains("playing=[UnlockAwayHp]", printed);
            Assert.Contains("PlayerScript.MaxHP = 120", printed);
        }
    }
}
