using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        // Removes the object time seconds after it starts.
        Destroy(this.gameObject, time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
