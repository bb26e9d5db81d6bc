using UnityEngine;

public class RedWarn : MonoBehaviour
{
    public GameObject RedSlash;
    void Start()
    {
        // Lives 0.8 s and then always turns into a slash.
        Destroy(gameObject,0.8f);
    }

    void Update()
    {
        
    }
    
    private void OnDestroy()
    {
        // OnDestroy also runs on scene unload or when the boss is destroyed, which spawns slashes
        // at those times too.
        Instantiate(RedSlash, transform.position, transform.rotation);
    }
}
