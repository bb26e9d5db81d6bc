using UnityEngine;

/// <summary>
/// Enemy bullet flying 24 units per second along its up axis, removed after 5 seconds at most.
/// </summary>
public class SniperBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * 24 * Time.deltaTime;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Passes through enemies, other projectiles and triggers; anything else, such as the
        // player or terrain, destroys it.
        if (!other.gameObject.CompareTag("Enemy") && !other.gameObject.CompareTag("Bullet") && !other.gameObject.CompareTag("EnemyBullet") && !other.gameObject.CompareTag("Trigger") && !other.gameObject.CompareTag("Boss") && !other.gameObject.CompareTag("BossBullet") && !other.gameObject.CompareTag("Magic"))
        {
            Destroy(gameObject);
        }
    }
}
