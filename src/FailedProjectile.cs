/*
 * Yellow, slow projectile that passes its mana value to the hit object's InfuseMagic, then removes
 * itself.
 */
using UnityEngine;

public class FailedProjectile : Projectile
{
    public float mana;

    public static float minMana = 5;
    public static float maxMana = 30;

    // Use this for initialization
    void Start()
    {
        speed = 2;

        GetComponent<SpriteRenderer>().color = new Color(1, 1, 0);

        DoInicialization();

    }
    
    public override void ApplyEffect(GameObject obj)
    {
        obj.GetComponent<Stats>().InfuseMagic(mana);
        SelfDestroy();
    }
}
