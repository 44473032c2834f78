using UnityEngine;

/// <summary>
/// Follows the player inside the bounds rectangle and moves only in X and Y. The camera keeps its
/// own Z.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    public Transform player;
    public Vector2 offset;
    /// <summary>
    /// This is the fraction of the remaining gap closed each LateUpdate. At 0.125, a camera 8 units
    /// from its target moves 1 unit that frame.
    /// </summary>
    public float smoothSpeed = 0.125f;
    /// <summary>
    /// The clamp applies to player position plus offset, per axis, so min should not exceed max on
    /// either axis.
    /// </summary>
    public Vector2 minBounds;
    public Vector2 maxBounds;
    
    private Vector3 targetPosition;

    /// <summary>
    /// LateUpdate runs after every Update, so the player has already moved this frame when the
    /// camera reads its position.
    /// </summary>
    void LateUpdate()
    {
        if (player == null) 
            return;

        // Calculate the target position based on player's position and offset
        targetPosition = new Vector3(
            Mathf.Clamp(player.position.x + offset.x, minBounds.x, maxBounds.x), 
            Mathf.Clamp(player.position.y + offset.y, minBounds.y, maxBounds.y), 
            transform.position.z // Keep the Z-coordinate the same as the camera's original Z position
        );

        // Smoothly interpolate between the current position and the target position
        transform.position = Vector3.Lerp(transform.position, targetPosition, smoothSpeed);
    }

    // Visualize the bounds in the editor (optional)
    void OnDrawGizmos()
    {
        // The bounds are drawn at z = 0 whatever the camera's Z is.
        Gizmos.color = Color.green;

        Gizmos.DrawLine(new Vector3(minBounds.x, minBounds.y, 0), new Vector3(maxBounds.x, minBounds.y, 0)); // Bottom line
        Gizmos.DrawLine(new Vector3(minBounds.x, maxBounds.y, 0), new Vector3(maxBounds.x, maxBounds.y, 0)); // Top line
        Gizmos.DrawLine(new Vector3(minBounds.x, minBounds.y, 0), new Vector3(minBounds.x, maxBounds.y, 0)); // Left line
        Gizmos.DrawLine(new Vector3(maxBounds.x, minBounds.y, 0), new Vector3(maxBounds.x, maxBounds.y, 0)); // Right line
    }
}
