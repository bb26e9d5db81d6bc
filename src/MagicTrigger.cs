/*
 * Projectile that flies 36 units per second along transform.right and is removed after 5 s.
 * Hitting an Enemy, Boss or Ground object spawns an Explode effect scaled to Damage times 0.4, so
 * Damage 5 gives scale 2.
 */
using UnityEngine;

public class MagicTrigger : MonoBehaviour
{
    public int Damage;
    public GameObject Explode;
    int ExplodeCount;
    // Start is called before the first frame update
    void Start()
    {
        ExplodeCount = 0;
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.right * 36 * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Boss") || other.gameObject.CompareTag("Ground"))
        {
            // Destroy takes effect at the end of the frame, so this count stops several overlaps
            // in one frame from each spawning an explosion.
            if (ExplodeCount == 0)
            {
                GameObject explosion = Instantiate(Explode, transform.position, Quaternion.identity);
                explosion.transform.localScale = new Vector3(Damage * 0.4f, Damage * 0.4f, 1);
                explosion.GetComponent<MagicExplode>().Damage = Damage;
                Destroy(gameObject);
                ExplodeCount++;
            }


        }
    }
}
