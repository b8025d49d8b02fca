/*
 * Gem adding 2 range and 0.5 attack-speed multiplier, minus 0.5 power.
 */
using UnityEngine;

public class Lepidolite : PassiveItem
{
    public Lepidolite()   
    {
        spriteIndex = 14;
        rangeMult = 2f;
        powerMult = -0.5f;
        attackSpeedMult = 0.5f;
    }
}
