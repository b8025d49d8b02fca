/*
 * Gem that sets only invulnerabilityTime, to 3, with gem sprite 3.
 */
using UnityEngine;

public class DivineHalo : PassiveItem
{
    public DivineHalo()
    {
        spriteIndex = 3;
        invulnerabilityTime = 3f;
    }
}
