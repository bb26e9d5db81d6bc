/*
 * Corpse that is tossed on spawn and blinks red for 1.5 s (15 cycles of 0.05 s red and 0.05 s
 * normal). It then spawns the Explosion prefab at half opacity and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionBUGBody : MonoBehaviour
{
    // Start is called before the first frame update

    private Rigidbody2D myrb;

    public GameObject Explosion;

    SpriteRenderer Sr;
    Color OriginalColor;

    void Start()
    {
        Sr = this.GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        myrb= this.GetComponent<Rigidbody2D>();
        // The two negations cancel, so the horizontal push follows the sign of localScale.x.
        myrb.AddForce(new Vector2(-Random.Range(10,4)*-this.transform.localScale.x,Random.Range(3,10)), ForceMode2D.Impulse);
        StartCoroutine(Explode());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Explode()
    {
        for(int i=0;i<15;i++)
        {
            Sr.color = Color.red;
            yield return new WaitForSeconds(0.05f);
            Sr.color = OriginalColor;
            yield return new WaitForSeconds(0.05f);
        }

        // The loop ends on OriginalColor, so the explosion gets the body's normal color with alpha
        // 0.5.
        Color MyColor = this.GetComponent<SpriteRenderer>().color;
        MyColor.a = 0.5f;
        GameObject ge=Instantiate(Explosion, this.transform.position, Quaternion.identity);
        ge.GetComponent<SpriteRenderer>().color = MyColor;
        Destroy(this.gameObject);
     

    }



}
