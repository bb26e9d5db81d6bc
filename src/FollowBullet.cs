/*
 * Projectile that homes on the object named EXUSIAI at 5 units per second and expires after 6 s.
 * Bullet, Magic or Melee hits that drain its two hit points destroy it sooner.
 */
using UnityEngine;

public class FollowBullet : MonoBehaviour
{
    /// <summary>
    /// Two bullet hits, or one Magic or Melee hit dealing 2 or more, destroy it.
    /// </summary>
    int Hp = 2;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, 6f);

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = Vector2.MoveTowards(this.transform.position, GameObject.Find("EXUSIAI").transform.position, 5f * Time.deltaTime);

        if (Hp <= 0)
        {
            Destroy(this.gameObject);
        }

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
        }

    }
}
