/*
 * Gem adding 500 flat power while taking 10 off the attack-speed multiplier.
 */
using UnityEngine;

public class HandOfGod : PassiveItem
{
    public HandOfGod()
    {
        spriteIndex = 2;
        power = 500f;
        attackSpeedMult = -10f;
        invulnerabilityTime=2;
    }
}
