/*
 * Spawn marker for one enemy. It shows the rune animation for the enemy prefab's element, waits
 * delay seconds, creates the enemy under the Room object with this marker's difficulty, and then
 * removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RuneSpawn : MonoBehaviour {

    public GameObject enemy;
    private Animator myAnimator;

    public float delay = 3f;
    public float difficulty = 0;

    // Use this for initialization
    void Start() {
        myAnimator = GetComponent<Animator>();
        // Reads the element from the prefab's EnemyStats, so the rune matches the enemy it will
        // create.
        myAnimator.SetInteger("elementalType", ElementalTypes.GetRuneType(enemy.GetComponent<EnemyStats>().element));

        //pockat chvili a spawnne enemyho
        StartCoroutine(SpawnAfter());
    }

    // Update is called once per frame
    void Update() {

    }

    IEnumerator SpawnAfter() {
        yield return new WaitForSeconds(delay);
        GameObject newEnemy = Instantiate(enemy, transform.position, Quaternion.identity);
        newEnemy.transform.SetParent(GameObject.Find("Room").transform);
        // Set right after Instantiate and before the new enemy's Start runs, so EnemyStats scales
        // with this value.
        newEnemy.GetComponent<EnemyStats>().difficulty = this.difficulty;
        // Waits one physics step before removing the marker.
        yield return new WaitForFixedUpdate();
        SelfDestroy();
    }

    void SelfDestroy() {
        Destroy(gameObject);
    }


}
