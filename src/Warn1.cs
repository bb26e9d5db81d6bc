using UnityEngine;

/// <summary>
/// Warning marker that spawns an explosion where it stood when it is destroyed after 1 s.
/// </summary>
public class Warn1 : MonoBehaviour
{

    public GameObject Explode1;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        // Not on scene unload: only the timer's destroy leaves an explosion.
        if (gameObject.scene.isLoaded)
        {
            Instantiate(Explode1, transform.position, Quaternion.identity);
        }
    }
}
