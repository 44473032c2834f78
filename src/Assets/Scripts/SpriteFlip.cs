using UnityEngine;

public class SpriteFlip : MonoBehaviour
{
    private Rigidbody2D rb;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The ±0.01 dead zone keeps the last facing while standing still. Needs a Rigidbody2D and a
    /// SpriteRenderer.
    /// </summary>
    void Update()
    {
        // Flip the sprite on the X axis based on the player's velocity
        if (rb.linearVelocity.x > 0.01f)
        {
            // Facing right
            spriteRenderer.flipX = false;
        }
        else if (rb.linearVelocity.x < -0.01f)
        {
            // Facing left
            spriteRenderer.flipX = true;
        }
    }
}
