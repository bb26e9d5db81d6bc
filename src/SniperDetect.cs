using UnityEngine;

/// <summary>
/// Range trigger on a child of a Sniper that toggles its parent between walking and shooting.
/// </summary>
public class SniperDetect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            // Requires this object's parent to have a Sniper component.
            transform.parent.GetComponent<Sniper>().Attacking = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            transform.parent.GetComponent<Sniper>().Attacking = false;
        }
    }
}
