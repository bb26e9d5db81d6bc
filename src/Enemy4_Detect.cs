using UnityEngine;
/// <summary>
/// Sits on a child trigger and switches the parent Enemy4 between walking and attacking.
/// </summary>
public class Enemy4_Detect : MonoBehaviour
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
        if (other.gameObject.CompareTag("Player"))
        {
            // Requires the parent to carry Enemy4, or GetComponent returns null and this throws.
            this.transform.parent.GetComponent<Enemy4>().Attacking = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Leaving the range resumes walking in whatever direction the last shot set.
            this.transform.parent.GetComponent<Enemy4>().Attacking = false;
        }
    }


}
