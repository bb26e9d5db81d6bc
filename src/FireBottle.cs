using UnityEngine;

/// <summary>
/// Breaks into Explode on touching any listed tag, or disappears silently after 5 s.
/// </summary>
public class FireBottle : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Explode;
    void Start()
    {
        Destroy(this.gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any one of these tags sets it off, including the ground and the player's own attacks.
        if (other.gameObject.CompareTag("Bullet")|| other.gameObject.CompareTag("Magic") || other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Melee"))
        {
            Instantiate(Explode, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }


}
