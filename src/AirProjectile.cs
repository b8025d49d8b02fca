/*
 * Projectile drawn fully transparent; its ApplyEffect knocks the target back along its direction
 * with its speed and power, then removes itself.
 */
using UnityEngine;

public class AirProjectile : Projectile
{
    public AirProjectile()
    {
    }

    void Start ()
    {
        GetComponent<SpriteRenderer>().color = Color.clear;
        DoInicialization();
    }

    public override void ApplyEffect(GameObject obj)
    {
        obj.GetComponent<Stats>().StartKnockback(direction, speed, power);
        SelfDestroy();
    }
}
