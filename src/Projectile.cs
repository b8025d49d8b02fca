/*
 * Base projectile. On start it parents itself under the Projectiles object, moves along direction
 * at speed, tints its child particle system to match the sprite, and schedules its own end once it
 * has covered range. Touching an object tagged Obstacle destroys it. When Stats reports a hit it
 * calls ApplyEffect, which deals power damage; subclasses replace ApplyEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour {

	public Vector2 direction;
	public ParticleSystem particles;

	public float speed = 4.0f;
	public float power = 1f;
	public float range = 7f;


	void Start () {
		DoInicialization();
        transform.SetParent(GameObject.Find("Projectiles").transform);   
    }
	public void SetDirection(Vector2 dir)
	{
		direction = dir;
		// Overrides the velocity that DoInicialization set, so the direction can be chosen after
		// spawning.
		GetComponent<Rigidbody2D>().velocity = speed*direction;
	}

	protected void DoInicialization(){
        gameObject.transform.SetParent(GameObject.Find("Projectiles").transform);
        GetComponent<Rigidbody2D>().velocity = speed*direction;
		StartCoroutine(Longevity());
		particles = transform.FindChild ("Particle System").GetComponent<ParticleSystem>();
		particles.startColor = GetComponent<SpriteRenderer> ().color;
		
		TrailRenderer trail = GetComponent<TrailRenderer>();
		if (trail != null){
			trail.sortingLayerName = "Projectiles";
			trail.sortingOrder = 10;
		}
	}

	protected IEnumerator Longevity(){

		// Lifetime in seconds is range/speed, so range 7 at speed 4 gives 1.75 s. The wait ends
		// five fixed steps early (1.65 s with 0.02 s steps), leaving time for the fade-out below.
		float longevity =range/speed;
		yield return new WaitForSeconds(longevity - 5 * Time.fixedDeltaTime);
		Rigidbody2D rigidbody = GetComponent<Rigidbody2D>();
		// Over about ten fixed steps the projectile shrinks and slows. Speed, velocity, power and
		// mass are scaled by (1-t/2)^2, and size and trail width by 1-t. At t=0 both factors are
		// 1, so the first step changes nothing.
		for (float t = 0; t < 0.1f; t += 0.01f){
			speed *= Mathf.Pow(1-t/2, 2);
			rigidbody.velocity *= Mathf.Pow(1-t/2, 2); 
			transform.localScale *= 1-t;
			power *= Mathf.Pow(1-t/2, 2);
			rigidbody.mass *= Mathf.Pow(1-t/2, 2);
			GetComponent<TrailRenderer>().startWidth *= 1-t;
			yield return new WaitForFixedUpdate();
		}
		SelfDestroy();
    }

	public virtual void OnCollisionEnter2D (Collision2D coll) {
		if (coll.gameObject.tag == "Obstacle")
		{
			SelfDestroy();
		}
	}

	public virtual void ApplyEffect(GameObject obj)
	{
		obj.GetComponent<Stats>().takeDamage(power);
		SelfDestroy();
	}

	public virtual void SelfDestroy()
	{
		Destroy (gameObject);
	}
}
