/*
 * Gem adding 0.3 to movement speed and range, minus 0.3 attack speed.
 */
using UnityEngine;

public class Idocrase : PassiveItem
{
    public Idocrase()
    {
        spriteIndex = 30;
        movementSpeedMult = 0.3f;
        attackSpeedMult = -0.3f;
        rangeMult = 0.3f;
    }
}
