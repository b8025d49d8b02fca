/*
 * Gem adding 0.5 to the movement-speed multiplier, using gem sprite 24.
 */
using UnityEngine;

public class Cymophane : PassiveItem
{
    public Cymophane()
    {
        spriteIndex = 24;
        movementSpeedMult = 0.5f;
    }
}
