using UnityEngine;

public class KatanaSwing : MonoBehaviour
{
    public float swingAngle = 45f;
    /// <summary>
    /// Degrees per second. At 300, a 45-degree stroke takes 0.15 s each way.
    /// </summary>
    public float swingSpeed = 300f;
    public bool isSwinging = false;
    
    private Quaternion originalRotation;
    private Quaternion targetRotation;
    private bool swingingBack = false;
    private float returnProgress = 0f; // Track the progress of the return swing

    void Start()
    {
        originalRotation = transform.localRotation;
        // The target is the rest pose turned by -swingAngle about local Z. It is fixed here, so
        // changing swingAngle later has no effect.
        targetRotation = originalRotation * Quaternion.Euler(0, 0, -swingAngle);
    }

    void Update()
    {
        // Check for left or right click to trigger the swing
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            // Allow early starting if the return swing has passed 70% of its progress
            if (!isSwinging)
            {
                // Start the swing if not returning or if the return swing is at least 70% complete
                if (!swingingBack || returnProgress >= 0.7f)
                {
                    // A press late in the return restarts the forward stroke from the current
                    // angle, so that stroke is shorter than a full one.
                    isSwinging = true;
                    swingingBack = false;
                }
            }
        }

        if (isSwinging)
        {
            // Swing the katana forward
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetRotation, swingSpeed * Time.deltaTime);

            // The stroke ends within 0.1 degrees of the target. The return starts on the next
            // Update.
            if (Quaternion.Angle(transform.localRotation, targetRotation) < 0.1f)
            {
                isSwinging = false;
                swingingBack = true;
                returnProgress = 0f; // Reset the return progress when starting the return swing
            }
        }
        else if (swingingBack)
        {
            // Swing the katana back to the original position
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, originalRotation, swingSpeed * Time.deltaTime);

            // Track the return progress
            float totalAngleDifference = Quaternion.Angle(targetRotation, originalRotation);
            float currentAngleDifference = Quaternion.Angle(transform.localRotation, originalRotation);
            // Example: with 45 degrees in total and 9 left, progress is 0.8, which allows an early
            // restart (threshold 0.7).
            returnProgress = 1f - (currentAngleDifference / totalAngleDifference); // Progress from 0 to 1 as it returns

            // Once the katana returns close to the original position, mark it as done
            if (Quaternion.Angle(transform.localRotation, originalRotation) < 0.1f)
            {
                swingingBack = false;
                returnProgress = 1f; // Ensure progress is marked as complete
            }
        }
    }

    // Method to rotate the katana to a specific angle (for when not swinging)
    public void RotateKatana(float angle)
    {
        // While a stroke or return is running, Update overwrites this rotation every frame.
        transform.localRotation = originalRotation * Quaternion.Euler(0, 0, angle);
    }
}
