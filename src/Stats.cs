/*
 * Health, mana and combat stats for one character. Derived getters multiply base values by
 * multipliers and clamp them to minimums. The class takes projectile hits and crashes into
 * obstacles during knockback. It runs timed freeze, burn and knockback effects as coroutines
 * tracked in fields, and tints the main camera through LensAberrations during freeze or burn. Each
 * hit starts an invulnerability flash, and projectiles that land during it are destroyed with no
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class Stats : MonoBehaviour {
	public enum CameraEffects {none, onFire, onFreeze};

	public float _mp;
	public virtual float hp{
		get {return _hp; }
		set {_hp = value;}
    }
	public virtual float mp{
		get {return _mp; }
		set {_mp = value;}
    }

//POWER
     public float _hp = 100.0f;
     public float _power = 1f;
     public float _powerMult = 1f;

	public float power {
		// Effective power is base times multiplier, never below 1. The setter writes only the
		// base.
		get { return Mathf.Clamp(_power * _powerMult, 1f, Mathf.Infinity); }
		set { _power = value; }
	}
//SPEED
    public float _attackSpeed = 1f;
    public float _attackSpeedMult = 1f;

	public float attackSpeed {
		// Effective attack speed is base times multiplier, never below 0.5, which limits how far a
		// freeze can slow it. The setter writes the multiplier.
		get { return Mathf.Clamp(_attackSpeed * _attackSpeedMult, .5f, Mathf.Infinity); }
		set { _attackSpeedMult = value; }
    }

//ACCURACY
    public float _accuracy =10;//maximalny rozptyl v stupnoch

	public float accuracy {
		// Clamped to the range 0 to 180.
		get { return Mathf.Clamp(_accuracy, 0f, 180); }
		set { _accuracy = value; }
    }

//RANGE
    public float _range = 7;
    public float _rangeMult = 1f;

	public float range {
		// Effective range is base times multiplier, never below 1.
		get { return Mathf.Clamp(_range*_rangeMult, 1, Mathf.Infinity); }
		set { _range = value; }
    }

//MOVEMENTSPEED
    public float _movementSpeed = 1f;
    public float _movementSpeedMult = 1f;

	public float movementSpeed {
		// Never below 0.5, so a freeze cannot fully stop movement.
		get { return Mathf.Clamp(_movementSpeedMult * _movementSpeed, .5f, Mathf.Infinity); } 
		set { _movementSpeed = value; } 
    }
	public float _invulnerabilityTime;
    public float invulnerabilityTime{
		// At least 0.1 seconds.
		get { return Mathf.Clamp(_invulnerabilityTime, 0.1f, Mathf.Infinity); } 
		set { _invulnerabilityTime = value; } 
	}
	public bool invulnerable;
	public int scoreValue = 1;
	protected Coroutine frozen;  //keep track of coroutines so we can stop repeating effects
	protected Coroutine burning; //keep track of coroutines so we can stop repeating effects
	/// <summary>
	/// Non-null while a knockback is pushing; crash damage from obstacles applies only then.
	/// </summary>
	protected Coroutine knockback;
	
	public AudioClip fireSound;
	public AudioClip iceSound;
	
	
	void Start () {
		
	}

	public virtual void OnCollisionEnter2D (Collision2D coll) {
    	if (coll.gameObject.tag == "Projectile")
		{
			if (!invulnerable)
				coll.gameObject.GetComponent<Projectile>().ApplyEffect(this.gameObject);
			else 
				coll.gameObject.GetComponent<Projectile>().SelfDestroy();	
		}
		if (coll.gameObject.tag == "Obstacle")
		{
			// Crash damage needs a running knockback and an impact faster than 1.1 times
			// movementSpeed. It equals the excess ratio times current hp. At movementSpeed 1, an
			// impact at speed 1.5 removes half of the remaining hp.
			if (coll.relativeVelocity.magnitude > movementSpeed*1.1f && knockback != null){
				takeDamage((coll.relativeVelocity.magnitude/movementSpeed - 1) * hp);
			}
		}
    }


	public virtual void takeDamage (float damage)
	{
		// Reaching zero hp or less destroys the object; the invulnerability flash still starts on
		// every hit.
		hp -= damage;
		if (hp <= 0)
			SelfDestroy();
		StartCoroutine(FlashInvulnerable());
	}

	public virtual void InfuseMagic (float mana)
	{
		mp += mana;
	}


	/// <summary>
	/// Needs a LensAberrations component on the main camera. The value none, and any other unlisted
	/// value, switch both effects off.
	/// </summary>
	public void SetCameraEffect(CameraEffects i)
	{
		LensAberrations effects = Camera.main.GetComponent <LensAberrations>();
	
		switch (i){
			case CameraEffects.none:
				effects.vignette.enabled = false;
				effects.chromaticAberration.enabled = false;
				break;
			case CameraEffects.onFire:
				effects.vignette.enabled = true;
				effects.vignette.color = Color.red;
				effects.chromaticAberration.color = Color.red;
				effects.chromaticAberration.enabled = true;
				break;
			case CameraEffects.onFreeze:
				effects.vignette.enabled = true;
				effects.vignette.color = Color.cyan;
				effects.chromaticAberration.color = Color.cyan;
				effects.chromaticAberration.enabled = true;
				break;
			default:
				effects.vignette.enabled = false;
				effects.chromaticAberration.enabled = false;
				break;
		}
	}

	/// <summary>
	/// Ice cancels an active burn without freezing. Freezing while already frozen ends the freeze
	/// early and deals 1 damage. Otherwise a freeze starts, with a cyan camera tint and iceSound.
	/// </summary>
	public void StartFreezing(float intensity, float time)
	{
		if (burning != null)
		{
			SetCameraEffect(CameraEffects.none);
			StopCoroutine(burning);
			burning = null;
		}
		else if (frozen != null)
		{
			SetCameraEffect(CameraEffects.none);
			StopCoroutine(frozen);
			frozen = null;
			takeDamage(1f);
		}
		else {
			SetCameraEffect(CameraEffects.onFreeze);
			AudioManager.instance.PlaySingle(iceSound, true);
			frozen = StartCoroutine(Frozen(time));
			StartCoroutine(Freeze(intensity));
		}
	}
	
	IEnumerator Frozen(float time)
	{
		// Clearing frozen after time seconds releases Freeze.
		yield return new WaitForSeconds(time);
		frozen = null;
		SetCameraEffect(CameraEffects.none);
	}

	IEnumerator Freeze(float intensity)
	{
		// Lowers both speed multipliers by intensity and restores them once frozen is cleared,
		// whether by timeout or by StartFreezing or StartBurning stopping it.
		_movementSpeedMult -= intensity;
		_attackSpeedMult -= intensity;
		yield return new WaitUntil (() => frozen == null);
		_movementSpeedMult += intensity;
		_attackSpeedMult += intensity;
	}

	public void StartBurning(float totaldamage, int intensity, float delay)
	{
		// Fire thaws an active freeze without burning. A second burn while one runs only clears
		// the camera tint and leaves the running burn alone. Otherwise a burn starts.
		if (frozen != null)
		{
			SetCameraEffect(CameraEffects.none);
			StopCoroutine(frozen);
			frozen = null;
		}
		else if (burning != null)
		{
			SetCameraEffect(CameraEffects.none);
		}
		else {
			SetCameraEffect(CameraEffects.onFire);
			AudioManager.instance.PlaySingle(fireSound, true);
			// Total damage is split into intensity ticks. For example, 10 damage at intensity 5
			// deals 2 every delay seconds, five times.
			burning = StartCoroutine(Burn(totaldamage/intensity, intensity, delay));
		}
	}

	IEnumerator Burn(float damagepertick, int intensity, float delay)
	{
		for(; intensity>0; --intensity){
			yield return new WaitForSeconds(delay);
			takeDamage(damagepertick);
		}
		burning = null;
		SetCameraEffect(CameraEffects.none);
	}

	public void StartKnockback(Vector2 direction, float speed, float power)
	{
		// A new knockback replaces any knockback still running.
		if (knockback != null)
			StopCoroutine(knockback);
		knockback =	StartCoroutine (Knockback (direction, speed, power));
	}

	IEnumerator Knockback(Vector2 direction, float speed, float power){
		
		CameraController.instance.Shake(.5f);
		Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
		// Pushes once per fixed step for power seconds, so power 0.2 with 0.02 s steps gives about
		// ten pushes. The force scales with mass and drag.
		for (float t = 0; t < power; t += Time.fixedDeltaTime){
			rigidBody.AddForce(direction*speed*rigidBody.mass*rigidBody.drag);
			yield return new WaitForFixedUpdate();
		}
		knockback = null;
	}

	protected virtual IEnumerator FlashInvulnerable()
	{
		invulnerable = true;
		// Swaps in the BlinkMat material for invulnerabilityTime seconds, then puts the previous
		// material back.
		Material old = GetComponent<SpriteRenderer>().material;
		GetComponent<SpriteRenderer>().material = Resources.Load<Material> ("BlinkMat");
		yield return new WaitForSeconds(invulnerabilityTime);		
		invulnerable = false;
		GetComponent<SpriteRenderer>().material = old;
	}

	public virtual void SelfDestroy()
	{
	    Destroy (gameObject);
		
	}

}
