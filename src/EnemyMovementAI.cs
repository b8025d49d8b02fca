/*
 * Enemy movement that chooses again each cycle between chasing the player, wandering and standing
 * still. A coroutine picks the behaviour from a pause roll and the distance to the object named
 * Player, then sets the direction and speed for that phase. FixedUpdate applies them as a force
 * each physics step, and collisions can override the direction mid-phase. The public behaviour
 * field is overwritten at the start of every cycle.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovementAI : MonoBehaviour {

    public enum Behaviour {
        aggressive,
        assertive,
        passive
    };

    public Behaviour behaviour;

    public float speedDev = 0.3f;
    public float movementDuration = 4f;
    public float pauseDuration = 2f;
    /// <summary>
    /// Interval between re-aims while chasing; the chase timer also advances by this step.
    /// </summary>
    public float homeInRefreshTime = 0.8f;

    protected Vector2 direction;
    protected float speed;
    protected float pauseChance;
    protected float rangeThreshold;
    protected EnemyStats stats;
    protected Rigidbody2D rigidBody;
    protected GameObject target;
    private Coroutine movement;

    void Start() {
        // 30% of cycles are pauses, and chasing stops once the player is within 70% of the enemy's
        // range.
        pauseChance = 0.3f;
        rangeThreshold = 0.7f;
        stats = GetComponent<EnemyStats>();
        rigidBody = GetComponent<Rigidbody2D>();
        target = GameObject.Find("Player");
        StartMovement();
    }

    void FixedUpdate() {
        // The same force scaling as BasicEnemyMovement, so speed acts roughly as a target
        // velocity.
        rigidBody.AddForce(direction * speed * rigidBody.mass * rigidBody.drag);
    }

    public void OnCollisionEnter2D(Collision2D coll) {

        if (coll.gameObject.tag == "Obstacle") {
            // Pushes away from the obstacle's centre; speed is kept.
            direction = ((Vector2)(transform.position - coll.gameObject.transform.position)).normalized;
        }
        if (coll.gameObject.tag == "Enemy") {
            direction = GetRandomDirection();
        }
    }

    public void StartMovement() {
        movement = StartCoroutine(Movement());
    }

    public void StopMovement() {
        StopCoroutine(movement);
    }

    protected IEnumerator Movement() {

        // A random initial delay staggers enemies that spawn together.
        yield return new WaitForSeconds(Random.Range(0f, movementDuration));
        while(true) {
            behaviour = CalculateBehaviour();
            switch (behaviour) {
                case Behaviour.aggressive:
                    speed = GetRandomSpeed();
                    float t = 0f;
                    // The chase ends on whichever comes first, the leg time or coming within range
                    // * rangeThreshold. With movementDuration 4, movementSpeed 2 and speed 1.6 the
                    // cap is 5 s, checked after each 0.8 s step, which gives 7 re-aims.
                    while (t < (movementDuration * stats.movementSpeed) / speed && (target.transform.position - gameObject.transform.position).magnitude > stats.range * rangeThreshold) {
                        direction = GetDirection(gameObject, target);
                        yield return new WaitForSeconds(homeInRefreshTime);
                        t += homeInRefreshTime;
                    }
                    break;
                case Behaviour.assertive:
                    speed = GetRandomSpeed();
                    direction = GetRandomDirection();
                    // Wanders one leg in a random direction, timed so it covers about
                    // movementDuration * movementSpeed.
                    yield return new WaitForSeconds((movementDuration * stats.movementSpeed) / speed);
                    break;

                case Behaviour.passive:
                    // Stands still for 70% to 130% of pauseDuration.
                    speed = 0f;
                    yield return new WaitForSeconds(pauseDuration * Random.Range(1.0f - speedDev, 1.0f + speedDev));
                    break;
            }
            // Each cycle spans at least one physics step before the next behaviour roll.
            yield return new WaitForFixedUpdate();
        }
    }

    protected Behaviour CalculateBehaviour() {
        // The pause roll comes first, so it wins at any distance; otherwise a far player means
        // chase and a near one means wander.
        if (Random.value < pauseChance)
            return Behaviour.passive;
        else if ((target.transform.position - gameObject.transform.position).magnitude > stats.range * rangeThreshold)
            return Behaviour.aggressive;
        else
            return Behaviour.assertive;
    }

    protected Vector2 GetRandomDirection() {
        float angle = Random.Range(0.0f, Mathf.PI * 2.0f);
        return new Vector2(1.0f * Mathf.Cos(angle), 1.0f * Mathf.Sin(angle));
    }

    /// <summary>
    /// A unit vector from obj1 toward obj2; Vector2.normalized gives zero when the two positions
    /// coincide.
    /// </summary>
    protected Vector2 GetDirection(GameObject obj1, GameObject obj2) {
        float x = obj2.transform.position.x - obj1.transform.position.x;
        float y = obj2.transform.position.y - obj1.transform.position.y;
        return new Vector2(x, y).normalized;
    }

    protected float GetRandomSpeed() {
        return stats.movementSpeed * Random.Range(1.0f - speedDev, 1.0f);
    }
}
