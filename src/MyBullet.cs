using UnityEngine;

public class MyBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 24 units per second along its own right, so the spawn rotation sets its direction.
        transform.position += transform.right * 24 * Time.deltaTime;//沿自身右方向移动
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Passes through the player, other projectiles and trigger zones, and is destroyed by
        // anything else.
        if (!other.gameObject.CompareTag("Player") && !other.gameObject.CompareTag("Bullet") && !other.gameObject.CompareTag("EnemyBullet") && !other.gameObject.CompareTag("Trigger") && !other.gameObject.CompareTag("BossBullet") && !other.gameObject.CompareTag("Magic") && !other.gameObject.CompareTag("Melee"))
        {
            Destroy(gameObject);
        }
    }
}
