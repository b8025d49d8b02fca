/*
 * Gem adding 1 to the power multiplier and 10 accuracy, using sprite 31.
 */
using UnityEngine;

public class Morganite : PassiveItem
{
    public Morganite()
    {
        spriteIndex = 31;
        powerMult = 1f;
        accuracy = 10f;
    }
}
