/*
 * A stationary shooter that adds itself to the EnemyAmount count in Awake and fires two bullets
 * every 1.5 s. Bullet, Magic and Melee triggers lower Hp. When Hp reaches zero it lowers the count
 * again, leaves a Body and destroys its parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class youjidui3 : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public GameObject Bullet;
    public AudioSource HurtSound;
    public AudioSource ShootSound;
    public Transform FirePoint;
    SpriteRenderer Sr;
    Color OriginalColor;


    // Start is called before the first frame update
    void Start()
    {
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        StartCoroutine(Attack());

    }

    private void Awake()
    {
        // Awake runs before Start, so the count rises as soon as the object is created, matching
        // the decrement on death.
        GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount++;
    }
    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            Instantiate(Body, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
            // Destroying the parent also removes this object with it.
            Destroy(transform.parent.gameObject);
        }



    }

    void FixedUpdate()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp--;
            HurtSound.Play();
            FlashColor();
        }

        if (other.gameObject.CompareTag("Magic"))
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }

        if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }
    }

    void FlashColor()
    {
        Sr.color = Color.red;
        Invoke("ResetColor", 0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(0.75f);
        ShootSound.Play();
        //shoot
        Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        // Each shot gets a random spin and an impulse of 8 to 29 on both axes, with x mirrored by
        // the x scale, so bullets arc upward toward the facing side.
        Instantiate(Bullet, FirePoint.position, rotation).GetComponent< Rigidbody2D >().AddForce(new Vector2(Random.Range(8, 30) * transform.localScale.x, Random.Range(8, 30)), ForceMode2D.Impulse);


        rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        Instantiate(Bullet, FirePoint.position, rotation).GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(8, 30) * transform.localScale.x, Random.Range(8, 30)), ForceMode2D.Impulse);
        // Two 0.75 s waits per cycle give one pair of shots every 1.5 s, and restarting the
        // coroutine repeats this until the object is gone.
        yield return new WaitForSeconds(0.75f);
        StartCoroutine(Attack());
    }
}
