/*
 * Sprays three bullets from this object's position every 3 s, each with a random spin and a random
 * impulse whose x part is mirrored by the x scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jitan : MonoBehaviour
{

    public GameObject bullet;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Attack());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Attack()
    {
        for (int i = 0; i < 3; i++)
        {
            Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            GameObject shot  = Instantiate(bullet, this.transform.position, rotation);


            // Integer ranges exclude the top value: x is -20 to 19 before mirroring and y is 4 to
            // 29, so shots always go upward.
            shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-20, 20) * transform.localScale.x, Random.Range(4, 30)), ForceMode2D.Impulse);
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(Attack());
    }
}
