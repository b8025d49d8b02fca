/*
 * Gem adding 10 accuracy and 0.3 power multiplier; also sets invulnerabilityTime.
 */
using UnityEngine;

public class Charoite : PassiveItem
{
    public Charoite()
    {
        spriteIndex = 13;
        invulnerabilityTime = 1f;
        accuracy = 10f;
        powerMult = 0.3f;
    }
}
