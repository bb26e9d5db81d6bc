using UnityEngine;

/// <summary>
/// Trigger zone that activates the object me when a Player-tagged collider enters.
/// </summary>
public class detect3 : MonoBehaviour
{
    public GameObject me;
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
        if (other.gameObject.CompareTag("Player"))
        {
            me.SetActive(true);
        }
    }
}
