/*
 * Gem adding 0.2 each to range and power multipliers, using sprite 5.
 */
using UnityEngine;

public class Heliodor : PassiveItem
{
    public Heliodor()
    {
        spriteIndex = 5;
        rangeMult = 0.2f;
        powerMult = 0.2f;
    }
}
