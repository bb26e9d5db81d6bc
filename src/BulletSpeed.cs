using UnityEngine;

public class BulletSpeed : MonoBehaviour
{
    public float Speed;
    public float Destory;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, Destory);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed*Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Removed on hitting the player, ground or a melee hitbox. Other tags pass through until
        // the Destory timer ends it.
        if (other.gameObject.CompareTag("Player")|| other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Melee"))
        {
            Destroy(this.gameObject);
        }
    }
}
