/*
 * An enemy that walks toward the object named EXUSIAI and, once within 2 units horizontally,
 * stops, drops under gravity, rises again and resumes the chase. move detects the range and starts
 * Attack1, whose waits drive the moving and raising flags that FixedUpdate reads. Bullet, Magic
 * and Melee triggers lower Hp; at zero it lowers the EnemyAmount count, leaves a Body facing the
 * same way and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class youjidui2 : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public AudioSource HurtSound;

    SpriteRenderer Sr;
    Color OriginalColor;
    Rigidbody2D myrb;

    Animator myanim;

    bool moving;
    bool raising;

    // Start is called before the first frame update
    void Start()
    {
        raising = false;
        moving = true;
        myanim = GetComponent<Animator>();
        myrb = gameObject.GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {


        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            Instantiate(Body, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
       if(moving)
        { 
        move();
        }

        if (raising)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y + 10 * Time.deltaTime);
        }
    }

    void move()
    {
        if(transform.position.x > GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }

        transform.position = new Vector2(transform.position.x + Speed * transform.localScale.x * Time.deltaTime, transform.position.y);

        // Example: the enemy at x = 11.5 and the target at x = 10 give a difference of 1.5, inside
        // -2 to 2, so it stops. Clearing moving here keeps Attack1 from starting again on later
        // steps.
        if (transform.position.x - GameObject.Find("EXUSIAI").transform.position.x >= -2 && transform.position.x - GameObject.Find("EXUSIAI").transform.position.x <= 2)
        {
            moving = false;
            myanim.SetBool("Dropping", true);
            myrb.velocity = new Vector2(0, -10);
            myrb.gravityScale = 5;

            StartCoroutine(Attack1());

        }

    }

    /// <summary>
    /// After 2 s the drop ends and gravity is switched off. The body then rises at 10 units per
    /// second for 1.2 s, about 12 units, before walking resumes.
    /// </summary>
    IEnumerator Attack1()
    {
        yield return new WaitForSeconds(2);
        myanim.SetBool("Dropping", false);
        myrb.gravityScale = 0;
        raising = true;

        yield return new WaitForSeconds(1.2f);
        raising = false;
        moving = true;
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
}
