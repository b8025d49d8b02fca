/*
 * Maps each consumable enum value to a fresh item instance and draws one uniformly at random.
 */
using UnityEngine;

public static class ConsumableItemCollection
{
    public enum consumableitems
    {
        HPConsumable,MPConsumable,MaxHPConsumable,MaxMPConsumable
    }

    public static ConsumableItem GetItem(consumableitems c)
    {
        switch (c)
        {
            case consumableitems.HPConsumable:
                return new HPConsumable();

            case consumableitems.MPConsumable:
                return new MPConsumable();

            case consumableitems.MaxHPConsumable:
                return new MaxHPConsumable();

            case consumableitems.MaxMPConsumable:
                return new MaxMPConsumable();

            // Reached only when an integer outside the four named values is cast in.
            default:
                return null;
        }
    }

    public static ConsumableItem GetRandomItem()
    {
        // Random.Range with int arguments excludes the upper bound, so four values give 0 to 3,
        // each equally likely; a new enum member needs a case above or the draw returns null.
        return GetItem((consumableitems)Random.Range(0, System.Enum.GetValues(typeof(consumableitems)).Length));
    }
}
