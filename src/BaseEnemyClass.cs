/*
 * Drives one enemy that finds the PlayerCharacter in the scene, waits until the player comes
 * within detection range, then runs toward it along x and deals baseDamage whenever it gets within
 * attack range, followed by a cooldown. Update works as a three-state loop: cooling down after a
 * hit, chasing, or idle and watching the distance. Every frame it also polls the WorldManager for
 * night and switches speeds and the cooldown between their default and tripled values. Health is
 * lowered through the I_Damagable ApplyDamage call, and the object destroys itself at zero or
 * below.
 */
using UnityEngine;

public class BaseEnemyClass : MonoBehaviour, I_Damagable
{
    private bool nightmode = false;
    private float nightmodeModifier = 3.0f;
    private int runDirection = 0;
    private float attackTimer = 0;
    private float attackTime;

    private float currentHealth;

    //Gets Overwritten - Dont Set Here
    private float defaultRunSpeed = 5.0f;
    private float defaultJumpSpeed = 5.0f;
    private float defaultClimbSpeed = 5.0f;
    private float runSpeed = 5.0f;
    private float jumpSpeed = 5.0f;
    private float climbSpeed = 5.0f;

    //How far away the character needs to be to be detected
    private float detectRange = 20;

    //How close the character needs to be to attack
    private float attackRange = 1;

    //How long to wait between attacks
    private float defaultAttackTime = 1.2f;

    private bool attackReady = true;

    private PlayerCharacter targetCharacter;
    private bool characterInRange = false;

    private Rigidbody rb;
    private Animator animator;
    private WorldManager worldManager;

    public float baseDamage = 50;
    public float baseHealth = 30;

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// Overrides must still run this setup, since Update dereferences worldManager,
    /// targetCharacter, rb and animator every frame.
    /// </summary>
    protected virtual void Init()
    {
        worldManager = FindObjectOfType<WorldManager>();
        targetCharacter = FindObjectOfType<PlayerCharacter>();
        rb = GetComponent<Rigidbody>();
        animator = GetComponentInChildren<Animator>();
        currentHealth = baseHealth;
        runSpeed = defaultRunSpeed;
        jumpSpeed = defaultJumpSpeed;
        climbSpeed = defaultClimbSpeed;
        attackTime = defaultAttackTime;
    }

    private void Update()
    {
        // While cooling down, the chase branch is skipped, so velocity is not re-aimed at the
        // player until attackTime has elapsed.
        if(!attackReady)
        {
            attackTimer += Time.deltaTime;
            if(attackTimer >= attackTime)
            {
                attackReady = true;
                attackTimer = 0;
                animator.SetBool("Attacking", false);
            }
        }
        else if (characterInRange)
        {
            float dist;
            //Setting Run Direction
            dist = targetCharacter.transform.position.x - transform.position.x;
            // Only the x offset chooses direction: player at x 3 and enemy at x 5 gives -2, so the
            // enemy runs left at runSpeed; an offset of zero counts as right.
            if (dist >= 0)
                runDirection = 1;
            else
                runDirection = -1;

            //Setting Velocity
            Vector2 enemyVelocity = new Vector2(runDirection * runSpeed, rb.velocity.y);
            rb.velocity = enemyVelocity;

            //Running Trigger
            animator.SetBool("Running", true);

            // Range uses full 3D distance, unlike the x-only direction; each hit arms the
            // cooldown, so damage lands once per attackTime.
            if(Vector3.Distance(gameObject.transform.position, targetCharacter.transform.position) <= attackRange)
            {
                animator.SetBool("Attacking", true);
                targetCharacter.ApplyDamage(baseDamage);
                attackReady = false;
            }
        }
        else
        {
            animator.SetBool("Running", false);

            if (Vector3.Distance(gameObject.transform.position, targetCharacter.transform.position) <= detectRange)
            {              
                // Nothing in this class sets this back to false, so once detected the player is
                // chased at any distance.
                characterInRange = true;
            }
        }

        //NightMode Settings
        if (!nightmode)
        {
            if (worldManager.isNight())
            {
                // Values are recomputed only on a day/night transition: at night runSpeed becomes
                // 5 × 3 = 15 and attackTime 1.2 × 3 = 3.6 seconds between hits.
                nightmode = true;
                runSpeed = defaultRunSpeed * nightmodeModifier;
                jumpSpeed = defaultJumpSpeed * nightmodeModifier;
                climbSpeed = defaultClimbSpeed * nightmodeModifier;
                attackTime = defaultAttackTime * nightmodeModifier;
            }
        }
        else
        {
            if (!worldManager.isNight())
            {
                nightmode = false;
                runSpeed = defaultRunSpeed;
                jumpSpeed = defaultJumpSpeed;
                climbSpeed = defaultClimbSpeed;
                attackTime = defaultAttackTime;
            }
        }
    }

    public void ApplyDamage(float damageValue)
    {
        currentHealth -= damageValue;

        // With baseHealth 30, a single 50-damage hit leaves -20 and destroys the enemy.
        if(currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }
}
