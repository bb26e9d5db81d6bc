/*
 * Walking enemy that attacks on a timer rather than on detection. After each 1.5 s countdown it
 * stops and throws two Bullet prefabs from FirePoint with random spin and a random forward and
 * upward impulse, then walks again. Attacking works here as an internal busy flag. FixedUpdate
 * raises it, and the Attack coroutine clears it and refills the timer, so the two must stay
 * paired. Tagged trigger hits reduce Hp with knockback and a red flash. Update handles death
 * through the EnemyAmount counter and a Body corpse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyThrow : MonoBehaviour
{

    public int Hp;
    public float Speed;

    public GameObject Body;

    public GameObject Bullet;

    public AudioSource HurtSound;
    public AudioSource ShootSound;

    public bool Attacking;
    /// <summary>
    /// Starts at 1.5 and falls from the first physics step, so the first volley also comes 1.5 s
    /// after the enemy appears.
    /// </summary>
    float AttackTimer = 1.5f;

    public Transform FirePoint;

    private Animator myanim;
    SpriteRenderer Sr;

    Color OriginalColor;

    private Rigidbody2D myrb;

    // Start is called before the first frame update
    void Start()
    {

        myanim = this.GetComponent<Animator>();
        myrb = this.GetComponent<Rigidbody2D>();
        Sr = this.GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;


    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            GameObject dead = Instantiate(Body, this.transform.position, Quaternion.identity);
            dead.transform.localScale = this.transform.localScale;
            Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        // The timer keeps falling while the coroutine runs. The Attacking check, not the timer, is
        // what prevents a second overlapping volley.
        AttackTimer -= Time.deltaTime;

        if (AttackTimer <= 0 && Attacking == false)
        {
            myanim.SetBool("Attacking", true);
            Attacking = true;

            // Attacking is already true here, so the walking block below is skipped in this same
            // step.
            StartCoroutine(Attack());

        }

        if (!Attacking)
        {
            myanim.SetBool("Attacking", false);
            move();
        }

    }


    private void move()
    {
        // Walks in the direction of localScale.x. Nothing in this class changes the scale.
        this.transform.position = new Vector2(this.transform.position.x + Speed * this.transform.localScale.x * Time.deltaTime, this.transform.position.y);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
            if (other.gameObject.transform.position.x < this.transform.position.x)
            {
                myrb.AddForce(new Vector2(2, 0), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-2, 0), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            if (other.gameObject.transform.position.x < this.transform.position.x)
            {
                myrb.AddForce(new Vector2(4, 0), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-4, 0), ForceMode2D.Impulse);
            }

            HurtSound.Play();
            FlashColor();

        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            if (other.gameObject.transform.position.x < this.transform.position.x)
            {
                myrb.AddForce(new Vector2(10, 0), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-10, 0), ForceMode2D.Impulse);
            }

            HurtSound.Play();
            FlashColor();

        }


    }
    private void FlashColor()
    {
        Sr.color = Color.red; // 设置为红色
        Invoke("ResetColor", 0.1f); // 0.1秒后恢复颜色
    }
    private void ResetColor()
    {
        Sr.color = OriginalColor; // 恢复原始颜色
    }


    IEnumerator Attack()
    {
        for (int i = 0; i < 2; i++)
        {
            yield return new WaitForSeconds(0.2f);


            ShootSound.Play();
            // Integer Random.Range excludes its maximum, so the spin is 0 to 359 degrees and each
            // impulse component is 8 to 17.
            var rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
            GameObject Ge = Instantiate(Bullet, FirePoint.position, rotation);
            Rigidbody2D Ger = Ge.GetComponent<Rigidbody2D>();
            // x is multiplied by localScale.x so the throw goes forward. A roll of 12 with scale
            // -1 gives an x impulse of -12.
            Ger.AddForce(new Vector2(Random.Range(8, 18) * this.transform.localScale.x, Random.Range(8, 18)), ForceMode2D.Impulse);

        }

        // Two 0.2 s waits plus this one make each volley last about 0.6 s before walking resumes
        // and the 1.5 s countdown restarts.
        yield return new WaitForSeconds(0.2f);
        Attacking = false;
        AttackTimer = 1.5f;
    }




}
