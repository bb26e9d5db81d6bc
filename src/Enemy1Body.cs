using UnityEngine;

public class Enemy1Body : MonoBehaviour
{
    private Rigidbody2D myrb;
    // Start is called before the first frame update
    void Start()
    {
        myrb = GetComponent<Rigidbody2D>();
        // Knocked back against facing with upward lift, and removed after 60 seconds.
        myrb.AddForce(new Vector2(-UnityEngine.Random.Range(10, 4) * transform.localScale.x, UnityEngine.Random.Range(3, 10)), ForceMode2D.Impulse);
        Destroy(gameObject,60f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
