/*
 * Runs an enemy each frame, but only while its activation mode allows it. A spawner object creates
 * configured enemy copies on a timer and never moves itself. Any other object moves its own
 * Rigidbody2D sideways: it either patrols back and forth between bounds fixed at Start, or keeps a
 * constant velocity in `direction`. Copies get `EnemyCtrl` and `DestroyWithPosition` components
 * whose settings come from the `EnemyCtrl` on this same object. Collisions can reverse the
 * direction.
 */
using Assets.Scripts;
using Assets.Scripts.Common.Constant;
using Assets.Scripts.Model;
using UnityEngine;

public class PatrolCtrl : MonoBehaviour
{
    public EnemyPatrolSettings patrolSettings;
    public EnemySpawnSettings spawnSettings;
    public EnemyActivationMode activationMode;
    public float activeZoneRadius;
    public LayerMask activeZoneLayer;
    /// <summary>
    /// Countdown in seconds to the next spawn. Start replaces the 2.0 with `frequency_In_Seconds`,
    /// so the first copy appears one full period after the enemy becomes active.
    /// </summary>
    float InstantiationTimer = 2.0f;


    /// <summary>
    /// Patrol and collisions flip the sign of this value, so it is expected to be 1 or -1. A zero
    /// direction gives zero horizontal velocity.
    /// </summary>
    public int direction;
    public float speed;
    public bool onCollideDiversion;

    Rigidbody2D rb;
    SpriteRenderer spriteRenderer;

    private EnemyCtrl originalEnemyScript; 
    /// <summary>
    /// The patrol bounds are fixed once in Start around the starting x, so they do not follow the
    /// enemy. For example, start x 5 and radius 3 give 2 to 8.
    /// </summary>
    float lowerX;
    float higherX;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalEnemyScript = GetComponent<EnemyCtrl>(); 
        lowerX = gameObject.transform.position.x - patrolSettings.patrolRadius;
        higherX = gameObject.transform.position.x + patrolSettings.patrolRadius;
        InstantiationTimer = spawnSettings.frequency_In_Seconds;  
        startingDirection(); 
    }

    // Update is called once per frame
    void Update()
    {
       
        // A spawner never calls `move`, so it stays where it is.
        if (isEnemyActive())
        {
            if (spawnSettings.isSpawn) spawn();
            else
                move();
        }
    }

    private bool isEnemyActive()
    {
        if (activationMode == EnemyActivationMode.ALWAYS)
        {
            return true;
        }
        if (activationMode == EnemyActivationMode.WITHIN_RANGE)
        {
            // The Collider2D result converts to true when any collider on `activeZoneLayer` lies
            // within the radius of `spawnPosition`. This check uses `spawnPosition` even for
            // enemies that do not spawn.
            return Physics2D.OverlapCircle(spawnSettings.spawnPosition.position, activeZoneRadius, activeZoneLayer);
        }
        // Any other activation mode keeps the enemy idle.
        return false;
    }

    private void spawn()
    {
        // The timer only counts down on active frames, so time spent out of range does not count
        // toward the next spawn.
        InstantiationTimer -= Time.deltaTime;
        if (InstantiationTimer <= 0)
        {             
            GameObject instance = Instantiate(spawnSettings.enemyInstance, spawnSettings.spawnPosition.position, Quaternion.identity);
            // The copy stays inactive while its components are added and filled in, so they only
            // wake up once it is reactivated below.
            instance.SetActive(false);
            instance.AddComponent<EnemyCtrl>();
            instance.AddComponent<DestroyWithPosition>();
            var instanceScript = instance.GetComponent<EnemyCtrl>();
            var destroyWithPosScript = instance.GetComponent<DestroyWithPosition>();
            // The copy gets its own spawn settings with `isSpawn` false, instead of sharing this
            // spawner's settings.
            instanceScript.spawnSettings = new EnemySpawnSettings();
            instanceScript.spawnSettings.isSpawn = false;
            instanceScript.speed= originalEnemyScript.speed;
            instanceScript.patrolSettings = originalEnemyScript.patrolSettings;
            instanceScript.direction = originalEnemyScript.direction;
            instanceScript.onCollideDiversion = originalEnemyScript.onCollideDiversion; 
            instanceScript.enemyAI = originalEnemyScript.enemyAI;
            // The copy's `DestroyWithPosition` gets the same layer and radius that decide this
            // spawner's activation.
            destroyWithPosScript.layer = activeZoneLayer;
            destroyWithPosScript.zoneRadius = activeZoneRadius; 
            instance.SetActive(true); 
            // The timer restarts after each spawn. With a frequency of 3, one copy appears about
            // every 3 active seconds.
            InstantiationTimer = spawnSettings.frequency_In_Seconds;
        }
    }

    private void move()
    {
        Vector3 pos = gameObject.transform.position;
        // The current velocity is read first so that its vertical component is kept.
        Vector3 vel = rb.velocity;
        if (patrolSettings.isPatrol)
        {
            // `speed` is passed as the patrol delta, so it sets both the speed and the look-ahead
            // distance.
            patrol(speed, pos.x, rb);
        }
        else
        {
            vel.x = direction * speed;
            rb.velocity = vel;
        }
    }

    private void startingDirection()
    {
        // A zero direction leaves `flipX` unchanged.
        if (direction > 0)
        {
            spriteRenderer.flipX = true;
        }
        else if (direction < 0)
        {
            spriteRenderer.flipX = false;
        }
    }

    private void patrol(float delta, float current, Rigidbody2D rb)
    {
        Vector2 vel = rb.velocity;
        // Speed stands in for the look-ahead distance in the walking direction, e.g. speed 2 with
        // higherX 8 turns the enemy once x reaches 6.
        float lookAheadPosition = current + direction * delta;

        // Both turning branches receive the direction before it is reversed, then set the velocity
        // toward the new direction in the same frame.
        if (lookAheadPosition >= higherX)
        {
            Flip(direction);
            direction = direction * -1;
            vel.x = direction * delta;
        }
        else if (lookAheadPosition <= lowerX)
        {
            Flip(direction);
            direction = direction * -1;
            vel.x = direction * delta;
        }
        else
        {
            vel.x = direction * delta;
        }
        rb.velocity = vel;
    }

    /// <summary>
    /// Sets the facing for the direction being left. Leaving +1 (now moving left) unflips the
    /// sprite, which matches `startingDirection` for negative directions.
    /// </summary>
    private void Flip(int direction)
    {
        if (direction == 1)
        {
            spriteRenderer.flipX = false;
        }
        else
        {
            spriteRenderer.flipX = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the direction is reversed here. The velocity follows on the next `move`.
        if (onCollideDiversion && !collision.gameObject.CompareTag("Player") && !collision.gameObject.CompareTag("Ground"))
        {
            Flip(direction);
            direction = direction * -1; 
        }
    }
}
