/*
 * Gem adding 0.5 to the range multiplier, using gem sprite 4.
 */
using UnityEngine;

public class Citrine : PassiveItem
{
    public Citrine()
    {
        spriteIndex = 4;
        rangeMult = 0.5f;
    }
}
