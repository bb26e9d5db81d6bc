/*
 * Runs an enemy placed under a parent object whose x scale flips its walking direction. It walks
 * while Attacking is false; once Attacking is raised, it holds a four-second attack animation
 * during which it does not move. Hits lower Hp and flash the sprite, with no knockback. On death,
 * Update decrements the shared enemy counter, spawns a body mirrored to the parent's facing and
 * destroys the parent together with this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shield : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;

    public AudioSource HurtSound;

    public bool Attacking;

    Animator myanim;

    SpriteRenderer Sr;
    Color OriginalColor;

    Rigidbody2D myrb;

    bool AttackRunning;

    // Start is called before the first frame update
    void Start()
    {
        myanim = GetComponent<Animator>();
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        // Sets scale 1.4 regardless of scene setup, so walking speed is Speed times 1.4 and the
        // body later keeps 1.4 on y.
        transform.localScale = new Vector3(1.4f, 1.4f, 1f);
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -= 1;
            // This exact float comparison means only a parent scaled to exactly -1 mirrors the
            // body, giving it -1.4 instead of 1.4 on x.
            if (transform.parent.localScale.x == -1)
            {
                GameObject body = Instantiate(Body, transform.position, Quaternion.identity);
                body.transform.localScale = new Vector3(transform.localScale.x * -1, 1.4f, 1f);
            }
            else
            {
                GameObject body = Instantiate(Body, transform.position, Quaternion.identity);
                body.transform.localScale = new Vector3(transform.localScale.x, 1.4f, 1f);
            }
            // Destroying the parent also removes this child object.
            Destroy(transform.parent.gameObject);
        }

    }

    private void FixedUpdate()
    {
        if (!Attacking && !AttackRunning)
        {
            myanim.SetBool("Attacking", false);
            move();
        }
        else
        {
            if (!AttackRunning)
            {
                AttackRunning = true;
                StartCoroutine(Attack());
            }
        }

    }
    void move()
    {
        // With the parent at x = -1 and its own x at 1.4, Speed 2 moves -2.8 units per second; an
        // unflipped parent gives +2.8.
        if (transform.parent.localScale.x == -1)
        {
            transform.position = new Vector2(transform.position.x + -Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
        }
        else
        {
            transform.position = new Vector2(transform.position.x + Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //选择到一个物体的标签是Bullet（子弹）
        if (other.gameObject.CompareTag("Bullet"))
        {

            Hp -= 1;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            // Magic deals four times its Damage here, so Damage 2 removes 8 Hp.
            Hp -= other.GetComponent<MagicExplode>().Damage * 4;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Melee"))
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
        myanim.SetBool("Attacking", true);
        // The attack only holds the animation; while AttackRunning is true, FixedUpdate neither
        // moves nor starts another attack.
        yield return new WaitForSeconds(4f);
        AttackRunning = false;
        myanim.SetBool("Attacking", false);
    }
}
