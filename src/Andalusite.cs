/*
 * Gem adding movement and attack speed multipliers, cutting range by 0.3.
 */
using UnityEngine;

public class Andalusite : PassiveItem
{
    public Andalusite()
    {
        spriteIndex = 25;
        movementSpeedMult = 0.3f;
        attackSpeedMult = 0.1f;
        rangeMult = -0.3f;
    }
}
