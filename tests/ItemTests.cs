/*
 * Covers picking up, dropping and using items, mostly by laying an item at the player's feet and
 * pressing keys: F takes, G drops and space uses the active item. The gems, active slot and item
 * screen lines report the three gem slots, the held active item and any items lying on the ground.
 * The last tests call AddStats, RemoveStats and the Overcharger's start and stop directly on the
 * player to check that each change is undone exactly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    [Fact]
    public void FTakesConsumablesGemsAndActiveItemsAndGDropsTheOldestGem()
    {
        StartGame();
        Stats.hp = 5;
        // A consumable applies at once and leaves nothing on the ground, so no item line follows.
        Lay(new HPConsumable());
        string screen = Run("press f");
        Assert.Contains("hearts 6", screen);
        Assert.Contains("InfoText: +1 HP", screen);
        Assert.DoesNotContain("item ", screen);
        Lay(new Amethyst());
        screen = Run("press f");
        Assert.Contains("PowerText: 1.3", screen);
        Assert.Contains("gems gemsRunes_11 emptyslot emptyslot", screen);
        // Taking an active item lays the one already held, an Overcharger, on the ground.
        Lay(new EMP());
        screen = Run("press f");
        Assert.Contains("active slot magicCube", screen);
        Assert.Contains("item Overcharger", screen);
        // G drops the gem, removes its power bonus and lays it back as an item.
        screen = Run("press g");
        Assert.Contains("PowerText: 1", screen);
        Assert.Contains("gems emptyslot emptyslot emptyslot", screen);
        Assert.Contains("item Amethyst", screen);
    }

    [Fact]
    public void AFourthGemSwapsOutTheOldestAndTheSlotsFollowTakesAndDrops()
    {
        StartGame();
        // Three gems fill the slots, and the newest shows first in the gems line.
        foreach (PassiveItem gem in new PassiveItem[] { new Citrine(), new Heliodor(), new Sphalerit() })
        {
            Lay(gem);
            Run("press f");
        }
        Assert.Contains("gems gemsRunes_06 gemsRunes_05 gemsRunes_04", Run("wait 0.02"));
        // A fourth gem pushes out the oldest, the Citrine, which takes the new gem's place in the
        // ground holder.
        GameObject ground = Lay(new FireAgate());
        string screen = Run("press f");
        Assert.Contains("gems gemsRunes_07 gemsRunes_06 gemsRunes_05", screen);
        Assert.IsType<Citrine>(ground.GetComponent<ItemHolder>().item);
        Assert.Equal(0.9f, Stats._rangeMult, 4);
        // Each G drops the oldest gem held, and the range multiplier is back to 1 once all three
        // are gone.
        Assert.Contains("gems gemsRunes_07 gemsRunes_06 emptyslot", Run("press g"));
        Assert.Contains("gems gemsRunes_07 emptyslot emptyslot", Run("press g"));
        Assert.Contains("gems emptyslot emptyslot emptyslot", Run("press g"));
        Assert.Equal(1, Stats._rangeMult, 4);
    }

    [Fact]
    public void SpaceRunsTheActiveItemForItsDurationWithMoreManaThanItsCost()
    {
        StartGame();
        // The starting item costs 10 of the starting 50 mana. For its duration it doubles attack
        // speed and sets accuracy to 0.
        string screen = Run("press space");
        Assert.Contains("ManaText: 40/100", screen);
        Assert.Equal(2, Stats._attackSpeedMult);
        Assert.Equal(0, Stats.accuracy);
        Run("wait 3");
        Assert.Equal(1, Stats._attackSpeedMult);
        Assert.Equal(5, Stats.accuracy);
        // With exactly 10 mana the item does not run, because more mana than the cost is needed.
        Stats.mp = 10;
        Run("press space");
        Assert.Equal(10, Stats.mp);
        Assert.Equal(1, Stats._attackSpeedMult);
    }

    [Fact]
    public void ManaShieldMagicMissileAndEmpDoWhatTheySay()
    {
        StartGame();
        PlayerItemHolder holder = Player.GetComponent<PlayerItemHolder>();
        holder.activeitem = new ManaShield();
        Run("press space");
        Assert.True(Stats.invulnerable);
        Run("wait 3");
        Assert.False(Stats.invulnerable);
        holder.activeitem = new MagicMissile();
        Run("press space");
        Projectile missile = UnityEngine.Object.FindObjectsOfType<PlayerProjectile>().Single();
        Assert.Equal(100, missile.power);
        Assert.Equal(LayerMask.NameToLayer("Projectiles"), missile.gameObject.layer);
        // After this wait the shots line is expected to count only the fire mage's shot, and using
        // the EMP takes it to 0.
        Run("wait 2.5");
        Fire("FireMage", 6);
        holder.activeitem = new EMP();
        Assert.Contains("shots 1", Run("wait 0.02"));
        Assert.Contains("shots 0", Run("press space"));
    }

    [Fact]
    public void EveryValueOfTheItemCollectionsGivesItsItem()
    {
        // Each enum value must map to an item class of the same name: ignoring case for active
        // items, and exactly for consumables.
        foreach (ActiveItemCollection.activeitems a in Enum.GetValues(typeof(ActiveItemCollection.activeitems)))
            Assert.Equal(a.ToString().ToLower(), ActiveItemCollection.GetItem(a).GetType().Name.ToLower());
        foreach (ConsumableItemCollection.consumableitems c in Enum.GetValues(typeof(ConsumableItemCollection.consumableitems)))
            Assert.Equal(c.ToString(), ConsumableItemCollection.GetItem(c).GetType().Name);
        // A thousand random draws must contain no null, reach 27 distinct gem types and give each
        // gem a sprite.
        var gems = Enumerable.Range(0, 1000).Select(i => PassiveItemCollection.GetRandomItem()).ToList();
        Assert.DoesNotContain(null, gems);
        Assert.Equal(27, gems.Select(g => g.GetType()).Distinct().Count());
        Assert.All(gems, g => Assert.NotNull(g.GetSprite()));
    }

    [Fact]
    public void AGemsStatsComeOffExactlyAsTheyWentOn()
    {
        StartGame();
        string before = Run("wait 0.02");
        // Every PassiveItem subclass is added and removed in turn. After each pair the multipliers
        // must be back to 1 and accuracy back to 5, to four decimals.
        foreach (Type type in typeof(PassiveItem).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(PassiveItem))))
        {
            PassiveItem gem = (PassiveItem)Activator.CreateInstance(type);
            gem.AddStats(Player);
            gem.RemoveStats(Player);
            Assert.Equal(1, Stats._powerMult, 4);
            Assert.Equal(1, Stats._attackSpeedMult, 4);
            Assert.Equal(1, Stats._rangeMult, 4);
            Assert.Equal(1, Stats._movementSpeedMult, 4);
            Assert.Equal(5, Stats.accuracy, 4);
            Assert.Equal(1, Stats._power, 4);
        }
        // The screen must be unchanged at the end, so no gem leaves a visible trace.
        Assert.Equal(before, Run("wait 0"));
    }

    [Fact]
    public void OverchargersStopUndoesItsStart()
    {
        StartGame();
        new Amethyst().AddStats(Player);
        Overcharger overcharger = new Overcharger();
        // Starting the Overcharger doubles the Amethyst's 1.3 power multiplier to 2.6.
        overcharger.StartUsingItem(Player);
        Assert.Equal(2.6f, Stats._powerMult, 4);
        // The extra 0.5 survives the stop: 2.6 + 0.5 - 1.3 = 1.8, so the stop takes off what the
        // start added instead of restoring the old value.
        Stats._powerMult += 0.5f;
        overcharger.StopUsingItem(Player);
        Assert.Equal(1.8f, Stats._powerMult, 4);
        Assert.Equal(1, Stats._attackSpeedMult);
        Assert.Equal(5, Stats.accuracy);
    }
}
