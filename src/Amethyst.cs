/*
 * Gem adding 0.3 to the power multiplier, using gem sprite 11.
 */
using UnityEngine;

public class Amethyst : PassiveItem
{
    public Amethyst()
    {
        spriteIndex = 11;
        powerMult = 0.3f;
    }

}
