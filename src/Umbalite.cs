/*
 * Gem adding 30 accuracy and 0.5 to the attack-speed multiplier.
 */
using UnityEngine;

public class Umbalite : PassiveItem
{
    public Umbalite()
    {
        spriteIndex = 9;
        accuracy =30f;
        attackSpeedMult = 0.5f;
    }
}
