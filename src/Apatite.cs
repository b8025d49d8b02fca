/*
 * Gem adding 5 accuracy and 1 power multiplier, minus 0.5 range.
 */
using UnityEngine;

public class Apatite : PassiveItem
{
    public Apatite()   
    {
        spriteIndex = 28;
        accuracy = 5;
        powerMult = 1f;
        rangeMult = -0.5f;
    }
}
