/*
 * When it touches Ground, spawns two waves at the spear's x at the fixed height -158.45, one
 * mirrored with x scale -1, then destroys itself.
 */
using UnityEngine;

public class Spear : MonoBehaviour
{
    public GameObject wave;
    void Start()
    {
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            Instantiate(wave, new Vector2(transform.position.x, -158.45f), Quaternion.identity);
            Instantiate(wave, new Vector2(transform.position.x, -158.45f), Quaternion.identity).transform.localScale = new Vector3(-1,1,1);
            Destroy(gameObject);
        }
    }
}
