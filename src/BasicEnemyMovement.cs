/*
 * Moves an enemy in random bursts. A coroutine alternates a move phase with a random direction and
 * speed and a pause phase at zero speed, while FixedUpdate turns the current direction and speed
 * into a force every physics step. Collisions re-aim the enemy between those phases. Subclasses
 * change the direction and speed choices through the virtual hooks and call DoInicialization and
 * StartMovement from their own Start.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(EnemyStats))]
[RequireComponent(typeof(Rigidbody2D))]
public class BasicEnemyMovement : MonoBehaviour {
    public float speedDev = 0.3f;
    public float movementDuration = 4f;
    public float pauseDuration = 2f;
    protected Vector2 direction;
    protected float speed;
    protected EnemyStats stats;
    protected Rigidbody2D rigidBody;
    private Coroutine movement;

    void Start() {
        DoInicialization();
        StartMovement();
    }

    protected void DoInicialization() {
        stats = GetComponent<EnemyStats>();
        rigidBody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate() {
        // Scaling by mass and drag gives roughly the force that holds a velocity of speed against
        // linear drag, so speed acts like a target velocity.
        rigidBody.AddForce(direction * speed * rigidBody.mass * rigidBody.drag);
    }

    public virtual void OnCollisionEnter2D(Collision2D coll) {

        if (coll.gameObject.tag == "Obstacle") {
            // Pushes away from the obstacle's centre.
            direction = ((Vector2)(transform.position - coll.gameObject.transform.position)).normalized;
            GetNewSpeed();
        }
        // Hitting another enemy draws a new random direction and speed.
        if (coll.gameObject.tag == "Enemy") {
            GetNewDirection();
            GetNewSpeed();
        }
    }

    public void StartMovement() {
        movement = StartCoroutine(Movement());
    }

    public void StopMovement() {
        // Stops only the coroutine last started by StartMovement.
        StopCoroutine(movement);
    }

    protected virtual IEnumerator Movement() {
        // A random initial delay staggers enemies that spawn together.
        yield return new WaitForSeconds(Random.Range(0f, movementDuration));
        while (true) {
            GetNewSpeed();
            GetNewDirection();

            // The leg length scales inversely with the drawn speed, so each leg covers about
            // movementDuration * movementSpeed: with 4, 2 and a speed of 1.6, the leg lasts 5 s.
            yield return new WaitForSeconds((movementDuration * stats.movementSpeed) / speed);

            speed = 0f;
            // With speedDev 0.3 the pause runs from 70% to 130% of pauseDuration.
            yield return new WaitForSeconds(pauseDuration * Random.Range(1.0f - speedDev, 1.0f + speedDev));
        }

    }

    protected virtual void GetNewDirection() {
        // A unit vector at a uniformly random angle.
        float angle = Random.Range(0.0f, Mathf.PI * 2.0f);
        direction = new Vector2(1.0f * Mathf.Cos(angle), 1.0f * Mathf.Sin(angle));
    }

    protected virtual void GetNewSpeed() {
        // The speed is at most movementSpeed and at least (1 - speedDev) of it.
        speed = stats.movementSpeed * Random.Range(1.0f - speedDev, 1.0f);
    }
}
