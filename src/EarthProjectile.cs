/*
 * Green, slow projectile that bounces off obstacles; more power gives more bounces, and range
 * grows with the bounce count.
 */
using UnityEngine;

public class EarthProjectile : Projectile
{
    private int bounces = 3;
    public EarthProjectile()
    {
    }

    // Use this for initialization
    void Start () {
        GetComponent<SpriteRenderer>().color = Color.green;

        speed = 3;

        // Power 2.7 floors to 2, so bounces becomes 5 and range is then multiplied by 5.
        bounces += Mathf.FloorToInt(power);

        range *= bounces;

        DoInicialization();
    }

    public override void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle")
        {
            // Each obstacle hit spends one bounce, and the hit arriving with none left destroys
            // it, so 3 bounces allow four obstacle contacts.
            if (bounces > 0)
            {
                bounces--;
            }
            else
            {
                SelfDestroy();
            }
        }
    }
}
