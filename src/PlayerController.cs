/*
 * Drives the player from input. Physics steps push it with a movement force, fire while the mouse
 * button is held and the cooldown has passed, and flip the sprite toward the cursor. Ordinary
 * frames pass item keys to PlayerItemHolder. Shots spawn just ahead of the player, spread by
 * accuracy, and take power and range from PlayerStats.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rigidBody;
    public GameObject projectile;

    /// <summary>
    /// Time.time of the last shot; it starts at 0, so no shot fires in the first 1/attackSpeed
    /// seconds.
    /// </summary>
    protected float lastShoot;
    public bool shooting = false;

    private Animator myAnimator;
    private PlayerStats stats;

    public AudioClip shotSound;
    // Use this for initialization
    void Start ()
    {
        myAnimator = GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody2D>();
        stats = GetComponent<PlayerStats>();

        if (rigidBody == null)
        {
            Debug.Log("Missing rigidBody2D Component!");
        }
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        HandleInput();
        // Called only for its side effect of flipping the sprite toward the cursor; the direction
        // it returns is discarded.
        GetDirection();

    }

    // Key presses are read every frame, as a frame may pass without a physics step; while time is
    // stopped (pause, help, game over) they do nothing.
    void Update () {
        if (Time.timeScale == 0)
            return;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            GetComponent<PlayerItemHolder>().UseItem();

        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            GetComponent<PlayerItemHolder>().SwitchItem();
        }
        if(Input.GetKeyDown(KeyCode.G))
        {
            GetComponent<PlayerItemHolder>().DropPassiveItem();
        }
    }

    private float distanceToSpawn = 0.85f;

    private void HandleInput()
    {
        float xDir = Input.GetAxisRaw("Horizontal");
        float yDir = Input.GetAxisRaw("Vertical");

        // Normalizing keeps diagonal input from moving faster than straight input.
        rigidBody.AddForce(new Vector2(xDir, yDir).normalized * stats.movementSpeed * rigidBody.mass * rigidBody.drag);  // move


        if(xDir != 0 || yDir != 0)
        {
            myAnimator.SetBool("Velocity", true);

        }
        else
        {
            myAnimator.SetBool("Velocity", false);
        }

        // Fires once more than 1/attackSpeed seconds have passed: attackSpeed 2 allows one shot
        // per 0.5 s, while attackSpeed 0 makes the wait infinite.
        if ( (Input.GetMouseButton(0) && (Time.time - lastShoot > (1/stats.attackSpeed)))  )                     // shoot
        {

            this.lastShoot = Time.time;

            Shoot();


        }
    }

    private Vector2 GetDirection()
    {
        Vector3 mousePos = Input.mousePosition;
        // Using the camera-to-player depth as z makes ScreenToWorldPoint return a point on the
        // player's plane.
        mousePos.z = transform.position.z - Camera.main.transform.position.z;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
        
        Vector2 dir = new Vector2(worldPos.x - transform.position.x, worldPos.y - transform.position.y);
        
        dir.Normalize();

        if (myAnimator != null)                                                                                     
        {
            if (dir.x < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
                transform.localScale = new Vector3(1, 1, 1);

        }

        return dir;
    }

    private void Shoot()
    {
        GameObject go = CreateProjectile(projectile);
        go.GetComponent<Projectile>().power = stats.power;
        go.GetComponent<Projectile>().range = stats.range;

        AudioManager.instance.PlaySingle(shotSound, true);
    }

    public GameObject CreateProjectile(GameObject projectileprefab)
    {
        if (projectileprefab == null)
            return null;

        Vector2 direction1 = GetDirection();
        // Rotates the aim by a random angle within plus or minus accuracy degrees, so accuracy 10
        // gives up to 10 degrees either way; the spawn point uses the unrotated aim.
        Vector2 direction = (Quaternion.Euler(0, 0, Random.Range(-stats.accuracy, stats.accuracy)) * direction1);

        Vector3 pos = new Vector3(direction1.x, direction1.y, 0);

        GameObject go = Instantiate(projectileprefab, gameObject.transform.position + distanceToSpawn * pos, Quaternion.identity);
        
        go.AddComponent<PlayerProjectile>();

        go.GetComponent<Projectile>().direction = direction;

        return go;
    }
}
