using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a Rigidbody2D from input: horizontal speed with momentum, buffered and coyote jumps, wall
/// slide and wall jump, a dash with cooldown, and a slow-motion scan.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 10f;  // Maximum player speed when holding key
    public float groundDeceleration = 5f;  // Adjust how quickly the player slides to a stop on the ground
    public float airDeceleration = 2f;  // Adjust how quickly the player slides to a stop in the air
    
    public float jumpForce = 5f;
    public float wallSlideSpeed = 2f;  // Speed at which the player slides down a wall
    public float wallJumpForce = 7f;

    // Variables for coyote time and wall jump input disabling
    public float coyoteTime = 0.2f;
    public float wallCoyoteTime = 0.2f;
    public float wallJumpDisableTime = 0.2f;

    // Variable to enable/disable double jump
    public bool enableDoubleJump = true;

    public float dashDistance = 5f;  // Total distance to cover during dash
    public float dashTime = 0.2f;    // Time to complete the dash
    public float dashCooldown = 1f;  // Cooldown time before the next dash
    private bool canDash = true;     // Whether the player can dash

    public Slider dashCooldownSlider;  // Reference to the dash cooldown UI slider
    private Rigidbody2D rb;
    private bool isGrounded = true;
    /// <summary>
    /// Reset to 0.2 on every press and on expiry, so those literals set the buffer length, not this
    /// initialiser.
    /// </summary>
    private float jumpBufferTime = 0.2f;  // Time window for jump buffer

    public float scanCooldown = 1.3f;

    private bool isDashing = false;  // Track dashing state
    private bool isFacingRight = true;
    private float currentSpeed;  // Track the player's current speed
    private bool isTouchingWall = false;
    private bool isWallSliding = false;
    private int wallDirection; // Track which direction the wall is in (left or right)
    private bool hasDoubleJumped = false;  // Track if the player has double jumped
    private float coyoteTimeCounter;  // Timer to track coyote time on the ground
    private float wallCoyoteTimeCounter;  // Timer to track coyote time on the wall
    private bool jumpBuffered;  // Whether a jump has been queued due to buffering
    private float disableWallInputCounter;  // Timer for disabling wall input after a wall jump
    private bool isTouchingWallWithNoInput;  // Track if player is touching a wall without inputting
    private bool currentlyScanning;
    private float cooldownTimer = 0;

    private float scanTimeLeft;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        if (dashCooldownSlider != null)
        {
            dashCooldownSlider.maxValue = dashCooldown;
            dashCooldownSlider.value = dashCooldown;
        }
    }

    void Update()
    {
        if (currentlyScanning == true)
        {
            // Unscaled time, so the scan lasts scanCooldown real seconds even at timeScale 0.2.
            scanTimeLeft -= Time.unscaledDeltaTime;
            if (scanTimeLeft <= 0)
            {
                scanTimeLeft = 0;
                EndScan();
            }
        }

        // The dash coroutine sets velocity every frame, so movement, jumps and wall logic pause
        // while dashing.
        if (!isDashing)
        {
            HandleMovement();  // Handle character movement when not dashing
        }

        // scanTimeLeft is 0 only before the first scan and after EndScan, so holding the button
        // starts a new scan as soon as one ends.
        if(Input.GetButton("Scan") && currentlyScanning == false && scanTimeLeft == 0)
        {
            StartScan();
        }


        // Dash input (when the right mouse button is pressed, not dashing, and dash is available)
        if (Input.GetMouseButtonDown(1) && canDash && !isDashing)
        {
            StartCoroutine(Dash());
        }

        // Handle dash cooldown timing
        if (!canDash)
        {
            // Scaled time, so during a scan the cooldown takes five times longer in real seconds.
            cooldownTimer += Time.deltaTime;
            if (dashCooldownSlider != null)
            {
                dashCooldownSlider.value = cooldownTimer;  // Update the slider value based on cooldown timer
            }

            if (cooldownTimer >= dashCooldown)
            {
                canDash = true;
                cooldownTimer = 0f;  // Reset cooldown timer
                if (dashCooldownSlider != null)
                {
                    dashCooldownSlider.value = dashCooldown;  // Reset the slider when cooldown is done
                }
            }
        }
    }

    private void StartScan()
    {
        Debug.Log("Started scan");
        currentlyScanning = true;
        // scanCooldown is the length of the scan, not a wait between scans.
        scanTimeLeft = scanCooldown;
        Time.timeScale = 0.2f;
        // Keeps 50 physics steps per real second in slow motion: 0.2 × 0.02 = 0.004 s of game time
        // per step.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    private void EndScan()
    {
        Debug.Log("Ended scan");

        // Ending
        currentlyScanning = false;
        Time.timeScale = 1f;
        // Restores a fixed 0.02, not whatever value was set before StartScan.
        Time.fixedDeltaTime = 0.02f;
    }
    void HandleMovement()
    {
        // Flip the sprite when changing direction
        if (currentSpeed > 0 && !isFacingRight)
        {
            // Uses last frame's currentSpeed, which is updated below, so facing trails input by
            // one frame.
            Flip();
        }
        else if (currentSpeed < 0 && isFacingRight)
        {
            Flip();
        }

        // Count down the wall input disable timer after a wall jump
        if (disableWallInputCounter > 0)
        {
            disableWallInputCounter -= Time.deltaTime;
        }

        // Handle horizontal movement with gradual acceleration and deceleration
        float horizontalInput = Input.GetAxisRaw("Horizontal");

        // If we're disabling wall input after a wall jump, ignore the input
        if (disableWallInputCounter > 0 && horizontalInput == wallDirection)
        {
            // Only input toward the wall just left is dropped. GetAxisRaw gives -1, 0 or 1,
            // matched against wallDirection's ±1.
            horizontalInput = 0;  // Ignore input
        }

        if (horizontalInput != 0)
        {
            // Input sets full speed at once; only release decelerates. With groundDeceleration 5,
            // stopping from 10 takes 2 s.
            currentSpeed = horizontalInput * moveSpeed;  // Move the player
        }
        else
        {
            // Apply different deceleration based on whether the player is grounded or in the air
            float deceleration = isGrounded ? groundDeceleration : airDeceleration;

            // Gradually decrease speed when no input is pressed, simulating momentum
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, deceleration * Time.deltaTime);
        }

        // Apply the movement to the player's velocity
        if (!isTouchingWallWithNoInput)
        {
            rb.linearVelocity = new Vector2(currentSpeed, rb.linearVelocity.y);
        }
        else
        {
            // In the air against a wall with no input, horizontal speed is zeroed. The flag comes
            // from the previous frame, because it is set further down.
            currentSpeed = 0;
            rb.linearVelocity = new Vector2(currentSpeed, rb.linearVelocity.y);
        }
        
        // Handle jump buffer (queue jump if pressed just before hitting the ground)
        if (Input.GetKeyDown(KeyCode.Space))
        {
            jumpBuffered = true;
            jumpBufferTime = 0.2f;  // Start a fresh buffer window
        }

        // If jump is buffered, allow jump for the jumpBufferTime window
        if (jumpBuffered)
        {
            jumpBufferTime -= Time.deltaTime;
            if (jumpBufferTime <= 0)
            {
                jumpBuffered = false;
                jumpBufferTime = 0.2f;  // Reset buffer time
            }
        }

        // Handle coyote time
        if (isGrounded)
        {
            // A jump stays allowed for coyoteTime seconds after leaving the ground.
            coyoteTimeCounter = coyoteTime;
        }
        else
        {
            coyoteTimeCounter -= Time.deltaTime;
        }

        // Handle wall coyote time
        if (isTouchingWall)
        {
            wallCoyoteTimeCounter = wallCoyoteTime;
        }
        else
        {
            wallCoyoteTimeCounter -= Time.deltaTime;
        }

        // Wall sliding mechanic and touching wall without input checks
        if (isTouchingWall && !isGrounded && horizontalInput == wallDirection)
        {
            isWallSliding = true;
            isTouchingWallWithNoInput = false;
            // Overrides vertical speed while pressing into the wall, which also cancels any upward
            // speed.
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, -wallSlideSpeed);
        }
        else if (isTouchingWall && !isGrounded && horizontalInput == 0)  // sliding and not holding in any direction
        {
            isTouchingWallWithNoInput = true;
            isWallSliding = false;
        }
        else
        {
            isTouchingWallWithNoInput = false;
            isWallSliding = false;
        }


        // Jump mechanic with coyote time, wall coyote time, buffering, and single double jump per air session
        if (jumpBuffered)
        {
            // Wall jump logic (with wall coyote time check)
            if (isWallSliding || wallCoyoteTimeCounter > 0)
            {
                // Checked before the ground jump, so jumping while grounded next to a wall gives a
                // wall jump. It leaves hasDoubleJumped alone.
                currentSpeed = -wallDirection * wallJumpForce;
                rb.linearVelocity = new Vector2(currentSpeed, jumpForce);  // Jump away from the wall
                jumpBuffered = false;  // Consume the buffered jump
                isTouchingWall = false;

                // Disable wall input for a short period after the wall jump
                wallCoyoteTimeCounter = 0;  // Disable further wall jumps until coyote time resets
                disableWallInputCounter = wallJumpDisableTime;  // Start input disable counter
                return;

            }
            // Ground jump logic
            else if (coyoteTimeCounter > 0 || isGrounded)
            {
                rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpForce);  // Ground jump
                jumpBuffered = false;  // Consume the buffered jump
                // Cleared at once because OnCollisionEnter2D will not set isGrounded again while
                // contact continues.
                isGrounded = false;
                coyoteTimeCounter = 0;
            }
            // Double jump (only if enabled, player is in the air, hasn't double jumped yet)
            else if (!isGrounded && enableDoubleJump && !hasDoubleJumped)
            {
                // Replaces vertical speed instead of adding to it, so a double jump while falling
                // still rises at jumpForce.
                rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpForce);  // Double jump
                jumpBuffered = false;  // Consume the buffered jump
                hasDoubleJumped = true;  // Mark that the player has double-jumped
            }
        }
    }

    // Coroutine for dashing
    IEnumerator Dash()
    {
        // The cooldown counts from the start of the dash, so the dash time is part of
        // dashCooldown.
        canDash = false;  // Disable dashing until cooldown is over
        isDashing = true;

        Vector2 dashDirection = Vector2.zero;

        // Check diagonal inputs first (priority over cardinal directions)
        if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.A))  // Up-Left
        {
            // (±0.86, ±0.5) has length about 0.995 and points 30 degrees from horizontal, not 45.
            dashDirection = new Vector2(-0.86f, 0.5f);
        }
        else if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D))  // Up-Right
        {
            dashDirection = new Vector2(0.86f, 0.5f);
        }
        else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A))  // Down-Left
        {
            dashDirection = new Vector2(-0.86f, -0.5f);
        }
        else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))  // Down-Right
        {
            dashDirection = new Vector2(0.86f, -0.5f);
        }
        else
        {
            // Check cardinal directions if no diagonal key combo is pressed
            if (Input.GetKey(KeyCode.W))  // Up
            {
                // When opposite keys are both held, the later check wins: S over W, A over D.
                dashDirection.y = 1;
            }
            if (Input.GetKey(KeyCode.S))  // Down
            {
                dashDirection.y = -1;
            }
            if (Input.GetKey(KeyCode.D))  // Right
            {
                dashDirection.x = 1;
            }
            if (Input.GetKey(KeyCode.A))  // Left
            {
                dashDirection.x = -1;
            }

            // Default to current direction if no keys are pressed
            if (dashDirection == Vector2.zero)
            {
                dashDirection.x = isFacingRight ? 1 : -1;  // Dash in the current facing direction if no input
            }
            else
            {
                dashDirection.Normalize();  // Normalize for a consistent dash speed in all directions
            }
        }

        // Calculate the dash speed based on dash distance and dash time
        float dashSpeed = dashDistance / dashTime;

        // Gradually apply the dash speed over the dash time
        float elapsedTime = 0f;
        // At the defaults, 5 / 0.2 = 25 units per second. Setting velocity each frame keeps
        // gravity from bending the path. Scaled time makes a dash during a scan last longer in
        // real time.
        while (elapsedTime < dashTime)
        {
            rb.linearVelocity = dashDirection * dashSpeed;  // Gradually set the velocity in the dash direction
            elapsedTime += Time.deltaTime;
            yield return null;  // Wait until the next frame
        }

        // Clears vertical speed too, so the player stops dead and then falls.
        rb.linearVelocity = Vector2.zero;  // Stop dashing after the dash completes
        isDashing = false;

        // Reset the slider after the dash has finished
        if (dashCooldownSlider != null)
        {
            // While the cooldown runs, the next Update overwrites this with cooldownTimer.
            dashCooldownSlider.value = 0f;  // Reset slider to indicate it's ready to fill
        }
    }

    // Ground check and wall detection
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Ground"))
        {
            // Any contact with a Ground collider, from any side, restores the double jump.
            isGrounded = true;
            hasDoubleJumped = false;
        }

        if (collision.collider.CompareTag("Wall"))
        {
            // The wall side comes from the wall's pivot position, not the contact point.
            isTouchingWall = true;

            // Determine the direction of the wall (left or right)
            wallDirection = collision.transform.position.x > transform.position.x ? 1 : -1;  // 1 for right, -1 for left
        }
    }

    // Handle wall and ground exit
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Ground"))
        {
            isGrounded = false;
        }

        if (collision.collider.CompareTag("Wall"))
        {
            isTouchingWall = false;
        }
    }

    // Flip the player horizontally and flip all child objects
    void Flip()
    {
        // Negating the parent's scale mirrors the children. Negating each child's scale again
        // undoes their own mirroring, so they swap sides but keep their orientation.
        isFacingRight = !isFacingRight;
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;

        // Flip all child objects to maintain their relative positions
        foreach (Transform child in transform)
        {
            Vector3 childScale = child.localScale;
            childScale.x *= -1;
            child.localScale = childScale;
        }
    }
}
