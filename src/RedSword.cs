/*
 * Runs a melee enemy that walks in the direction of its scale until a detection trigger sets
 * Preparing. It then latches TruePreparing, turns toward the object named EXUSIAI, waits a second
 * and dashes past it at 25 units per second. Bullet and Magic hits deal damage only during the
 * dash; otherwise a slash effect and a block sound play. Melee hits always deal damage.
 * PrepareCount and ChangeCount keep each coroutine to one start per cycle, and ChangeState clears
 * the cycle state a second after the dash ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedSword : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public GameObject Slash;
    public AudioSource HurtSound;
    public AudioSource DefenseSound;
    public bool Attacking;
    public bool Preparing;
    public bool TruePreparing;
    Animator myanim;
    float DashDistance;
    private SpriteRenderer Sr;
    private Color OriginalColor;
    /// <summary>
    /// Set to 1 when Prepare starts, so FixedUpdate does not start it again; cleared by
    /// ChangeState.
    /// </summary>
    int PrepareCount;
    Rigidbody2D myrb;
    /// <summary>
    /// Distance to the player recorded at the end of Prepare; the dash covers Distance + 3 units.
    /// </summary>
    float Distance;
    Transform PlayerRecord;
    int ChangeCount;
    // Start is called before the first frame update
    void Start()
    {
        myanim = GetComponent<Animator>();
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            // Decrements the shared enemy count on the object found by name, then leaves a body
            // that faces the same way.
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount-=1;
            Instantiate(Body, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        // TruePreparing stays set after Preparing clears, so an attack cycle that has started
        // finishes even if the player leaves the detection area.
        if (Preparing)
        {
            TruePreparing = true;
        }
        if (!Attacking && !TruePreparing)
        {
            myanim.SetBool("Preparing", false);
            move();
        }
        else if (!Attacking)
        {
            if (PrepareCount == 0)
            {
                PrepareCount++;
                myanim.SetBool("Preparing", true);
                StartCoroutine(Prepare());
            }
        }
        else
        {
            Attack();
        }
    }

    void move()
    {
        // The sign of localScale.x gives the walking direction.
        transform.position = new Vector2(transform.position.x +  Speed*transform.localScale.x*Time.deltaTime, transform.position.y);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Bullet"))
        {
           // Outside a dash, bullets are blocked: a slash appears at the bullet with a random
           // rotation below 180 degrees, and no damage is taken.
           if(Attacking)
            {
                Hp-=1;
                if (other.gameObject.transform.position.x < transform.position.x)
                {
                    // Knockback pushes the enemy away from the side the hit came from.
                    myrb.AddForce(new Vector2(2f, 0), ForceMode2D.Impulse);
                }
                else
                {
                    myrb.AddForce(new Vector2(-2f, 0), ForceMode2D.Impulse);
                }
                HurtSound.Play();
                FlashColor();
            }
            else
            {
                Quaternion quaternion = Quaternion.Euler(0, 0, Random.Range(0, 180));
                Instantiate(Slash, other.gameObject.transform.position, quaternion);
                DefenseSound.Play();
            }
        }
        else if(other.gameObject.CompareTag("Magic"))
        {
            if(Attacking)
            {
                Hp-=other.GetComponent<MagicExplode>().Damage;
                if (other.gameObject.transform.position.x < transform.position.x)
                {
                    myrb.AddForce(new Vector2(4f, 0), ForceMode2D.Impulse);
                }
                else
                {
                    myrb.AddForce(new Vector2(-4f, 0), ForceMode2D.Impulse);
                }
                HurtSound.Play();
                FlashColor();
            }
            else
            {
                Quaternion quaternion = Quaternion.Euler(0, 0, Random.Range(0, 180));
                Instantiate(Slash, other.gameObject.transform.position, quaternion);
                DefenseSound.Play();
            }
        }

        else if(other.gameObject.CompareTag("Melee"))
        {
            // Melee damage applies in any state.
            Hp-=other.GetComponent<NSlash>().Damage;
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

    IEnumerator Prepare()
    {
        // Faces the player both before and after the one second wait, so the dash uses the later
        // position.
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        yield return new WaitForSeconds(1);    //暂停协程
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        PlayerRecord=GameObject.Find("EXUSIAI").transform;
        Distance=Vector3.Distance(transform.position, PlayerRecord.position);
        Attacking = true;
        myanim.SetBool("Attacking", true);
    }

    void Attack()
    {
        // With Distance 5 the dash continues until DashDistance passes 8, about 0.32 seconds at 25
        // units per second.
        DashDistance += 25 * Time.deltaTime;
        if (Distance + 3 > DashDistance)
        {
            transform.position = new Vector2(transform.position.x + 25 * transform.localScale.x * Time.deltaTime, transform.position.y);
        }
        else
        {
            if (ChangeCount == 0)
            {
                ChangeCount++;
                StartCoroutine(ChangeState());
            }
        }
    }
    IEnumerator ChangeState()
    {
        // The enemy pauses for one second after the dash before it can walk and prepare again.
        yield return new WaitForSeconds(1);    //暂停协程
        Attacking = false;
        TruePreparing = false;
        PrepareCount = 0;
        DashDistance = 0;
        ChangeCount = 0;
        myanim.SetBool("Attacking", false);
    }
}
