/*
 * White projectile that homes on the object named Player, turning its heading a little toward it
 * every physics step, more sharply with more power.
 */
using UnityEngine;

public class LightningProjectile : Projectile
{
    private GameObject target;

    private float tracking = 0.01f;
    public LightningProjectile()
    {
    }

    void Start()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        DoInicialization();

        target = GameObject.Find("Player");

        // Power 4 gives 0.01 + 0.02 = 0.03, so each step closes 3% of the gap between heading and
        // target line.
        tracking+= power/200;
    }

    private Vector2 GetDirection(GameObject obj1, GameObject obj2)
    {
        Vector2 dir = new Vector2(obj2.transform.position.x - obj1.transform.position.x, obj2.transform.position.y - obj1.transform.position.y);
        dir.Normalize();
        return dir;
    }
    void FixedUpdate()
    {
        direction = Vector2.Lerp(direction, GetDirection(gameObject, target), tracking);
        // Blending two unit vectors shortens the result, so renormalizing keeps the speed
        // constant.
        direction.Normalize();
        GetComponent<Rigidbody2D>().velocity = speed * direction;
    }


}
