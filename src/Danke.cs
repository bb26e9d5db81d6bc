using UnityEngine;
using UnityEngine.UI;

public class Danke : MonoBehaviour
{
    public AudioSource DropSound;
    // Start is called before the first frame update
    void Start()
    {
        // Removed after 20 seconds. The drop sound plays on every ground contact, not only the
        // first.
        Destroy(this.gameObject, 20f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            DropSound.Play();
        }
    }
}
