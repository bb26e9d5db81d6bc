using UnityEngine;

public class AshSlash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,5f);//武器5秒后销毁
    }

    // Update is called once per frame
    void Update()
    {
        //武器向右或向左移动
        if (transform.localScale.x > 0) {
			// Positive x scale moves along transform.right and negative scale moves against it, so
			// the slash travels 36 units per second in the direction it faces.
			transform.position += transform.right * 36 * Time.deltaTime;
		} else {
			transform.position -= transform.right * 36 * Time.deltaTime;
		}
    }

    //碰撞到其他物体之后被销毁
    private void OnTriggerEnter2D(Collider2D other) {
        // Only hits on an object with none of these tags destroy the slash, so it passes through
        // the player, other projectiles, triggers and melee hits.
        if (!other.gameObject.CompareTag("Player") && !other.gameObject.CompareTag("Bullet") && !other.gameObject.CompareTag("EnemyBullet") && !other.gameObject.CompareTag("Trigger") && !other.gameObject.CompareTag("BossBullet") && !other.gameObject.CompareTag("Magic") && !other.gameObject.CompareTag("Melee"))
        {
            Destroy(gameObject);
        }
    }
}
