/*
 * Mana pickup adding 20 mp, clamped to maxmp by the setter; getInfo code 2.
 */
using UnityEngine;

public class MPConsumable : ConsumableItem
{
    public MPConsumable()
    {
        spritepath = "Sprites/mana03";
    }
    public override void ConsumeEffect(GameObject ob)
    {
        ob.GetComponent<PlayerStats>().mp += 20;
    }

    public override int getInfo()
    {
        return 2;
    }
}
