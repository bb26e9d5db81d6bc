using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Warning marker that, after 1 s, sends out four IceSpikes at 90° steps and removes itself.
/// </summary>
public class IceWarn : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject IceSpike;

    void Start()
    {
        StartCoroutine(Act());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Act()
    {
        yield return new WaitForSeconds(1f);
        for(int i=0;i<4;i++)
        {
            // Rotations 0, 90, 180 and 270 degrees give one spike per direction.
            Quaternion rotation = Quaternion.Euler(0, 0, i * 90);
            Instantiate(IceSpike, this.transform.position, rotation);
        }

        Destroy(this.gameObject);
    }
}
