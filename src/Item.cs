/*
 * Base pickup type; its sprite is loaded from Resources at spritepath on each call.
 */
using UnityEngine;

public abstract class Item
{
    protected string spritepath;

    public virtual Sprite GetSprite()
    {
        return Resources.Load<Sprite>(spritepath);
    }
}
