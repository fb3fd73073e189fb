/*
 * Controls the player character. Each frame it first handles jumping and the ground check, then
 * sets horizontal velocity from the on-screen button flags or the Horizontal axis, and feeds
 * Rigidbody2D and Animator parameters. The button methods set flags that persist until `stop`
 * clears them. Trigger contacts record checkpoints or finish the level through ScoreAndHealthCtrl.
 * Enemy contacts apply damage from the enemy's settings and play a GameCtrl death animation once
 * health drops to zero or below. Otherwise a hit starts a one-second window in which collisions
 * between layers 9 and 10 are ignored.
 */
using Assets.Scripts;
using Assets.Scripts.Model;
using System.Collections;
using UnityEngine;

public class PlayerCtrl : MonoBehaviour
{
    public Player player;
    Rigidbody2D myRigidbody;
    Animator myAnimator;
    /// <summary>
    /// Start sets this to true, so `Flip` treats the initial scale as facing right.
    /// </summary>
    bool facingRight;
    public int collisionDelay;
    /// <summary>
    /// Blocks further enemy hits until `TakeDamage` clears it after one second.
    /// </summary>
    bool gotHit;
   

    //new variables for button
    private bool leftPressed;
    /// <summary>
    /// The button flags stay set until `stop` clears them.
    /// </summary>
    private bool rightPressed;
    private bool jumpPressed;
    private bool grounded;
    private float groundCheckRadius = 0.2f;

    /// <summary>
    /// While this is true, `HandleMovement` returns early and the rigidbody keeps its current
    /// horizontal velocity.
    /// </summary>
    private bool isDisableMove; 

    void Start()
    {
        facingRight = true;
        myRigidbody = this.GetComponent<Rigidbody2D>();
        myAnimator = this.GetComponent<Animator>();
        
            // An existing PLAYER state is left as it is, so this object's player is not stored
            // over it.
            if (!StateManagementCtrl.instance.isStateAvailable(StateKey.PLAYER))
            {
                StateManagementCtrl.instance.setState(StateKey.PLAYER, player);
            }
        
    }
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        // For example, an axis value of 0.5 and a movement speed of 4 give a velocity of 2.
        float move = horizontal * player.movementSpeed;
        handleJump();
        // Button flags take priority over the axis, and left wins when both flags are set.
        if (leftPressed)
        {
            Debug.Log("left" + leftPressed);
            HandleMovement(-player.movementSpeed);
        }
        else if (rightPressed)
        {
            Debug.Log("right" + rightPressed);
            HandleMovement(player.movementSpeed);
        }
        else if (!isDisableMove)
        {
            HandleMovement(move);
        }
        else
        {
            Debug.Log("disabled");
        }
    }

    private void EnableMove()
    {
        isDisableMove = false; 
    }

    private void DisableMove()
    {
        isDisableMove = true; 
    }

    private void handleJump()
    {
        if (grounded)
        {
            // Jumping needs `grounded` from the previous frame's check.
            if (Input.GetAxis("Jump") > 0 || jumpPressed)
            {
                myAnimator.SetBool("isPlayerHit", false);
                myAnimator.SetBool("isGrounded", false);
                // Vertical velocity is zeroed before the impulse, so the jump height does not
                // depend on the current vertical speed.
                myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, 0);
                myRigidbody.AddForce(new Vector2(0, player.jumpPower), ForceMode2D.Impulse);
                grounded = false;
                // `jumpPressed` is only cleared by an actual jump or by `stop`. A press made in
                // the air therefore stays set and fires on landing.
                jumpPressed = false;
            }
        }
        // The ground check runs after the jump, so it decides whether jumping is allowed on the
        // next frame.
        grounded = Physics2D.OverlapCircle(player.playerFoot.position, groundCheckRadius, player.groundLayer);
        if (!grounded)
        {
            myAnimator.SetFloat("jumpVelocity", myRigidbody.velocity.y);
        }
        myAnimator.SetBool("isGrounded", grounded);
    }

    private void HandleMovement(float movespeed)
    {
        if (isDisableMove) {
            Debug.Log("moveDisabled");
            return;
        }
        // Any movement clears `isPlayerHit`, ending the hit animation even while the `TakeDamage`
        // timer is still running.
        myAnimator.SetBool("isPlayerHit", false);
        Flip(movespeed);
        myRigidbody.velocity = new Vector2(movespeed, myRigidbody.velocity.y);
        myAnimator.SetFloat("speed", Mathf.Abs(movespeed));
    }
    void Flip(float horizontal)
    {
        // The sprite only flips when the move's sign opposes the current facing. Zero keeps the
        // facing.
        if ((horizontal > 0 && !facingRight) || (horizontal < 0 && facingRight))
        {
            facingRight = !facingRight;
            var localScale = transform.localScale;
            // Negating the x scale mirrors the whole transform, including its children.
            localScale.x *= -1;
            transform.localScale = localScale;
        }
    }

    // buttons actions
    public void moveLeft()
    {
        leftPressed = true;
        // The player moves at once, and the flag keeps the movement going in Update.
        HandleMovement(-player.movementSpeed);
    }

    public void moveRight()
    {
        rightPressed = true;
        HandleMovement(player.movementSpeed);
    }

    public void stop()
    {
        Debug.Log("Calling stop");
        rightPressed = false;
        leftPressed = false;
        jumpPressed = false;
    }
    public void Jump()
    {
        jumpPressed = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("CheckPoint"))
        {
            // `StartCoroutine` runs the coroutine up to its first yield right away, so the
            // checkpoint transform is recorded and saved before the object is destroyed.
            StartCoroutine(checkPoint(collision));
            Destroy(collision.gameObject);
        }
        else if (collision.CompareTag("Finish"))
        {
            ScoreAndHealthCtrl.instance.processLevelCompletion();
        }
    }

    private IEnumerator checkPoint(Collider2D collision)
    {
        ScoreAndHealthCtrl.instance.updatePlayerTransform(collision.transform);
        ScoreAndHealthCtrl.instance.saveState();
        yield return null;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The tag is compared case-insensitively by upper-casing it.
        if (collision.gameObject.tag.ToUpper().Equals("ENEMY") && !gotHit)
        {
            EnemyCtrl enemyScript = collision.gameObject.GetComponent<EnemyCtrl>();
            gotHit = true;
            
            if (enemyScript != null)
            {
                var enemySettings = EnemyFacade.GetSetting(enemyScript.enemyAI);
                // The enemy's health setting is passed as the change to the player's health.
                ScoreAndHealthCtrl.instance.updateDeltaHealth(enemySettings.health);
                if (ScoreAndHealthCtrl.instance.getHealth() <= 0)
                {
                    Debug.Log("Die");
                    // Dying to the LEVEL_CHO_Boss enemy also destroys it and plays the explosion
                    // animation instead of the death animation.
                    if (enemyScript.enemyList == EnemyList.LEVEL_CHO_Boss)
                    {
                        Destroy(collision.gameObject);
                        GameCtrl.instance.PlayerExplodAnimation(myRigidbody.gameObject);
                    }
                    else {                      
                        GameCtrl.instance.PlayerDiedAnimation(myRigidbody.gameObject);
                    }
                    // Returning here skips `TakeDamage`, so `gotHit` stays true and no further
                    // enemy hits register.
                    return;
                }
            }
            StartCoroutine(TakeDamage(collision));
        }
    }

    private IEnumerator TakeDamage(Collision2D collision)
    {
        // Collisions between layers 9 and 10 are ignored for one second and then restored.
        Physics2D.IgnoreLayerCollision(9, 10, true);
        myAnimator.SetBool("isPlayerHit", true);
        yield return new WaitForSeconds(1f);
        gotHit = false;
        myAnimator.SetBool("isPlayerHit", false);
        Physics2D.IgnoreLayerCollision(9, 10, false);
    }
}
