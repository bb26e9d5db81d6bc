using UnityEngine;

public class Wave : MonoBehaviour
{
    private int direction;
    // Start is called before the first frame update
    void Start()
    {
        // Removed after 5 seconds.
        Destroy(this.gameObject, 5f);       
        // Only a scale x of exactly 1 moves left; any other value moves right, at 30 units per
        // second.
        if(transform.localScale.x ==  1)
        {
            direction = -1;
        }
        else
        {
            direction = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        transform.position = new Vector2(transform.position.x + direction*30 * Time.deltaTime, transform.position.y);
    }
}
