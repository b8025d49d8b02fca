/*
 * Gem adding 20 accuracy and 0.5 each to the range and power multipliers.
 */
using UnityEngine;

public class Tanzanite : PassiveItem
{
    public Tanzanite()
    {
        spriteIndex = 29;
        accuracy = 20;
        rangeMult = 0.5f;
        powerMult = 0.5f;
    }
}
