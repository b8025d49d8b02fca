/*
 * Gem adding 0.5 to the range multiplier; also sets invulnerabilityTime 1.
 */
using UnityEngine;

public class Jasper : PassiveItem
{
    public Jasper()
    {
        spriteIndex = 23;
        invulnerabilityTime = 1f;
        rangeMult = 0.5f;
    }
}
