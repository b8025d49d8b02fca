/*
 * Gem adding 0.2 attack-speed and 0.1 power multiplier; also sets invulnerabilityTime 1.
 */
using UnityEngine;

public class Moonstone : PassiveItem
{
    public Moonstone()
    {
        spriteIndex = 17;
        invulnerabilityTime = 1f;
        attackSpeedMult = 0.2f;
        powerMult = 0.1f;
    }
}
