/*
 * Gem adding 1 to the movement-speed multiplier while taking 0.5 off range.
 */
using UnityEngine;

public class Rhodolite : PassiveItem
{
    public Rhodolite()
    {
        spriteIndex = 8;
        movementSpeedMult = 1f;
        rangeMult = -0.5f;
    }
}
