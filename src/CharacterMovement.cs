/*
 * Moves the player body from the cross-platform input axes: horizontal running, a jump while
 * grounded, and vertical climbing with gravity off while inside a ladder trigger. MovementChecks
 * is the per-frame entry point, run from PlayerCharacter's Update, and its order matters: Run
 * keeps the vertical velocity, Jump adds to it, and ClimbLadder runs last so it can override it.
 * Grounding is refreshed only when a collision starts.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;



public class CharacterMovement : MonoBehaviour
{

    //Declarations
    private Rigidbody myRigidbody;
    private CapsuleCollider bodyCollider;
    private BoxCollider feetCollider;
    private Animator animator;
    private GameObject characterMesh;

    //States
    private bool isGrounded;
    private bool canClimb;

    //Parameters
    [SerializeField]
    private float runSpeed = 5.0f;
    [SerializeField]
    private float jumpSpeed = 5.0f;
    [SerializeField]
    private float climbSpeed = 5.0f;



    void Start()
    {
        isGrounded = true;
        canClimb = false;

        myRigidbody = GetComponent<Rigidbody>();
        animator = GetComponentInChildren<Animator>();

        bodyCollider = GetComponent<CapsuleCollider>();

        characterMesh = GetComponentInChildren<Animator>().gameObject;
    }

    public void MovementChecks()
    {
        Run();
        Jump();
        ClimbLadder();

    }

    //Walk
    private void Run()
    {
        float movement = CrossPlatformInputManager.GetAxis("Horizontal");
        Vector2 playerVelocity = new Vector2(movement * runSpeed, myRigidbody.velocity.y);
        myRigidbody.velocity = playerVelocity;

        //Running Trigger
        if (movement > 0 || movement < 0)
            animator.SetBool("Running", true);
        else
            animator.SetBool("Running", false);
    }

    //Jump
    private void Jump()
    {
        if (!CrossPlatformInputManager.GetButtonDown("Jump")) return;

        if (isGrounded)
        {

            Vector3 jumprVelocity = new Vector3(0.0f, jumpSpeed, 0f);
            // Adds to the current vertical velocity rather than replacing it; isGrounded stays
            // false until a later collision's ray check sets it again.
            myRigidbody.velocity += jumprVelocity;
            isGrounded = false;

        }
    }

    //Graound Checker
    private void OnCollisionEnter(Collision collision)
    {
        GroundCheck();
    }
    private void GroundCheck()
    {
        RaycastHit hit;
        float distance = 2f;
        Vector3 direction = new Vector3(0, -1);

        // Any collider within 2 units directly below the body's origin counts as ground.
        if (Physics.Raycast(transform.position, direction, out hit, distance))
            isGrounded = true;
        else
            isGrounded = false;
    }

    //Ladder Climb
    private void OnTriggerEnter(Collider other)
    {
        // Objects on layer 10 switch climbing on when entered and off when left.
        if (other.gameObject.layer == 10)
            canClimb = true;
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 10)
            canClimb = false;
    }
    private void ClimbLadder()
    {
        if (canClimb == false)
        {
            myRigidbody.useGravity = true;
            return;
        }

        float movement = CrossPlatformInputManager.GetAxis("Vertical");
        // Keeps horizontal speed and sets vertical speed from input: axis 0.5 with climbSpeed 5
        // gives 2.5 upward, and no input holds the player still because gravity is off.
        Vector2 climbVelocity = new Vector2(myRigidbody.velocity.x, movement * climbSpeed);
        myRigidbody.velocity = climbVelocity;

        myRigidbody.useGravity = false;
    }

}
