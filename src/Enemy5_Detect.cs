using UnityEngine;
/// <summary>
/// Child trigger that toggles the parent Enemy5 between walking and attacking.
/// </summary>
public class Enemy5_Detect : MonoBehaviour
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
            // The parent must have Enemy5, or this throws.
            this.transform.parent.GetComponent<Enemy5>().Attacking = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Exiting range stops attacks; the enemy walks on in its current facing.
            this.transform.parent.GetComponent<Enemy5>().Attacking = false;
        }
    }


}
