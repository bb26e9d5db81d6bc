using UnityEngine;

public class ABbullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Only melee or the player removes this bullet; it ignores ground and other colliders.
        if (other.gameObject.CompareTag("Melee") || other.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
