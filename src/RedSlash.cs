/*
 * Deals 10 damage when this trigger touches an object tagged Player, calling TakeDamage on each of
 * the five character components that object carries. RedWarn spawns it at the position and
 * rotation of each warning as the warning expires, and Start and Update are empty.
 */
using UnityEngine;

public class RedSlash : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            if (other.GetComponent<EXUSIAI_Move>())
            { 
                other.GetComponent<EXUSIAI_Move>().TakeDamage(10);
            }
            if (other.GetComponent<Mostima>())
            { 
                other.GetComponent<Mostima>().TakeDamage(10);
            }
            if (other.GetComponent<Texsas>())
            { 
                other.GetComponent<Texsas>().TakeDamage(10);
            }
            if (other.GetComponent<Lappland>())
            { 
                other.GetComponent<Lappland>().TakeDamage(10);
            }
            if (other.GetComponent<Skadi>())
            { 
                other.GetComponent<Skadi>().TakeDamage(10);
            }
        }
    }
}
