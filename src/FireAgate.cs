using UnityEngine;

/// <summary>
/// Movement speed only, half again the multiplier.
/// </summary>
public class FireAgate : PassiveItem
{
    public FireAgate()   
    {
        spriteIndex = 7;
        movementSpeedMult = 0.5f;
    }
}
