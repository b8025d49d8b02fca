/*
 * Gem adding 20 flat power and 1 power multiplier, minus 0.3 attack speed.
 */
using UnityEngine;

public class FocusedAnger : PassiveItem
{
    public FocusedAnger()
    {
        spriteIndex = 10;
        power = 20f;
        powerMult = 1f;
        attackSpeedMult = -0.3f;
    }
}
