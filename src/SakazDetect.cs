using UnityEngine;

/// <summary>
/// The detection zone on a child object. It switches the parent SakazMagic's attacking on while a
/// player is inside.
/// </summary>
public class SakazDetect : MonoBehaviour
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
            transform.parent.GetComponent<SakazMagic>().Attacking=true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.CompareTag("Player"))
        {
            transform.parent.GetComponent<SakazMagic>().Attacking=false;
        }
    }
}
