/*
 * Fires bursts of projectiles from an enemy at the object named Player. A coroutine fires
 * shotsInSequence shots spaced by baseShootTime and then waits reloadTime, with both times divided
 * by attackSpeed. FixedUpdate keeps aiming between shots, so the animator facing stays current.
 * Each shot either fails, becoming a FailedProjectile that drains the enemy's mana, or carries the
 * component for the enemy's element, and it takes range and power from EnemyStats.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(EnemyStats))]
public class EnemyShootAi : MonoBehaviour {

    private GameObject target;
    public GameObject projectile;

    public float baseShootTime = 1f;
    public float reloadTime = 4f;
    public int shotsInSequence = 4;
    /// <summary>
    /// Chance that a shot fails; it is set to 0 for good once mana runs out.
    /// </summary>
    public float failChance = 0.1f;

    /// <summary>
    /// The last roll made by CalculateFail.
    /// </summary>
    protected float random;
    protected Vector2 direction;
    /// <summary>
    /// The distance from the enemy's centre, along the aim, at which projectiles spawn.
    /// </summary>
    protected float distanceToSpawn;

    private Animator myAnimator;

    protected EnemyStats stats;
    private Coroutine shooting;


    void Start() {
        myAnimator = GetComponent<Animator>();
        random = 0f;
        distanceToSpawn = 1f;
        target = GameObject.Find("Player");
        stats = GetComponent<EnemyStats>();
        StartShooting();
    }

    void FixedUpdate() {
        TakeAim();
    }


    private void StartShooting() {
        shooting = StartCoroutine(Shooting());
    }

    private void StopShooting() {
        StopCoroutine(shooting);
    }

    private IEnumerator Shooting() {
        // With reloadTime 4 and attackSpeed 2, the first burst starts 0 to 2 s after spawn.
        yield return new WaitForSeconds(Random.Range(0, reloadTime / stats.attackSpeed));
        while (true) {
            int i = shotsInSequence;
            while (i > 0) {
                if (myAnimator != null) {
                    myAnimator.SetTrigger("Attack");
                }
                Shoot();
                // With baseShootTime 1 and attackSpeed 2, shots come 0.5 s apart; a burst of 4 is
                // followed by a 2 s reload.
                yield return new WaitForSeconds(baseShootTime / stats.attackSpeed);

                i--;
            }
            yield return new WaitForSeconds(reloadTime / stats.attackSpeed);
        }
    }


    private void GetDirection(GameObject obj1, GameObject obj2) {
        direction.x = obj2.transform.position.x - obj1.transform.position.x;
        direction.y = obj2.transform.position.y - obj1.transform.position.y;
        direction.Normalize();

        if (myAnimator != null) {
            // When the target is to the right, sets isRight and flips the sprite with a negative x
            // scale; otherwise it resets both.
            if (obj2.transform.position.x > obj1.transform.position.x) {
                myAnimator.SetBool("isRight", true);
                gameObject.transform.localScale = new Vector3(-1, 1, 1);
            } else {
                myAnimator.SetBool("isRight", false);
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }


        }
    }

    public virtual void Shoot() {
        TakeAim();
        CreateProjectile();
    }


    protected GameObject CreateProjectile() {
        GameObject aux = Instantiate(projectile, gameObject.transform.position + distanceToSpawn * (new Vector3(direction.x, direction.y, 0)), Quaternion.identity);
        AddTypeToProjectile(aux);
        aux.layer = 9; // set to Enemy projectile layer
        // Direction, range and power are copied from this enemy when it fires.
        aux.GetComponent<Projectile>().SetDirection(direction);
        aux.GetComponent<Projectile>().range = stats.range;
        aux.GetComponent<Projectile>().power = stats.power;
        return aux;
    }

    protected void AddTypeToProjectile(GameObject projectile) {
        if (CalculateFail()) {
            projectile.AddComponent(typeof(FailedProjectile));
            // The mana cost is drawn between FailedProjectile's min and max, taken from the enemy
            // and stored on the projectile.
            float mana = Random.Range(FailedProjectile.minMana, FailedProjectile.maxMana);
            stats.mp -= mana;
            projectile.GetComponent<FailedProjectile>().mana = mana;
        } else {
            projectile.AddComponent(ElementalTypes.GetProjectileType(stats.element));
        }
    }

    protected bool CalculateFail() {
        // Once mp reaches 0 or less, failChance is zeroed on this component and stays zero even if
        // mp rises again, so every later shot succeeds.
        if (stats.mp <= 0) failChance = 0;
        random = Random.Range(0f, 1f);
        return random < failChance;
    }

    protected virtual void TakeAim() {
        GetDirection(gameObject, target);
        // Rotates the aim by a random angle within ±accuracy degrees, so a higher accuracy value
        // gives a wider spread.
        direction = Quaternion.Euler(0, 0, Random.Range(-stats.accuracy, stats.accuracy)) * direction;
    }
}
