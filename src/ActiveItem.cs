/*
 * Defines usable items that cost mana and last a set time. Each concrete item applies its effect
 * to a game object in StartUsingItem and undoes it in StopUsingItem. Overcharger's undo depends on
 * values captured by its own start call, so the two calls go as a pair on the same instance.
 * ActiveItemCollection builds a fresh item from an enum value, so each holder gets its own state,
 * and can also pick one of the items at random.
 */
using UnityEngine;

public abstract class ActiveItem: Item
{
    /// <summary>
    /// Set by every subclass constructor shown; all four items cost 10 mana.
    /// </summary>
    public float mpcost;
    public float duration;

    public abstract void StartUsingItem(GameObject ob);
    public abstract void StopUsingItem(GameObject ob);
}
public static class ActiveItemCollection {
    public enum activeitems { Overcharger, Manashield, MagicMissile, EMP };

    /// <summary>
    /// Returns a new instance on each call; null only for a value outside the enum.
    /// </summary>
    public static ActiveItem GetItem(activeitems a) {
        switch (a) {
            case activeitems.Overcharger:
                return new Overcharger();
            case activeitems.Manashield:
                return new ManaShield();
            case activeitems.MagicMissile:
                return new MagicMissile();
            case activeitems.EMP:
                return new EMP();
        }

        return null;
    }
    public static ActiveItem GetRandomItem() {
        // The integer overload of Random.Range excludes its upper bound, so with four members this
        // draws 0 to 3, each equally likely; the cast relies on the enum values running 0..n-1 in
        // order.
        return GetItem((activeitems)Random.Range(0, System.Enum.GetValues(typeof(activeitems)).Length));
    }
}
public class Overcharger : ActiveItem {

    /// <summary>
    /// Hold the exact amounts added at start so StopUsingItem can subtract the same amounts later.
    /// </summary>
    protected float powerMult = 0;
    protected float attackSpeedMult = 0;
    protected float accuracy = 0;
    protected float rangeMult = 0;
    protected float movementSpeedMult = 0;
    public Overcharger() {
        mpcost = 10;
        duration = 3;
        spritepath = "Sprites/overcharger";
    }

    /// <summary>
    /// Captures the current values and then adds each one onto itself: a power multiplier of 1.5
    /// becomes 3.0 and 1.5 is stored, while accuracy minus itself drops to 0.
    /// </summary>
    public override void StartUsingItem(GameObject ob) {
        Stats stat = ob.GetComponent<Stats>();
        powerMult = stat._powerMult;
        attackSpeedMult = stat._attackSpeedMult;
        accuracy = stat.accuracy;
        rangeMult = stat._rangeMult;
        movementSpeedMult = stat._movementSpeedMult;

        stat._powerMult += powerMult;
        stat._attackSpeedMult += attackSpeedMult;
        stat.accuracy -= accuracy;
        stat._rangeMult += rangeMult;
        stat._movementSpeedMult += movementSpeedMult;
    }

    /// <summary>
    /// Reverses by delta rather than by restoring a snapshot, so other changes made to these stats
    /// while the effect was active are kept.
    /// </summary>
    public override void StopUsingItem(GameObject ob) {
        Stats stat = ob.GetComponent<Stats>();
        stat._powerMult -= powerMult;
        stat._attackSpeedMult -= attackSpeedMult;
        stat.accuracy += accuracy;
        stat._rangeMult -= rangeMult;
        stat._movementSpeedMult -= movementSpeedMult;
    }
}

public class ManaShield : ActiveItem {
    public ManaShield() {
        mpcost = 10;
        duration = 3;
        spritepath = "Sprites/manashield";
    }

    /// <summary>
    /// Stop clears the flag without a check, even if something else had also set it.
    /// </summary>
    public override void StartUsingItem(GameObject ob) {
        ob.GetComponent<Stats>().invulnerable = true;
    }

    public override void StopUsingItem(GameObject ob) {
        ob.GetComponent<Stats>().invulnerable = false;
    }
}

public class MagicMissile : ActiveItem {
    protected GameObject mprojectile;
    public MagicMissile() {
        mpcost = 10;
        duration = 2;
        spritepath = "Sprites/magicmissile";
    }

    public override void StartUsingItem(GameObject ob) {
        // The prefab is looked up on first use and cached on this instance for later casts.
        if (mprojectile == null) {
            mprojectile = ProjectilePrefabArray.instance.prefabs[0];
        }
        // Fires a single projectile at start; StopUsingItem does nothing because the projectile
        // then moves on its own.
        Projectile projectile = ob.GetComponent<PlayerController>().CreateProjectile(mprojectile).GetComponent<Projectile>();
        projectile.speed = 4.0f;
        projectile.power = 100;
        projectile.range = 20f;
        projectile.gameObject.layer = LayerMask.NameToLayer("Projectiles");
    }

    public override void StopUsingItem(GameObject ob) {

    }
}

public class EMP : ActiveItem {
    public EMP() {
        mpcost = 10;
        duration = 5;
        spritepath = "Sprites/magicCube";
    }

    /// <summary>
    /// Clears all projectiles at once; the 5 s duration plays no part in the effect here.
    /// </summary>
    public override void StartUsingItem(GameObject ob) {
        GameManager.instance.DestroyAllProjectiles();
    }

    public override void StopUsingItem(GameObject ob) {

    }
}
