/*
 * Heart pickup adding one hp through the clamping setter; getInfo code 1 selects the "+1 HP"
 * message.
 */
using UnityEngine;

public class HPConsumable : ConsumableItem
{
    public HPConsumable()
    {
        spritepath = "Sprites/heart01";
    }
    public override void ConsumeEffect(GameObject ob)
    {
        ob.GetComponent<PlayerStats>().hp += 1;
    }

    public override int getInfo()
    {
        return 1;
    }
}
