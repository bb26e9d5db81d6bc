/*
 * Enemy that walks until IceBladeDetect reports the player, then winds up and casts a line of
 * IceGSpike prefabs along the ground. FixedUpdate runs a walk, prepare and attack cycle. Three
 * flags drive it: Preparing from the detector, a latched copy of that flag, and Attacking, which
 * Prepare raises. Two counters make sure each coroutine starts once per cycle, and Attack clears
 * all of this state when it ends. Hits reduce Hp and flash it red. Death decrements the
 * EnemyAmount counter and leaves a Body corpse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceBlade : MonoBehaviour
{
    public GameObject IceGSpike;
    public GameObject Body;
    public bool Preparing;
    private bool Attacking;
    /// <summary>
    /// Latched copy of Preparing. Once set, it stays true until Attack ends, so a player who leaves
    /// the detector mid wind-up does not cancel the attack.
    /// </summary>
    private bool TruePreparing;

    public int Hp;
    public float Speed;

    public AudioSource HurtSound;
    public AudioSource SlashSound;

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

    /// <summary>
    /// Zero means the matching coroutine may start. FixedUpdate runs every physics step, so without
    /// these counters Prepare or Attack would restart on each step.
    /// </summary>
    private int prepareCount;
    private int attackCount;
    private void FixedUpdate()
    {
        if (Preparing)
        {
            TruePreparing = true;
        }


        if (Attacking == false && TruePreparing == false)
        {
            myanim.SetBool("Preparing", false);
            move();

        }
        else if (Attacking == false)
        {
            if (prepareCount == 0)
            {
                prepareCount += 1;
                myanim.SetBool("Preparing", true);
                StartCoroutine(Prepare());
            }

        }
        else
        {
            if (attackCount == 0)
            {
                attackCount += 1;
                StartCoroutine(Attack());
            }
        }
    }
    IEnumerator Attack()
    {
        SlashSound.Play();

        for (int i = 0; i < 20; i++)
        {
            // Spike i lands i units ahead in the facing direction and 2 units below the center, so
            // the 20 spikes cover offsets 0 to 19. Each yield waits at least a frame, so the
            // spikes appear one after another.
            Instantiate(IceGSpike, new Vector3(this.transform.position.x + i * this.transform.localScale.x, this.transform.position.y - 2f, this.transform.position.z), Quaternion.identity);

            yield return new WaitForSeconds(0.01f);
        }
        Attacking = false;
        TruePreparing = false;
        // Once everything is cleared, a player still inside the detector re-latches TruePreparing
        // on the next step, and a new wind-up begins at once.
        prepareCount = 0;
        attackCount = 0;
        myanim.SetBool("Attacking", false);
    }


    private void move()
    {
        this.transform.position = new Vector2(this.transform.position.x + Speed * this.transform.localScale.x * Time.deltaTime, this.transform.position.y);
    }

    IEnumerator Prepare()
    {
        // Faces the player before and again after the 1 s wind-up, so the spike line follows a
        // player who crossed sides during the wait.
        if (this.transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
        }
        yield return new WaitForSeconds(1f);
        if (this.transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(-1, 1, 1);
        }


        Attacking = true;
        myanim.SetBool("Attacking", true);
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
            // Unlike bullet and magic hits, melee damage applies no knockback here.
            Hp -= other.GetComponent<NSlash>().Damage;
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



}
