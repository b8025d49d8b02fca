/*
 * Stat-changing gem: AddStats adds each modifier to the holder's PlayerStats fields and refreshes
 * the stat texts, and RemoveStats subtracts the same amounts, so a gem that is taken in and later
 * dropped leaves the totals as they were before.
 */
using UnityEngine;

public abstract class PassiveItem : Item
{
    protected float power;
    protected float powerMult;
    protected float attackSpeedMult;
    protected float accuracy;
    protected float rangeMult;
    protected float movementSpeedMult;
    protected float invulnerabilityTime;
    protected int spriteIndex;

    public virtual void AddStats(GameObject ob)
    {
        PlayerStats stats = ob.GetComponent<PlayerStats>();

        stats._power += power;
        stats._powerMult += powerMult;
        stats._attackSpeedMult += attackSpeedMult;
        stats.accuracy += accuracy;
        stats._rangeMult += rangeMult;
        stats._movementSpeedMult += movementSpeedMult;
        
        stats.setStats();
    }

    public virtual void RemoveStats(GameObject ob)
    {
        PlayerStats stats = ob.GetComponent<PlayerStats>();

        stats._power -= power;
        stats._powerMult -= powerMult;
        stats._attackSpeedMult -= attackSpeedMult;
        stats.accuracy -= accuracy;
        stats._rangeMult -= rangeMult;
        stats._movementSpeedMult -= movementSpeedMult;
        
        stats.setStats();
    }

    public override Sprite GetSprite()
    {
        // Loads every sprite in the gem sheet and returns the one at spriteIndex; an index past
        // the sheet's sprite count throws.
        return Resources.LoadAll<Sprite>("Sprites/gems/gemsRunes")[spriteIndex];
    }
}
