/*
 * Gem trading 0.3 movement-speed multiplier for 0.9 extra power multiplier.
 */
using UnityEngine;

public class Alexandrite : PassiveItem
{
    public Alexandrite()
    {
        spriteIndex = 12;
        movementSpeedMult = - 0.3f;
        powerMult = 0.9f;
    }
}
