/*
 * Enemy movement that keeps steering toward the object named Player. It reuses the base coroutine
 * cycle but with 0.8 s legs, no pause, and one speed chosen in Start and used for every leg.
 */
using UnityEngine;

public class AggressiveEnemyMovement : BasicEnemyMovement {

    private float speedconst;
    private GameObject target;

    void Start() {
        DoInicialization();
        movementDuration = 0.8f;
        pauseDuration = 0;
        target = GameObject.Find("Player");
        // With movementSpeed 2 and speedDev 0.3 this fixes a speed between 1.4 and 2 for this
        // enemy's life.
        speedconst = stats.movementSpeed * Random.Range(1.0f - speedDev, 1.0f);
        StartMovement();
    }

    public override void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "Obstacle") {
            // Points from the obstacle toward this enemy, pushing it away; speed is left
            // unchanged.
            GetDirection(coll.gameObject, gameObject);
        }
    }

    protected override void GetNewDirection() {
        GetDirection(gameObject, target);
    }

    protected override void GetNewSpeed() {
        speed = speedconst;
    }

    private void GetDirection(GameObject obj1, GameObject obj2) {
        direction.x = obj2.transform.position.x - obj1.transform.position.x;
        direction.y = obj2.transform.position.y - obj1.transform.position.y;
        direction.Normalize();
    }
}
