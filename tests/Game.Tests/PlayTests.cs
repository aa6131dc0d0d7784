// The player in play: J6 super weapons, J7 pause menu and the player's side of J5, played through
// the start's host and scene table, and the mana and damage rules the weapons rest on.
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// A level with Salvo, Blast and Mega bought (one level each) and one Capacity level, so Mega's
    /// 110 mana fits; Salvo's first cooldown runs out 5.5 s into the game.
    /// </summary>
    static Run Level(params string[] more)
    {
        // The level's own wave is held back: within a run's 20 game seconds it would come in, be
        // shot down by the guns, Salvo and Mega, and end the level.
        var run = Run.HeldBackLevel(new[] { "set PlayerScript.cloneDmg 100", "set PlayerScript.iceDmg 65", "set PlayerScript.chargedBlast 0.5", "set PlayerScript.MaxMana 120" }.Concat(more).ToArray());
        run.Do("wait 5.9");
        return run;
    }

    /// <summary>
    /// The mana the HUD shows.
    /// </summary>
    static int Mana(Run run)
    {
        var line = run.Do("text ManaText");
        return int.Parse(line.Split('"')[1]);
    }

    /// <summary>
    /// Mega waits some game seconds before it spends its mana: frames run until it has, for at
    /// most a few seconds.
    /// </summary>
    static void UntilManaBelow(Run run, int mana)
    {
        var clock = Stopwatch.StartNew();
        while (Mana(run) >= mana && clock.ElapsedMilliseconds < 4000)
        {
            run.host.Frames(1);
            Thread.Sleep(30);
        }
    }

    /// <summary>
    /// An enemy as the enemy prefabs would carry it, placed where the test needs it.
    /// </summary>
    static T Enemy<T>(string name, float x, float y) where T : EnemyScript
    {
        var go = new GameObject(name);
        go.tag = "Enemy";
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Collider>();
        var enemy = go.AddComponent<T>();
        enemy.Moneyy = Engine.Prefab("Money");
        enemy.Moneyy.AddComponent<MoneyMove>();
        var charger = enemy as ChargerScript;
        if (charger != null)
        {
            // A charger placed by a spawner keeps its place.
            charger.chargerL = true;
        }
        return enemy;
    }

    /// <summary>
    /// The mana the commands took, less the little that refilled meanwhile.
    /// </summary>
    static int Spent(Run run, params string[] commands)
    {
        var before = Mana(run);
        run.Do(commands);
        return before - Mana(run);
    }

    [Fact]
    public void J6_SalvoBlastAndMegaSpendManaAndComeBack()
    {
        // Five Capacity levels: 220 mana holds all three at once.
        using (var run = Level("set BeginScript.soundOn True", "set PlayerScript.MaxMana 220"))
        {
            Assert.InRange(Spent(run, "tap CloneImg", "wait 0.1"), 49, 50);
            Assert.Contains("renderer=on", run.Do("show turret"));
            Assert.True(PlayerScript.clone);
            Assert.True(GameObject.Find("DTurretSound").GetComponent<AudioSource>().isPlaying);
            // Salvo waits out its cloneDuration, whatever the mana.
            Assert.InRange(Spent(run, "tap CloneImg"), -1, 0);

            Assert.InRange(Spent(run, "tap FireImg", "wait 0.5"), 56, 60);
            Assert.True(GameObject.Find("BlastSound").GetComponent<AudioSource>().isPlaying);

            // The gamepad: Y fires Mega; then, with too little mana, X and B fire nothing.
            run.Do("pad connect", "pad Y");
            UntilManaBelow(run, 60);
            Assert.InRange(Mana(run), 0, 15);
            Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("SuperBlast"));
            Assert.True(GameObject.Find("MegaBlastSound").GetComponent<AudioSource>().isPlaying);
            Assert.InRange(Spent(run, "pad X", "pad B", "pad Y"), -1, 0);

            // Salvo is over once its time is out, and comes back with the mana.
            run.Do("wait 10");
            Assert.False(PlayerScript.clone);
            Assert.InRange(Spent(run, "pad X", "wait 0.1"), 49, 50);
            Assert.True(PlayerScript.clone);
        }
    }

    [Fact]
    public void PadXWaitsOutSalvosCooldownAsATapDoes()
    {
        using (var run = Level("set PlayerScript.MaxMana 220"))
        {
            // A second after a Salvo by touch, with mana enough for another.
            run.Do("tap CloneImg", "pad connect", "wait 1");
            Assert.InRange(Spent(run, "pad X", "wait 0.1"), -1, 0);
        }
    }

    [Fact]
    public void LockedOrUnpaidWeaponsDoNotFire()
    {
        // Nothing bought: every weapon button is off.
        using (var run = new Run("BeginScene"))
        {
            run.Do("load PlayScene", "wait 6", "tap CloneImg", "tap FireImg", "tap MegaImg", "pad connect", "pad X", "pad B", "pad Y", "wait 2");
            Assert.Equal(100, Mana(run));
            Assert.False(PlayerScript.clone);
            Assert.Contains("collider=off", run.Do("show CloneImg"));
        }
    }

    [Fact]
    public void MegaLeavesTheWeaponsNotBoughtOff()
    {
        // Mega bought, Salvo and Blast not; mana enough for each after Mega.
        using (var run = Level("set PlayerScript.cloneDmg 99", "set PlayerScript.iceDmg 60", "set PlayerScript.MaxMana 220"))
        {
            run.Do("tap MegaImg", "wait 4");
            Assert.Contains("collider=off", run.Do("show CloneImg"));
            Assert.Contains("collider=off", run.Do("show FireImg"));
            Assert.InRange(Spent(run, "key a", "wait 0.1"), -1, 0);
        }
    }

    [Fact]
    public void ManaRefillsOverTimeUpToItsMaximum()
    {
        using (var run = Level())
        {
            var player = GameObject.Find("player").GetComponent<PlayerScript>();
            Assert.Equal(120f, player.GetMana2());
            run.Do("tap FireImg", "tap ButtonPause");
            var spent = player.GetMana2();
            Assert.InRange(spent, 60f, 61f);
            // 5 a second, and only while the game runs.
            run.Do("wait 4");
            Assert.Equal(spent, player.GetMana2());
            run.Do("tap Resume", "wait 4");
            Assert.Equal(spent + 20f, player.GetMana2(), 3);
            run.Do("wait 20");
            Assert.Equal(120f, player.GetMana2());
        }
    }

    [Fact]
    public void ShotsCountCloneDmgPercentWhileTheSalvoIsOut()
    {
        // Level 26 gives a copter 195 life; a shot takes 18, and with Salvo at 150 percent both
        // the ship's gun and the turret take 27 each.
        using (var run = Level("set PlayerScript.cloneDmg 150", "set LevelManager.Level 26"))
        {
            var copter = Enemy<CopterScript>("Copter", 0, 4);
            UntilHit(run, copter, 1f);
            Assert.Equal(177f / 195f, Run.HealthBar(copter.gameObject), 3);
            run.Do("tap CloneImg");
            UntilHit(run, copter, 177f / 195f);
            Assert.Equal(123f / 195f, Run.HealthBar(copter.gameObject), 3);
        }
    }

    /// <summary>
    /// Frames until the enemy's health bar drops below the value.
    /// </summary>
    static void UntilHit(Run run, EnemyScript enemy, float health)
    {
        for (var i = 0; i < 60 && Run.HealthBar(enemy.gameObject) >= health - 0.0001f; i++)
        {
            run.host.Frames(1);
        }
    }

    [Fact]
    public void BlastHitsTheEnemiesAheadAndMegaHitsThemAll()
    {
        // Level 6 gives a copter 87 life; Blast takes iceDmg 65, Mega 65 * 0.5. One copter is 34
        // degrees left of the nose, out of the guns' line; the other is behind the ship. Five
        // Capacity levels hold the mana for both.
        using (var run = Level("set LevelManager.Level 6", "set PlayerScript.MaxMana 220"))
        {
            var ahead = Enemy<CopterScript>("Copter", -8, 12);
            var behind = Enemy<CopterScript>("Copter", 8, -12);
            run.Do("tap FireImg", "wait 0.5");
            Assert.Equal(22f / 87f, Run.HealthBar(ahead.gameObject), 3);
            Assert.Equal(1f, Run.HealthBar(behind.gameObject));
            run.Do("tap MegaImg");
            UntilManaBelow(run, 100);
            Assert.Equal(54.5f / 87f, Run.HealthBar(behind.gameObject), 3);
            Assert.True(ahead == null);
        }
    }

    [Fact]
    public void J7_PauseMenuPausesTogglesSettingsAndLeaves()
    {
        using (var run = new Run("BeginScene"))
        {
            var printed = run.Do("load PlayScene", "wait 1", "key Escape", "get LevelManager.paused", "get Time.timeScale",
                "tap Settings", "tap SettingsMusic", "tap SettingsSound", "tap SettingsJoyPad", "prefs musicOn", "prefs soundOn", "prefs JoyPosition",
                "show SettingsMusicText", "show SettingsJoyPadText", "tap Resume", "get LevelManager.paused", "get Time.timeScale");
            Assert.Contains("LevelManager.paused = True\nTime.timeScale = 0", printed);
            Assert.Contains("LevelManager.paused = False\nTime.timeScale = 1", printed);
            Assert.Contains("musicOn = 0\nsoundOn = 0\nJoyPosition = 1", printed);
            Assert.Contains("texture=Off", Run.Line(printed, "SettingsMusicText:"));
            Assert.Contains("texture=On", Run.Line(printed, "SettingsJoyPadText:"));

            printed = run.Do("tap ButtonPause", "get LevelManager.paused", "tap MainMenu", "scene", "get Time.timeScale");
            Assert.Contains("LevelManager.paused = True", printed);
            Assert.Contains("scene BeginScene\nTime.timeScale = 1", printed);
        }
    }

    [Fact]
    public void PauseMenuWorksWithNoGamepadManager()
    {
        using (var run = new Run("BeginScene"))
        {
            run.Do("load PlayScene", "wait 1");
            // As Awake leaves it on a device with no gamepad manager object.
            var pause = GameObject.Find("PauseMenu").GetComponent<PauseScript>();
            typeof(PauseScript).GetField("mControllerManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pause, null);
            var printed = run.Do("key Escape", "get LevelManager.paused", "tap Resume", "get LevelManager.paused");
            Assert.Contains("LevelManager.paused = True", printed);
            Assert.Contains("LevelManager.paused = False", printed);
            Assert.Empty(Engine.errors);
        }
    }

    [Theory]
    [InlineData(0, "LoadingScene", 7, true)]
    [InlineData(1, "PlayScene", 1, false)]
    public void RestartGoesToLoadingInTheCampaignAndToLevelOneInSurvival(int survival, string scene, int level, bool restart)
    {
        using (var run = new Run("BeginScene"))
        {
            var printed = run.Do("set BeginScript.Survival " + survival, "set LevelManager.Level 7", "load PlayScene", "wait 1",
                "set PlayerScript.gainedPoints 300", "tap ButtonPause", "tap Restart", "scene", "get LevelManager.Level", "get PauseScript.restart",
                "get LevelManager.paused", "get PlayerScript.gainedPoints");
            Assert.Contains("scene " + scene + "\nLevelManager.Level = " + level + "\nPauseScript.restart = " + restart + "\nLevelManager.paused = False\nPlayerScript.gainedPoints = 0", printed);
        }
    }

    [Fact]
    public void J5_TheShipShootsWhatIsAheadOrPointedAtAndHitsEndTheLevel()
    {
        using (var run = new Run("BeginScene"))
        {
            run.Do("load PlayScene", "wait 1");
            // The level's own wave is held back: its first charger comes as the ship aims right.
            GameObject.Find("Manager").GetComponent<LevelManager>().StopAllCoroutines();
            var ahead = Enemy<ChargerScript>("Charger", 0, 3);
            var printed = run.Do("wait 1", "get PlayerScript.money", "get PlayerScript.gainedPoints");
            Assert.True(ahead == null);
            Assert.InRange(int.Parse(Run.Line(printed, "PlayerScript.money").Split('=')[1]), 10, 12);

            // The ship turns to the finger and its shots follow.
            var right = Enemy<ChargerScript>("Charger", 4, 0);
            printed = run.Do("press Charger", "wait 1", "release", "get PlayerScript.money");
            Assert.True(right == null);
            Assert.InRange(int.Parse(Run.Line(printed, "PlayerScript.money").Split('=')[1]), 20, 24);

            // An enemy that reaches the ship takes its hitDmg (9 at level 1); 100 HP go at the
            // twelfth such hit, and the level is lost.
            printed = run.Do("send player Hit 91.5", "get PlayerScript.Gameover", "scene");
            Assert.Contains("PlayerScript.Gameover = False\nscene PlayScene", printed);
            var reaching = Enemy<ChargerScript>("Charger", 0, -2);
            printed = run.Do("wait 2", "scene", "get LevelManager.Level");
            Assert.True(reaching == null);
            Assert.Contains("scene WinScene\nLevelManager.Level = 1", printed);
        }
    }
}
