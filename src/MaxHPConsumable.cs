/*
 * Pickup adding 2 to current hp, clamped to maxhp; getInfo code 3 shows "+2 HP".
 */
using UnityEngine;

public class MaxHPConsumable : ConsumableItem
{
    public MaxHPConsumable()
    {
        spritepath = "Sprites/heart03";
    }
    public override void ConsumeEffect(GameObject ob)
    {
        ob.GetComponent<PlayerStats>().hp += 2;
    }

    public override int getInfo()
    {
        return 3;
    }
}
