// PlayerScript's rules that need no scene: the inventory's save and load, and the damage, critical,
// stun and scatter the enemies' hit code reads with the equipped item.
using Xunit;

public class PlayerRuleTests
{
    [Fact]
    public void SavedInventoryLoadsBackItemByItem()
    {
        PlayerScript.Reset();
        // Every field of one item differs, so a field read back in another's place shows.
        PlayerScript.Invertory[4] = new Upgrade("Bullfrog", 12.5f, 7, 3.5f, 0.25f, 1.5f, 0.6f, 2, true);
        PlayerScript.Invertory[1].Unlocked = true;
        var saved = PlayerScript.saveInvertory();
        Assert.Equal(7, saved.Split('\n').Length);

        PlayerScript.Reset();
        PlayerScript.setInvertory(saved);
        var item = PlayerScript.Invertory[4];
        Assert.Equal(new object[] { "Bullfrog", 12.5f, 7, 3.5f, 0.25f, 1.5f, 0.6f, 2, true },
            new object[] { item.Name, item.Damage, item.Health, item.Stun, item.Scater, item.Critical, item.FireRate, item.GunNum, item.Unlocked });
        Assert.True(PlayerScript.Invertory[1].Unlocked);
        Assert.False(PlayerScript.Invertory[2].Unlocked);
        Assert.Equal(saved, PlayerScript.saveInvertory());
    }

    [Fact]
    public void ShortOrEmptySavesKeepTheNewGameItems()
    {
        PlayerScript.Reset();
        var fresh = PlayerScript.saveInvertory();
        PlayerScript.Invertory[1].Unlocked = true;
        PlayerScript.Invertory[6].Unlocked = true;
        var lines = PlayerScript.saveInvertory().Split('\n');

        // A save with the first two items only: Stinger comes back unlocked, Taurus as new.
        PlayerScript.setInvertory(lines[0] + "\n" + lines[1]);
        Assert.True(PlayerScript.Invertory[1].Unlocked);
        Assert.False(PlayerScript.Invertory[6].Unlocked);
        Assert.Equal(48f, PlayerScript.Invertory[6].Damage);

        PlayerScript.setInvertory(string.Empty);
        Assert.Equal(fresh, PlayerScript.saveInvertory());
    }

    [Fact]
    public void EquippedItemAddsItsBonusToTheBoughtStats()
    {
        PlayerScript.Reset();
        PlayerScript.playerDamage = 22;
        PlayerScript.criticalChance = 3;
        PlayerScript.stunChance = 5;
        PlayerScript.equipped = 6;
        Assert.Equal(70f, PlayerScript.getDmg());
        Assert.Equal(3f, PlayerScript.GetCritical());
        Assert.Equal(11f, PlayerScript.GetStun());
    }

    [Fact]
    public void ScatterShareAddsTheEquippedItemsScatter()
    {
        PlayerScript.Reset();
        // Two guns share the damage of one, and a loaded item adds its own scatter.
        PlayerScript.scaterPercent = 0.5f;
        PlayerScript.setInvertory("greenhorn|0|0|0|0|0|0|0|True\nStinger|0|0|0|0|0.4|0.25|0|True");
        PlayerScript.equipped = 1;
        Assert.Equal(0.75f, PlayerScript.GetScater());
    }
}
