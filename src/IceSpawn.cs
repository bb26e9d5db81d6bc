using UnityEngine;

/// <summary>
/// Falling object that turns into HpSpike where it meets the ground.
/// </summary>
public class IceSpawn : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject HpSpike;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            // Keeps the x of impact but uses a fixed ground height of -98.1.
            Instantiate(HpSpike, new Vector2(this.transform.position.x, -98.1f), Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
