/*
 * Uses the base movement unchanged: legs in random directions at random speeds with pauses,
 * started from this class's own Start.
 */
using UnityEngine;

public class RandomEnemyMovement : BasicEnemyMovement {

    void Start() {
        DoInicialization();
        StartMovement();
    }
}
