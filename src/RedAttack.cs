/*
 * Deals 5 damage to a player character that enters this trigger. It checks the colliding object
 * for each of the five playable character components and calls TakeDamage(5) on each one it finds.
 */
using UnityEngine;

public class RedAttack : MonoBehaviour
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
        // The checks are independent ifs, so an object with more than one of these components is
        // damaged by each of them.
        if (other.gameObject.CompareTag("Player"))
        {
            if (other.GetComponent<EXUSIAI_Move>())
            {
                other.GetComponent<EXUSIAI_Move>().TakeDamage(5);
            }
            if (other.GetComponent<Mostima>())
            {
                other.GetComponent<Mostima>().TakeDamage(5);
            }
            if (other.GetComponent<Texsas>())
            {
                other.GetComponent<Texsas>().TakeDamage(5);
            }
            if (other.GetComponent<Lappland>())
            {
                other.GetComponent<Lappland>().TakeDamage(5);
            }
            if (other.GetComponent<Skadi>())
            {
                other.GetComponent<Skadi>().TakeDamage(5);
            }
        }
    }
}
