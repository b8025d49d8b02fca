/*
 * Gem adding 0.5 to the range multiplier, using gem sprite 21.
 */
using UnityEngine;

public class Demantoid : PassiveItem
{
    public Demantoid()
    {
        spriteIndex = 21;
        rangeMult = 0.5f;
    }
}
