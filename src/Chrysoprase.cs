/*
 * Gem adding 0.5 to the movement-speed multiplier, using gem sprite 20.
 */
using UnityEngine;

public class Chrysoprase : PassiveItem
{
    public Chrysoprase()
    {
        spriteIndex = 20;
        movementSpeedMult = 0.5f;
    }
}
