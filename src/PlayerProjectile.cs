/*
 * Plain projectile that sets speed 10 before running the shared initialization.
 */
using UnityEngine;

public class PlayerProjectile : Projectile
{
    public PlayerProjectile()
    {
    }

    void Start ()
    {

        speed = 10;
        DoInicialization();
    }
	
	void Update () {
		
	}
}
