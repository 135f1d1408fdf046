using UnityEngine;
using Rewired;

/// <summary>
/// The player: moves on "Move Horizontal", jumps on "Jump" with one more jump in the air, farts on
/// "Fart" and rumbles the pad while vibration is on in the settings.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [Header("MOVE")]
    [SerializeField] public float moveSpeed = 5f; //SPEED
    [SerializeField] public float jumpHeight = 10f; //JUMP

    [Header("GROUND")]
    public Transform groundCheck;
    public float groundCheckRadius;
    public LayerMask whatIsGround;
    private bool grounded;

    public bool doubleJumped;

    [Header("FART")]
    public GameObject fart; //FART PREFAB

    private Rigidbody2D myRigidbody;

    private Player playerRew; //REWIRED

    void Awake()
    {
        //REWIRED
        playerRew = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // Grounded is refreshed only here; Update reads the value from the last fixed step.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, whatIsGround);
    }

    void Update()
    {
        // Landing gives the double jump back.
        if (grounded)
        {
            doubleJumped = false;
        }

        //MOVE
        myRigidbody.velocity = new Vector2(playerRew.GetAxis("Move Horizontal") * moveSpeed, myRigidbody.velocity.y);

        // At zero speed the facing is left as it was.
        if (myRigidbody.velocity.x > 0)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (myRigidbody.velocity.x < 0)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        //JUMP
        if (playerRew.GetButtonDown("Jump"))
        {
            // A jump from the ground leaves the air jump unused.
            if (grounded)
            {
                Jump();
            }
            else if (!doubleJumped)
            {
                Jump();
                doubleJumped = true;
            }
        }

        //FART
        if (playerRew.GetButtonDown("Fart"))
        {
            Instantiate(fart, transform.position, transform.rotation);
        }
    }

    void Jump()
    {
        // jumpHeight is used as an upward speed, not as a height.
        myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, jumpHeight);
    }

    //VIBRATION
    public void VibrationLow()
    {
        Vibration(0.25f, 0.1f);
    }

    public void VibrationMedium()
    {
        Vibration(0.5f, 0.2f);
    }

    public void VibrationHight()
    {
        Vibration(1f, 0.3f);
    }

    void Vibration(float level, float duration)
    {
        // With vibration off in the settings, no rumble is sent.
        if (SaveLoadManager.Instance.gamepadVibration)
        {
            playerRew.SetVibration(0, level, duration);
        }
    }
}
