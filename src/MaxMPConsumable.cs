/*
 * Pickup that raises maxmp by 20; getInfo code 4.
 */
using UnityEngine;

public class MaxMPConsumable : ConsumableItem
{
    public MaxMPConsumable()
    {
        spritepath = "Sprites/mana02";
    }
    public override void ConsumeEffect(GameObject ob)
    {
        ob.GetComponent<PlayerStats>().maxmp += 20;
        // Reassigning mp reruns the setter, which clamps to the new maximum and redraws the mana
        // bar and text.
        ob.GetComponent<PlayerStats>().mp = ob.GetComponent<PlayerStats>().mp;
    }

    public override int getInfo()
    {
        return 4;
    }
}
