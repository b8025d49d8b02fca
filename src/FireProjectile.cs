/*
 * Red projectile that sets its target burning, with a burn delay that shrinks smoothly as power
 * rises.
 */
using UnityEngine;

public class FireProjectile : Projectile
{
    private float burningdelay;
    public FireProjectile()
    {
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().color = Color.red;

        // Atan stays within (-π/2, π/2), so the delay runs from near 2.4 at very low power down to
        // near 0.4 at very high power; power 2 gives exactly 1.4.
        burningdelay = Mathf.Atan(-power+2f)*2f/Mathf.PI +1.4f;
        

        DoInicialization();
    }

    public override void ApplyEffect(GameObject obj)
    {
        obj.GetComponent<Stats>().StartBurning(1, 1, burningdelay);
        SelfDestroy();
    }
}
