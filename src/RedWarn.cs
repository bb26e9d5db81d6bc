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
        // Not on scene unload: only the timer's destroy leaves a slash.
        if (gameObject.scene.isLoaded)
        {
            Instantiate(RedSlash, transform.position, transform.rotation);
        }
    }
}
