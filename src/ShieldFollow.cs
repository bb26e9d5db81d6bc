using UnityEngine;

public class ShieldFollow : MonoBehaviour
{
    public GameObject man;
    public GameObject Spark;

    public AudioSource DefenseSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies man's scale and position every frame so the shield faces and moves with it.
        transform.localScale = man.transform.localScale;
        transform.position = man.transform.position;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Spawns a spark at the bullet's position.
        if (other.gameObject.CompareTag("Bullet"))
        {
            Instantiate(Spark, other.gameObject.transform.position,Quaternion.identity);
            DefenseSound.Play();
        }
    }
}
