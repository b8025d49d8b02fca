/*
 * Gem adding 0.5 to the power multiplier, using gem sprite 18.
 */
using UnityEngine;

public class Dioptase : PassiveItem
{
    public Dioptase()
    {
        spriteIndex = 18;
        powerMult = 0.5f;
    }
}
