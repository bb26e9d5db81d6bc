using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Projectile removed only by melee; other tags leave it untouched.
/// </summary>
public class Jbullet : MonoBehaviour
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
        if (other.gameObject.CompareTag("Melee"))
        {
            Destroy(this.gameObject);
        }

    }



}
