/*
 * Tracks an enemy's hit points and subtracts damage on each hit. A hit that leaves health above
 * zero flashes the sprite in damageColor for flashDuration seconds, while one that takes it to
 * zero or below destroys the object.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int health = 50;
    public Color damageColor = Color.red; // Flash color
    public float flashDuration = 0.2f;    // Flash duration

    private SpriteRenderer spriteRenderer;
    private Color originalColor;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            originalColor = spriteRenderer.color;
        }
    }

    public void TakeDamage(int damage)
    {
        health -= damage;

        if (health <= 0)
        {
            Die();
        }
        else
        {
            ShowDamageEffect();
        }
    }

    private void ShowDamageEffect()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = damageColor;
            // Invoke finds the method by its name string, so renaming RestoreOriginalColor without
            // updating this string breaks the color restore.
            Invoke("RestoreOriginalColor", flashDuration);
        }
    }

    private void RestoreOriginalColor()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = originalColor;
        }
    }

    private void Die()
    {
        Destroy(gameObject);
    }
}
