/*
 * Enemy stats that scale with a difficulty value in Start and place the enemy under the Enemies
 * object. On death they lower the shared enemy count and award score.
 */
using UnityEngine;

public class EnemyStats : Stats {
    /// <summary>
    /// Shared by all enemies; GameManager treats a value of 0 or less as the room being cleared.
    /// </summary>
    public static int enemyCount = 0;
    public ElementalTypes.elements element;
    public float difficulty = 1.0f;

    /// <summary>
    /// RuneSpawn sets difficulty right after Instantiate, before this runs. With difficulty 4: hp
    /// times 1.2, the power and attack speed multipliers +0.4, movement +0.2, and score times 2
    /// through integer division (4 / 4 = 1, plus 1).
    /// </summary>
    void Start() {
        //scale stats with level diff
        hp *= 1.0f + difficulty / 20f;
        _powerMult += difficulty / 10f;
        _attackSpeedMult += difficulty / 10f;
        _movementSpeedMult += difficulty / 20f;
        scoreValue *= 1 + (int)difficulty / 4;
        transform.SetParent(GameObject.Find("Enemies").transform);
    }

    public override void SelfDestroy() {
        enemyCount--;
        GameManager.instance.addScore(scoreValue);
        Destroy(gameObject);
    }
}
