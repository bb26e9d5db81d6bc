using UnityEngine;

/// <summary>
/// Projectile moving along its up axis at Speed, living up to 10 seconds.
/// </summary>
public class Snow : MonoBehaviour
{
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 10);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed * Time.deltaTime;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Same pass-through rules as the enemy sniper bullet: only non-projectile, non-enemy
        // colliders stop it.
        if (!other.gameObject.CompareTag("Enemy") && !other.gameObject.CompareTag("Bullet") && !other.gameObject.CompareTag("EnemyBullet") && !other.gameObject.CompareTag("Trigger") && !other.gameObject.CompareTag("Boss") && !other.gameObject.CompareTag("BossBullet") && !other.gameObject.CompareTag("Magic"))
        {
                Destroy(gameObject);
        }
    }
}
