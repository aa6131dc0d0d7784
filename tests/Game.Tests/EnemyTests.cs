// J5's enemies: each family spawned from the scene table into PlayScene, as the host's spawn
// command drops a prefab into the scene, moving, firing, spawning its minions and dying as its
// script says; then EnemyScript's hit rules.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// The ship's health, which no display shows.
    /// </summary>
    static float HP()
    {
        var player = GameObject.Find("player").GetComponent<PlayerScript>();
        return (float)typeof(PlayerScript).GetField("HP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
    }

    static float Life(GameObject enemy)
    {
        return (float)typeof(EnemyScript).GetField("lifePoints", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemy.GetComponent<EnemyScript>());
    }

    /// <summary>
    /// Distance from the ship at the origin.
    /// </summary>
    static float Far(Vector3 v)
    {
        return Mathf.Sqrt(v.x * v.x + v.y * v.y);
    }

    static int Money(Run run)
    {
        return int.Parse(run.Do("get PlayerScript.money").Split('=')[1]);
    }

    static int Count(Run run, string tag)
    {
        return int.Parse(run.Do("count " + tag).Split(':')[1]);
    }

    /// <summary>
    /// The ship's nose turned to the heading, as a finger would; it stays while nothing is held.
    /// </summary>
    static void Aim(float degrees)
    {
        GameObject.Find("player").transform.rotation = Quaternion.Euler(0, 0, degrees);
    }

    /// <summary>
    /// Frames until the condition holds, for at most the seconds given.
    /// </summary>
    static bool Until(Run run, float seconds, Func<bool> condition)
    {
        for (var i = 0; i < seconds * 30; i++)
        {
            if (condition())
            {
                return true;
            }
            run.host.Frames(1);
        }
        return condition();
    }

    /// <summary>
    /// Spawns an enemy that places itself, again while it came on the bearing of the pause button:
    /// the button stands in the shots' plane, so shots that way stop on it.
    /// </summary>
    static GameObject SpawnClearOfThePauseButton(Run run, string name)
    {
        var button = GameObject.Find("ButtonPause").transform.position;
        while (true)
        {
            run.Do("spawn " + name);
            var enemy = GameObject.Find(name + "(Clone)");
            var p = enemy.transform.position;
            var off = Math.Abs(Math.Atan2(p.y, p.x) - Math.Atan2(button.y, button.x)) * Mathf.Rad2Deg;
            if (off > 10)
            {
                return enemy;
            }
            UnityEngine.Object.Destroy(enemy);
            run.host.Frames(1);
        }
    }

    static int Clones(string name)
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == name + "(Clone)");
    }

    [Theory]
    [InlineData("Charger", 1.325f)]
    [InlineData("ChargerHard", 1.425f)]
    public void J5_ChargersFlyStraightAtTheShipHurtItOrAreShot(string name, float speed)
    {
        using (var run = Run.HeldBackLevel())
        {
            run.Do("spawn " + name);
            var charger = GameObject.Find(name + "(Clone)");
            var start = charger.transform.position;
            // 9 to 20 out, less the first frame's flight.
            Assert.InRange(Math.Abs(start.x), 8.9f, 20f);
            Assert.Equal(1, Count(run, "Enemy"));

            // The nose turned away: it flies in along its line and hits the ship with hitDmg.
            Aim(Mathf.Atan2(start.y, start.x) * Mathf.Rad2Deg + 90);
            run.Do("wait 1");
            // Within a tolerance: rounding both to a few decimals splits values about a boundary.
            Assert.Equal(Far(start) - speed, Far(charger.transform.position), 0.005f);
            Assert.Equal(Math.Atan2(start.y, start.x), Math.Atan2(charger.transform.position.y, charger.transform.position.x), 0.0005);
            Assert.True(Until(run, 25, () => charger == null));
            Assert.Equal(100 - 9.025f, HP(), 3);
            Assert.Equal(0, Money(run));

            // One the ship aims at is shot down and pays 10 to 12. Till then the nose is up, a
            // line no charger comes in on (each starts 9 units or more aside).
            Aim(0);
            SpawnClearOfThePauseButton(run, name);
            run.Do("press " + name + "(Clone)", "wait 1", "release");
            Assert.Equal(0, Count(run, "Enemy"));
            Assert.InRange(Money(run), 10, 12);
            Assert.Equal(100 - 9.025f, HP(), 3);
        }
    }

    [Theory]
    [InlineData("Swarmer")]
    [InlineData("SwarmerHard")]
    public void J5_ASpawnedSwarmerTakesItsPathAndLoopsAroundTheShip(string name)
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.playerDamage 200", "set PlayerScript.fireRate 10"))
        {
            Aim(180);
            run.Do("spawn " + name + " 6 0");
            var swarmer = GameObject.Find(name + "(Clone)");
            // It flies to the path's start, four units above the ship, and then round the loop.
            run.Do("wait 5");
            Assert.Equal(4f, Far(swarmer.transform.position), 1);
            var before = swarmer.transform.position;
            run.Do("wait 2");
            Assert.Equal(4f, Far(swarmer.transform.position), 1);
            Assert.True(Far(swarmer.transform.position - before) > 2);
            Assert.Equal(100f, HP());

            // A hit it lives through flashes it on copies of its material: each copy goes when the
            // next one or the restore replaces it, and the original comes back whole.
            var model = swarmer.transform.Find("swarmer").GetComponent<Renderer>();
            var original = model.sharedMaterial;
            run.Do("set PlayerScript.playerDamage 1", "press " + name + "(Clone)");
            Assert.True(Until(run, 2, () => model.sharedMaterial != original));
            run.Do("release");
            var copy = model.sharedMaterial;
            run.host.Frames(1);
            Assert.True(copy == null);
            copy = model.sharedMaterial;
            run.Do("wait 0.5");
            Assert.True(copy == null);
            Assert.Same(original, model.sharedMaterial);
            Assert.True(original != null);
            run.Do("set PlayerScript.playerDamage 200");

            Assert.True(Until(run, 5, () =>
            {
                if (swarmer != null)
                {
                    run.Do("press " + name + "(Clone)");
                }
                return swarmer == null;
            }));
            run.Do("release");
            Assert.InRange(Money(run), 10, 12);

            // Without a path it flies straight in, under the guns' line, and hurts the ship.
            Aim(0);
            swarmer = UnityEngine.Object.Instantiate(Scenes.prefabs[name], new Vector3(0, -6, 0), Quaternion.identity);
            Assert.True(Until(run, 5, () => swarmer == null));
            Assert.True(HP() < 100);
            Assert.Empty(Engine.errors);
        }
    }

    [Theory]
    [InlineData("Copter", 0.94f, 2.025f, 60f)]
    [InlineData("CopterHard", 1.04f, 4.025f, 59f)]
    public void J5_CoptersFireThreeShotBurstsAtTheShipOnTheirWayIn(string name, float speed, float hitDmg, float life)
    {
        using (var run = Run.HeldBackLevel())
        {
            // Beside the ship, out of its guns' line.
            run.Do("spawn " + name + " -9.4 0");
            var copter = GameObject.Find(name + "(Clone)");
            var start = copter.transform.position.x;
            run.Do("wait 1");
            Assert.Equal(start + speed, copter.transform.position.x, 2);
            // A burst 4 to 7 seconds after it comes into view: three shots of WeaponDmg 1.
            run.Do("wait 6.9");
            Assert.Equal(97f, HP());
            // Then it rams the ship; its next burst is held, as a shot could land in the same frame.
            copter.GetComponent<EnemyScript>().StopCoroutine("FireWeapon");
            float before = 0;
            Assert.True(Until(run, 5, () =>
            {
                if (copter == null)
                {
                    return true;
                }
                before = HP();
                return false;
            }));
            Assert.Equal(hitDmg, before - HP(), 3);

            // Ahead of the guns: its 60 (59) life goes in four shots of 18.
            run.Do("spawn " + name + " 0 5");
            copter = GameObject.Find(name + "(Clone)");
            Assert.True(Until(run, 1, () => Life(copter) < life));
            Assert.Equal((life - 18) / life, Run.HealthBar(copter), 3);
            Assert.True(Until(run, 2, () => copter == null));
            Assert.InRange(Money(run), 10, 12);
        }
    }

    [Theory]
    [InlineData("ProBomber", 393f)]
    [InlineData("ProBomberHard", 870f)]
    public void J5_BombersDrillTheShipAndTakeFullDamageOnlyAtTheDrill(string name, float life)
    {
        // Level 50: drillDmg 3.5 a second, and fast enough to arrive in about ten seconds.
        using (var run = Run.HeldBackLevel("set LevelManager.Level 50"))
        {
            var bomber = SpawnClearOfThePauseButton(run, name);
            Assert.Equal(life, Life(bomber));
            var start = bomber.transform.position;
            // 11 to 16 out, less the first frame's flight.
            Assert.InRange(Math.Abs(start.x), 10.9f, 16f);

            // Coming in, the shield faces the guns: a shot takes a third of 18.
            run.Do("press Shield");
            Assert.True(Until(run, 2, () => Life(bomber) < life));
            Assert.Equal(life - 6, Life(bomber));
            run.Do("release");
            Aim(Mathf.Atan2(start.y, start.x) * Mathf.Rad2Deg + 90);

            // It stops short of the ship and drills it every second from half a second on.
            Assert.True(Until(run, 15, () => HP() < 100));
            Assert.InRange(Far(bomber.transform.position), 1.4f, 1.5f);
            Assert.Equal(96.5f, HP());
            run.Do("wait 1.5");
            Assert.Equal(93f, HP());

            // Turned in to drill, the Driller faces the guns and takes the whole 18.
            var before = Life(bomber);
            run.Do("press Driller");
            Assert.True(Until(run, 2, () => Life(bomber) < before));
            Assert.Equal(before - 18, Life(bomber));
            run.Do("set PlayerScript.playerDamage 1000");
            Assert.True(Until(run, 2, () => bomber == null));
            Assert.InRange(Money(run), 15, 19);
        }
    }

    [Theory]
    [InlineData("Dirigible", "Swarmer", "Charger", "Copter")]
    [InlineData("DirigibleHard", "SwarmerHard", "ChargerHard", "CopterHard")]
    public void J5_DirigiblesTeleportAndSpawnTheirMinions(string name, string swarmer, string charger, string copter)
    {
        using (var run = Run.HeldBackLevel())
        {
            Aim(180);
            run.Do("spawn " + name);
            var dirigible = GameObject.Find(name + "(Clone)");
            // It teleports near the ship: one to six units aside, two to three above or below.
            run.Do("wait 1");
            var p = dirigible.transform.position;
            Assert.InRange(Math.Abs(p.x), 1f, 6f);
            Assert.InRange(Math.Abs(p.y), 2f, 3f);
            // Swarmers and copters each time it spawns, chargers where it is four units or more
            // out (x + y): it is put five out as its first swarmer comes.
            var seen = new System.Collections.Generic.HashSet<string>();
            Assert.True(Until(run, 20, () =>
            {
                if (seen.Count == 0 && Clones(swarmer) > 0)
                {
                    dirigible.transform.position = new Vector3(5, 2.5f, 0);
                }
                seen.UnionWith(new[] { swarmer, charger, copter }.Where(m => Clones(m) > 0));
                return seen.Count == 3;
            }));
            // Held inside four (x + y) through its next fire, it goes on teleporting after it.
            var inside = new Vector3(1.5f, 2.2f, 0);
            for (var i = 0; i < 15 * 30; i++)
            {
                dirigible.transform.position = inside;
                run.host.Frames(1);
            }
            Assert.True(Until(run, 8, () => dirigible.transform.position != inside));

            // 400 + 50 a level, 500 + 70 for the hard one; a kill pays 40.
            run.Do("set PlayerScript.playerDamage 2000", "set PlayerScript.fireRate 10");
            Assert.True(Until(run, 10, () =>
            {
                if (dirigible != null)
                {
                    run.Do("press " + name + "(Clone)");
                }
                return dirigible == null;
            }));
            run.Do("release");
            Assert.True(Money(run) >= 40);
        }
    }

    [Theory]
    [InlineData("Dopler", 20, 2f)]
    [InlineData("DoplerHard", 5, 6f)]
    public void J5_DoplersSweepThenHoldBesideTheShipFiringUntilHurtAndFlyOffOverIt(string name, int level, float weaponDmg)
    {
        using (var run = Run.HeldBackLevel("set LevelManager.Level " + level))
        {
            Aim(180);
            run.Do("spawn " + name);
            var dopler = GameObject.Find(name + "(Clone)");
            var collider = dopler.GetComponent<Collider>();
            // Two sweeps across the view with its collider off, dropping chargers.
            run.Do("wait 3");
            Assert.False(collider.enabled);
            Assert.True(Math.Abs(dopler.transform.position.x) > 2 || Math.Abs(dopler.transform.position.y) > 2);
            var chargers = false;
            Assert.True(Until(run, 25, () =>
            {
                chargers |= GameObject.FindGameObjectsWithTag("Enemy").Any(e => e.name.StartsWith("Charger"));
                return Math.Abs(dopler.transform.position.x) == 5 && dopler.transform.position.y == 0;
            }));
            Assert.True(collider.enabled);
            Assert.True(chargers);

            // Held five units aside, it fires along the line to the ship: a shot takes WeaponDmg.
            // Its chargers go first: one on that line would take the shots, and one that reached
            // the ship would take its own 9 and more.
            foreach (var dropped in GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name.StartsWith("Charger")))
            {
                UnityEngine.Object.Destroy(dropped);
            }
            var flash = dopler.transform.Find("Flash").GetComponent<Renderer>();
            float before = 0;
            Assert.True(Until(run, 6, () =>
            {
                if (flash.enabled && before - HP() == weaponDmg)
                {
                    return true;
                }
                before = HP();
                return false;
            }));

            // A quarter of its life gone, it flies off across the ship with its collider off and
            // does not ram it.
            var x = dopler.transform.position.x;
            run.Do("set PlayerScript.playerDamage 500", "press " + name + "(Clone)");
            Assert.True(Until(run, 3, () => !collider.enabled));
            run.Do("release");
            Assert.True(Until(run, 10, () => dopler.transform.position.x == -x - 2 * Math.Sign(x)));
            Assert.True(dopler != null);
        }
    }

    [Theory]
    [InlineData("Mothership", "Dirigible", 20)]
    [InlineData("MothershipHard", "DirigibleHard", 40)]
    public void J5_TheMothershipsArmsOpenToSpawnAndOnceShotTurnItIntoTwoDirigibles(string name, string dirigible, int y)
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.playerDamage 200", "set PlayerScript.fireRate 10"))
        {
            Aim(180);
            run.Do("spawn " + name + " 0 " + y);
            var mothership = GameObject.Find(name + "(Clone)");
            // Closed, its arms shrug shots off; opened, they spawn the swarmers, chargers and
            // copters and can be hit.
            Assert.True(Until(run, 12, () => GameObject.FindGameObjectsWithTag("Enemy").Length > 3));
            foreach (var arm in new[] { "leftSide1", "rightSide1" })
            {
                var part = mothership.transform.Find("BAM1_group").Find(arm).gameObject;
                Assert.True(Until(run, 6, () =>
                {
                    if (part != null)
                    {
                        run.Do("press " + arm);
                    }
                    return part == null;
                }));
            }
            run.Do("release", "wait 0.1");
            Assert.True(mothership == null);
            Assert.Equal(2, Clones(dirigible));
        }
    }

    [Fact]
    public void CriticalHitsDoubleTheShotShowTheirTextAndCount()
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.criticalChance 99"))
        {
            run.Do("spawn Copter 0 5");
            var copter = GameObject.Find("Copter(Clone)");
            Assert.True(Until(run, 1, () => Life(copter) < 60));
            // 60 less twice 18: the bar shows 24 of 60.
            Assert.Equal(24f, Life(copter));
            Assert.Equal(0.4f, Run.HealthBar(copter), 3);
            Assert.Contains("CriticalText(Clone): active=True", run.Do("show CriticalText(Clone)"));
            Assert.Equal(1, BeginScript.achievements[7]);
            Assert.True(Until(run, 1, () => copter == null));
            Assert.Equal(2, BeginScript.achievements[7]);
        }
    }

    [Fact]
    public void AStunHoldsTheEnemyStillForASecond()
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.stunChance 99", "set PlayerScript.playerDamage 1"))
        {
            run.Do("spawn Copter 0 5");
            var copter = GameObject.Find("Copter(Clone)");
            Assert.True(Until(run, 1, () => Life(copter) < 60));
            Aim(180);
            Assert.Contains("StunText(Clone): active=True", run.Do("show StunText(Clone)"));
            var held = copter.transform.position;
            run.Do("wait 0.9");
            Assert.Equal(held, copter.transform.position);
            run.Do("wait 0.5");
            Assert.True(copter.transform.position.y < held.y - 0.3f);
            // Only the Salvo turret's stuns count for the end screen.
            Assert.Equal(0, BeginScript.achievements[2]);
        }
    }

    [Fact]
    public void MegaFreezesForIceDurWithChargedBlastOfIceDmgAndABlastKillCounts()
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.iceDur 2", "set PlayerScript.chargedBlast 0.5", "set PlayerScript.iceDmg 70"))
        {
            run.Do("spawn Copter -6 0");
            var copter = GameObject.Find("Copter(Clone)");
            run.Do("send Copter(Clone) SuperIce");
            // 60 less 70 * 0.5.
            Assert.Equal(25f, Life(copter));
            Assert.Equal(25f / 60f, Run.HealthBar(copter), 3);
            var held = copter.transform.position;
            // Frozen, a second Mega leaves it be.
            run.Do("send Copter(Clone) SuperIce", "wait 1.8");
            Assert.Equal(25f, Life(copter));
            Assert.Equal(held, copter.transform.position);
            run.Do("wait 0.5");
            Assert.True(copter.transform.position.x > held.x + 0.2f);

            // The Blast aimed at it (west is 90 in the ships' headings) deals iceDmg and kills.
            run.Do("send Copter(Clone) RegularBlast 90.0");
            Assert.True(copter == null);
            Assert.Equal(1, BeginScript.achievements[0]);
            Assert.Equal(0, BeginScript.achievements[4]);
            Assert.InRange(Money(run), 10, 12);
        }
    }

    [Fact]
    public void AFrozenEnemyHoldsItsFireUntilTheFreezeEnds()
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.iceDur 8"))
        {
            // A copter stops its bursts while frozen and starts them again after.
            run.Do("spawn Copter -9.4 0", "send Copter(Clone) SuperIce");
            var copter = GameObject.Find("Copter(Clone)");
            run.Do("wait 7.5");
            Assert.Equal(100f, HP());
            Assert.True(Until(run, 8, () => HP() < 100));
            run.Do("wait 0.5");
            Assert.Equal(97f, HP());
            Assert.True(copter != null);

            // A Dopler's volleys come 4.2 to 7.2 seconds apart; frozen, it fires none.
            run.Do("spawn DoplerHard", "send DoplerHard(Clone) SuperIce");
            var flash = GameObject.Find("DoplerHard(Clone)").transform.Find("Flash").GetComponent<Renderer>();
            Assert.False(Until(run, 7.5f, () => flash.enabled));
        }
    }

    [Fact]
    public void APausedCopterFiresAgainOnceResumed()
    {
        using (var run = Run.HeldBackLevel())
        {
            run.Do("spawn Copter -9.4 0", "wait 1", "tap ButtonPause", "tap Resume");
            Assert.True(Until(run, 8, () => HP() < 100));
            run.Do("wait 0.5");
            Assert.Equal(97f, HP());
        }
    }

    [Fact]
    public void SalvoShotsCountCloneDmgAndItsKillsAndTheTurretsStunsAndADeathPaysOnce()
    {
        using (var run = Run.HeldBackLevel("set PlayerScript.cloneDmg 150", "set PlayerScript.stunChance 99"))
        {
            run.Do("spawn Copter 0 5", "send player SecondGun");
            var copter = GameObject.Find("Copter(Clone)");
            var manager = GameObject.Find("Manager").GetComponent<LevelManager>();
            copter.GetComponent<EnemyScript>().addedNumber = true;
            manager.numberOfEnemys = 1;
            // The gun and the turret hit it in one volley, 27 each: both stun, the turret's counts.
            Assert.True(Until(run, 1, () => Life(copter) < 60));
            Assert.Equal(6f, Life(copter));
            Assert.Equal(1, BeginScript.achievements[2]);
            // The next volley's gun shot kills it; the turret's, in the same frame, pays nothing more.
            Assert.True(Until(run, 1, () => copter == null));
            Assert.Equal(1, BeginScript.achievements[5]);
            var money = Money(run);
            Assert.InRange(money, 10, 12);
            Assert.Equal(0, manager.numberOfEnemys);
            Assert.Contains("text=\"+" + money + "\"", run.Do("show Money(Clone)"));
            Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Money(Clone)");
        }
    }
}
