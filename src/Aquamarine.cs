/*
 * Gem adding 0.3 attack-speed multiplier at a 0.3 movement-speed cost.
 */
using UnityEngine;

public class Aquamarine : PassiveItem
{
    public Aquamarine()
    {
        spriteIndex = 16;
        movementSpeedMult = -0.3f;
        attackSpeedMult = 0.3f;
    }
}
