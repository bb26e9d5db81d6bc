/*
 * A projectile that flies along its local up at Speed and is removed after five seconds or on
 * touching Ground or Player. It can also be shot down: Bullet hits cost 1 HP, and Magic and Melee
 * hits cost their component's Damage.
 */
using UnityEngine;

public class SakazBullet : MonoBehaviour
{
    public int HP;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed * Time.deltaTime;//沿自身上方向移动
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
        else if(other.gameObject.CompareTag("Bullet"))
        {
            HP -= 1;
        }
        else if(other.gameObject.CompareTag("Magic"))
        {
            HP -= other.GetComponent<MagicExplode>().Damage;
        }
        else if(other.gameObject.CompareTag("Melee"))
        {
            HP-= other.GetComponent<NSlash>().Damage;
        }
        // Checked after any hit; at zero or below, the projectile is removed.
        if(HP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
