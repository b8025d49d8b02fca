/*
 * Each frame turns the object toward the mouse in world space, mirroring it horizontally when the
 * mouse is to its left.
 */
using UnityEngine;

public class WeaponRotate : MonoBehaviour {
	public Vector3 gunPos;
	public float angle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float coef = 0f;
		if (mousePos.x < transform.position.x)
		{
			coef = 180.000f;
			transform.localScale = new Vector3(-1,1,1);
		}
		else 
		{
			coef = 0.000f;
			transform.localScale = new Vector3(1,1,1);
		}

		// Only x and y are used, so the z of the converted mouse point has no effect.
		angle = Mathf.Atan2(mousePos.y - transform.position.y, mousePos.x - transform.position.x);
		float angDegr = Mathf.Rad2Deg * angle;
		// When mirrored, 180° is subtracted so the flipped sprite still faces the cursor. A mouse
		// straight to the left gives 180°, which becomes rotation 0 with x scale -1.
		transform.rotation = Quaternion.Euler(0,0,angDegr - coef);
	}
}
