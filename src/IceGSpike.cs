using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spike that becomes harmful only after 0.17 s and is gone 0.3 s later.
/// </summary>
public class IceGSpike : MonoBehaviour
{
    // Start is called before the first frame update
    PolygonCollider2D mypoly;
    void Start()
    {
        mypoly = this.GetComponent<PolygonCollider2D>();

        StartCoroutine(change());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator change()
    {
        yield return new WaitForSeconds(0.17f);
        // The collider must start disabled in the prefab, which gives the player a 0.17 s window
        // to move.
        mypoly.enabled = true;
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);

    }
}
