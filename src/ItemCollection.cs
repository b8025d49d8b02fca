/*
 * Picks a random item of any kind: an active item one time in five, a passive or a consumable two
 * in five each.
 */
using UnityEngine;

public static class ItemCollection
{
    public static Item GetRandomItem()
    {
        Item item=null;
        // Range(0, 5) returns 0 to 4, so case 0 covers one value and each pair of cases covers
        // two.
        switch (Random.Range(0,5))
        {
            //1 z 5
            case 0:
                item= ActiveItemCollection.GetRandomItem();
                break;
            //2z5
            case 1:
            case 2:
                item = PassiveItemCollection.GetRandomItem();
                break;
            //2z5
            case 3:
            case 4:
                item = ConsumableItemCollection.GetRandomItem();
                break;
        }

        return item;
    }
}
