/*
 * Gem adding 1 attack-speed multiplier, 0.3 power multiplier and 10 accuracy.
 */
using UnityEngine;

public class CrystalizedFury : PassiveItem
{
    public CrystalizedFury()
    {
        spriteIndex = 0;
        powerMult = 0.3f;
        attackSpeedMult = 1f;
        accuracy = 10;
    }
}
