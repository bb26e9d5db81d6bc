using UnityEngine;

public class Paodan : MonoBehaviour
{
    public GameObject Explode;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Explodes on player shots, melee, the player or the ground. Enemy projectiles pass
        // through it.
        if (other.gameObject.CompareTag("Bullet") || other.gameObject.CompareTag("Magic") || other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Melee"))
        {
            Instantiate(Explode, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
