using UnityEngine;

/// <summary>
/// mpcost is spent once on use; duration is the seconds between StartUsingItem and StopUsingItem.
/// </summary>
public abstract class ActiveItem: Item
{
    public float mpcost;
    public float duration;

    public abstract void StartUsingItem(GameObject ob);
    public abstract void StopUsingItem(GameObject ob);
}
