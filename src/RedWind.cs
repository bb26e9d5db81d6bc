/*
 * Acts as a projectile hitbox. On touching a Player it calls TakeDamage on whichever character
 * components are present: 10 when second is set and 5 otherwise. It then destroys itself on any
 * contact whose tag is not in the ignore list below.
 */
using UnityEngine;

public class RedWind : MonoBehaviour
{
    /// <summary>
    /// The boss sets this right after Instantiate, before any physics step can report a collision,
    /// and only for phase-two winds.
    /// </summary>
    public bool second = false;
    void Start()
    {
        
    }

    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if (second)
            {
                if (other.GetComponent<EXUSIAI_Move>())
                {
                    other.GetComponent<EXUSIAI_Move>().TakeDamage(10);
                }

                if (other.GetComponent<Mostima>())
                {
                    other.GetComponent<Mostima>().TakeDamage(10);
                }

                if (other.GetComponent<Texsas>())
                {
                    other.GetComponent<Texsas>().TakeDamage(10);
                }

                if (other.GetComponent<Lappland>())
                {
                    other.GetComponent<Lappland>().TakeDamage(10);
                }

                if (other.GetComponent<Skadi>())
                {
                    other.GetComponent<Skadi>().TakeDamage(10);
                }
            }
            else
            {
                if (other.GetComponent<EXUSIAI_Move>())
                {
                    other.GetComponent<EXUSIAI_Move>().TakeDamage(5);
                }

                if (other.GetComponent<Mostima>())
                {
                    other.GetComponent<Mostima>().TakeDamage(5);
                }

                if (other.GetComponent<Texsas>())
                {
                    other.GetComponent<Texsas>().TakeDamage(5);
                }

                if (other.GetComponent<Lappland>())
                {
                    other.GetComponent<Lappland>().TakeDamage(5);
                }

                if (other.GetComponent<Skadi>())
                {
                    other.GetComponent<Skadi>().TakeDamage(5);
                }
            }
        }
        
        // Player is not in this list, so a wind that hits the player is destroyed after dealing
        // damage. Enemies, bullets, triggers and magic pass through.
        if(!other.gameObject.CompareTag("Enemy") && 
           !other.gameObject.CompareTag("Bullet") && 
           !other.gameObject.CompareTag("EnemyBullet") &&
           !other.gameObject.CompareTag("Trigger") &&
           !other.gameObject.CompareTag("Boss") &&
           !other.gameObject.CompareTag("BossBullet") &&
           !other.gameObject.CompareTag("Magic"))
        {
            Destroy(gameObject);
        }
    }
}
