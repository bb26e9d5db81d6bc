using UnityEngine;
/// <summary>
/// Child trigger that tells the parent IceBlade whether the player is in range.
/// </summary>
public class IceBladeDetect : MonoBehaviour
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
            // Entering starts a windup; IceBlade latches it, so leaving later does not cancel it.
            this.transform.parent.GetComponent<IceBlade>().Preparing = true;

        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            this.transform.parent.GetComponent<IceBlade>().Preparing = false;

        }
    }
}
