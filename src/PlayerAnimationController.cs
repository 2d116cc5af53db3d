using UnityEngine;
using Galrazo.EventSystem;
using Galrazo.Physics;

/// <summary>
/// Moves the player relative to the camera on a curved surface, using custom gravity and legacy
/// Animation states.
/// </summary>
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
public class PlayerAnimationController : MonoBehaviour
{
    public bool inputEnabled = true;					 // whether player responds to user input
    public float animSpeed = 1.5f;				// a public setting for overall animator animation speed
    public float lookSmoother = 3.0f;			// a smoothing setting for camera motion
    public bool useCurves = true;				// a setting for teaching purposes to show use of curves
    public float useCurvesHeight = 0.5f; 		// effect height of curves on grounded prop

    public float forwardSpeed = 7.0f;			// default forward speed
    public float backwardSpeed = 2.0f;			// default backward speed
    public float rotateSpeed = 2.0f;			// default turn speed
    public float jumpPower = 3.0f;				// default jump power
    
    private CapsuleCollider col;				// attach a the capsule collider of the character
    private Rigidbody rb;
    
    private Vector3 velocity = new Vector3();
    private Vector3 direction = new Vector3();                  // direction that the character is facing

    private float orgColHight;					// store original collider values
    private Vector3 orgVectColCenter;				//

    private Galrazo.Physics.GravityBody body;

    // animation states
    private static string idleState = "idle";                   // animation states must match those names
    private static string runState = "run";                     //
    private static string jumpState = "jump";                   //
    private static string sitState = "sitting";
    
    private Animation anim;					// a reference to the animation component
    private string currentBaseState;

    private GameObject cameraObject; //reference to the game world cmera

    private Vector3 moveDirection = new Vector3();
    private bool jumpStarted = false;
    private bool jumpPressed = false;
    private Vector3 jumpVelocity = new Vector3();

    private AudioSource audioSource;
    private float jumpTimer;

    void Start()
    {
        // initialising reference variables
        anim = GetComponent<Animation>();
        body = GetComponent<GravityBody>();
        col = GetComponent<CapsuleCollider>();
        rb = GetComponent<Rigidbody>();
        cameraObject = GameManager.Instance.ObjectManager.Get("Camera");
        
        // store values
        orgColHight = col.height;
        orgVectColCenter = col.center;
        //This is false because we want to do all custom aggravity handling
        rb.useGravity = false;

        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // A button is down for one frame, and a frame may run no physics step or several, so the
    // press is kept here for the next step; none is kept while time is stopped.
    void Update()
    {
        if (Time.timeScale > 0 && (Input.GetButtonDown("Jump") || XboxCtrlrInput.XCI.GetButtonDown(XboxCtrlrInput.XboxButton.RightStick)))
        {
            jumpPressed = true;
        }
    }

    // This integrates player directional input, movement speed, and direciton in the environment
    // to determine the player direciton and speed.
    void FixedUpdate()
    {
        // used for keyboard input and decision making
        float h = 0f;
        float v = 0f;

        if (inputEnabled)
        {
            // player control
            h = Input.GetAxis("Horizontal") + XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickX);
            v = Input.GetAxis("Vertical") + XboxCtrlrInput.XCI.GetAxis(XboxCtrlrInput.XboxAxis.LeftStickY);
        }

        // Camera axes are flattened onto the player's local ground plane, so movement follows the
        // view on any part of the planet.
        Vector3 forward = Vector3.ProjectOnPlane(cameraObject.transform.forward, transform.up);
        Vector3 right = Vector3.ProjectOnPlane(cameraObject.transform.right, transform.up);
        forward.Normalize();
        right.Normalize();

        moveDirection = h * right + v * forward;
        // Normalising gives a full-speed diagonal the same speed as a straight move; with no input
        // the velocity is zero.
        velocity = moveDirection.normalized * forwardSpeed;

        //Make our avatar face the direction we are moving

        transform.LookAt(transform.position + velocity, transform.up);

        // On the ground the position is moved directly, while in the air the movement goes through
        // the physics body so the jump arc is kept.
        if (currentBaseState != jumpState)
        {
            transform.localPosition += velocity * Time.fixedDeltaTime;
        }
        else
        {
            rigidbody.AddForce(velocity * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }

        //Animation control_______________________________________________________________
        if (moveDirection.sqrMagnitude > 0)
        {
            if (currentBaseState != jumpState)
            {
                animation[runState].speed = animSpeed;
                anim.CrossFade(runState);
                currentBaseState = runState;

                if (audioSource != null)
                {
                    if (!audioSource.isPlaying)
                    {
                        audioSource.Play();
                    }
                }
            }
        }
        else
        {
            if (audioSource != null)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Pause();
                }
            }
            // Idle is not forced during a jump or while sitting, so those animations are not cut
            // off.
            if (currentBaseState != jumpState && currentBaseState != sitState)
            {
                anim.CrossFade(idleState);
                currentBaseState = idleState;
            }
        }
        
        if (inputEnabled)
        {
            if (jumpPressed)
            {
                if (currentBaseState != jumpState)
                {
                    rb.AddForce(this.gameObject.transform.up * jumpPower, ForceMode.Impulse);
                    // This adds the horizontal velocity at jump time as a one-step force, carrying
                    // the run speed into the jump.
                    rigidbody.AddForce(velocity * rigidbody.mass / Time.deltaTime, ForceMode.Force);
                    currentBaseState = jumpState;
                    anim.CrossFade(jumpState);
                    jumpVelocity = velocity;
                    jumpTimer = 0f;
                    jumpStarted = false;
                    if (audioSource != null)
                    {
                        if (audioSource.isPlaying)
                        {
                            audioSource.Pause();
                        }
                    }
                }
            }
        }
        jumpPressed = false;

        if (currentBaseState == runState)
        {
            if (useCurves)
            {
                resetCollider();
            }
        }

        else if (currentBaseState == jumpState)
        {
            jumpTimer += Time.deltaTime;

            Ray r = new Ray(transform.position, -transform.up);
            RaycastHit hitInfo = new RaycastHit();

            // The velocity is moved into local space, so y means up and down relative to the
            // planet surface.
            Vector3 currentVelocity = Quaternion.Inverse(transform.rotation) * rb.velocity;
            if (currentVelocity.y <= -2.0f)
            {
                anim.CrossFade("jumpfall");
            }
            // jumpStarted is set only after the first jump step, so the ground under the feet at
            // take-off is not taken for a landing.
            if (currentVelocity.y <= 0.0f && jumpStarted && Physics.SphereCast(r, 0.5f, out hitInfo, 0.2f)){
                anim.CrossFade("jumpland");
                currentBaseState = idleState;
            }

            if (!jumpStarted)
            {
                jumpStarted = true;
            }
            
            // A fallback: after 2 seconds with almost no vertical speed the jump ends even if no
            // ground was detected.
            if (jumpTimer > 2 && Mathf.Abs(currentVelocity.y) < 0.2)
            {
                currentBaseState = idleState;
            }
        }

        else if (currentBaseState == idleState)
        {
            if (useCurves)
            {
                resetCollider();
            }
        }

        
    }

    // reset the collider's dimensions
    void resetCollider()
    {
        // This resets common dimensions, typically after moving.
        col.height = orgColHight;
        col.center = orgVectColCenter;
    }
}
