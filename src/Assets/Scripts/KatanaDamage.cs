/*
 * Damages the EnemyHealth of any Enemy-tagged collider that enters this trigger, but only while
 * this object's KatanaSwing has isSwinging set.
 */
using UnityEngine;

public class KatanaDamage : MonoBehaviour
{
    public int damage = 10;
    private KatanaSwing katanaSwing;

    void Start()
    {
        katanaSwing = GetComponent<KatanaSwing>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (katanaSwing != null && katanaSwing.isSwinging && collision.CompareTag("Enemy"))
        {
            EnemyHealth enemy = collision.GetComponent<EnemyHealth>();
            if (enemy != null)
            {
                enemy.TakeDamage(damage);
            }
        }
    }
}
