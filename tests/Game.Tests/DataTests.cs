// The parsing rules of MissionInfo, LevelInfo and TurretInfo, on lines in the forms that
// UniversumManager, EventManager and TurretManager build from the XML files. Every field has its own
// value, so a field read from another position shows.
using Xunit;

public class DataTests
{
    const string Mission = "True|3|Mission 2-7|150|Shield|Planet 7. Destroy them.|Copter;Swarmer;Charger|Classic2|4|False|Speed|Finish fast|Gem|2|7";
    const string Event = "False|0|Event 2-7|20|None|No event.||Classic3|1|True|None|No bonus|None|2|7";

    [Fact]
    public void MissionFieldsAreReadByPosition()
    {
        var mission = new MissionInfo();
        mission.ParseString(Mission);
        Assert.True(mission.Unlocked);
        Assert.Equal(3, mission.Passed);
        Assert.Equal("Mission 2-7", mission.Name);
        Assert.Equal(150, mission.CoinReward);
        Assert.Equal("Shield", mission.SpecialReward);
        Assert.Equal("Planet 7. Destroy them.", mission.Description);
        Assert.Equal(new[] { "Copter", "Swarmer", "Charger" }, mission.EnemysOnMission);
        Assert.Equal("Classic2", mission.MissionType);
        Assert.Equal(4, mission.Difficulty);
        Assert.False(mission.IsEvent);
        Assert.Equal("Speed", mission.BonusMissionType);
        Assert.Equal("Finish fast", mission.BonusMissionDescription);
        Assert.Equal("Gem", mission.BonusRewards);
        Assert.Equal(2, mission.LevelSet);
        Assert.Equal(7, mission.LevelID);

        // An empty enemy field still gives one name, which the savers index as the last one.
        var withoutEnemies = new MissionInfo();
        withoutEnemies.ParseString(Event);
        Assert.Equal(new[] { string.Empty }, withoutEnemies.EnemysOnMission);
        Assert.True(withoutEnemies.IsEvent);
    }

    [Fact]
    public void LevelPartsAreReadByPosition()
    {
        // The fourth part is the copy of hasActiveEvent that SaveLevels writes; the fifth is the
        // unlock list, which is never saved.
        var level = new LevelInfo();
        level.ParseString("True!True!3!False!2:3!9!" + Mission + "!" + Event);
        Assert.True(level.Unlocked);
        Assert.True(level.HasActiveEvent);
        Assert.Equal(3, level.StarNumber);
        Assert.Equal("2:3", level.UnlocksLevels);
        Assert.Equal(9, level.Expires);
        Assert.Equal("Mission 2-7", level.FirstMission.Name);
        Assert.Equal(7, level.FirstMission.LevelID);
        Assert.Equal("Event 2-7", level.ActiveEvent.Name);
        Assert.True(level.ActiveEvent.IsEvent);
    }

    [Fact]
    public void TurretStatsAreReadByPosition()
    {
        // Stats in file order, the sixteenth a copy of splashRadius, then the upgrades (not kept);
        // numbers in the culture ToString writes them in, as SaveTurrets does.
        var stats = new object[] { 25, "True", 0.25f, 2.5f, 12.5f, 0.75f, "True", 4, 140, "Laser", 1.5f, 3.5f, "AngledOneByOne", 5, 6.5f, 99f, 0.125f, 1.25f, "False" };
        var line = string.Join("!", System.Array.ConvertAll(stats, s => s.ToString())) + "!";
        var turret = new TurretInfo();
        turret.ParseString(line + "name;Barrel|damage;2#name;Scope|price;50");
        Assert.Equal(25, turret.BonusMoney);
        Assert.True(turret.Bought);
        Assert.Equal(0.25f, turret.CriticalChance);
        Assert.Equal(2.5f, turret.CriticalMultiplier);
        Assert.Equal(12.5f, turret.Damage);
        Assert.Equal(0.75f, turret.FireRate);
        Assert.True(turret.Homing);
        Assert.Equal(4, turret.Level);
        Assert.Equal(140, turret.MaxHealth);
        Assert.Equal("Laser", turret.Name);
        Assert.Equal(1.5f, turret.OverTimeDamage);
        Assert.Equal(3.5f, turret.OverTimeDuration);
        Assert.Equal(ScatterTypes.AngledOneByOne, turret.ScatterTip);
        Assert.Equal(5, turret.ScatterCount);
        Assert.Equal(6.5f, turret.SplashRadius);
        Assert.Equal(0.125f, turret.StunChance);
        Assert.Equal(1.25f, turret.StunDuration);
        Assert.False(turret.Unlocked);

        // Without an upgradeInfo child the line ends at the last '!'.
        var plain = new TurretInfo();
        plain.ParseString(line);
        Assert.False(plain.Unlocked);
    }
}
