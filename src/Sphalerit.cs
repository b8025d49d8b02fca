/*
 * Gem adding 0.7 power multiplier while taking 0.3 off the range multiplier.
 */
using UnityEngine;

public class Sphalerit : PassiveItem
{
    public Sphalerit()
    {
        spriteIndex = 6;
        rangeMult = -0.3f;
        powerMult = 0.7f;
    }
}
