/*
 * Base for one-use pickups: ConsumeEffect applies them, getInfo picks their message code.
 */
using UnityEngine;

public abstract class ConsumableItem : Item
{
    public abstract void ConsumeEffect(GameObject ob);

    public abstract int getInfo();
}
