/*
 * A projectile that freezes instead of damaging. It tints itself cyan before DoInicialization, so
 * the particles copy that colour, and converts power into a freeze intensity.
 */
using UnityEngine;

public class WaterProjectile : Projectile {
	private float freezeIntensity;
	public float freezeTime = 3f;

	void Start()
	{
		GetComponent<SpriteRenderer>().color = Color.cyan;
		DoInicialization();
		// For positive power, atan(power/3)*2/π gives a value between 0 and 1. Power 3 gives
		// atan(1) = π/4, so the intensity is 0.5.
		freezeIntensity = Mathf.Atan(power/3)*2/Mathf.PI;
	}

	public override void ApplyEffect(GameObject obj)
	{
		obj.GetComponent<Stats>().StartFreezing(freezeIntensity, freezeTime);
		SelfDestroy ();
	}
}
