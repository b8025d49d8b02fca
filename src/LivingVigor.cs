/*
 * Gem adding 0.3 to attack and movement speed multipliers, costing 0.3 power.
 */
using UnityEngine;

public class LivingVigor : PassiveItem
{
    public LivingVigor()
    {
        spriteIndex = 1;
        powerMult = -0.3f;
        attackSpeedMult = 0.3f;
        movementSpeedMult = 0.3f;
    }
}
