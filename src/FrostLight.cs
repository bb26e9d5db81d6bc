using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed effect: after one second it leaves a Light object in its place and removes itself.
/// </summary>
public class FrostLight : MonoBehaviour
{
    public GameObject Light;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Des());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator Des()
    {
        yield return new WaitForSeconds(1);
        Instantiate(Light, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
