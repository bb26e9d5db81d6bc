/*
 * Runs a boss enemy that cycles through a fixed order of attack coroutines. Update calls
 * StateChange every frame, but a new coroutine starts only after the previous one clears Attacking
 * at its end. The coroutines share the Moving flag with FixedUpdate for walking, and they set the
 * Animator's State integer for visuals. Trigger hits lower Hp, and Update turns Hp at or below
 * zero into a death: it updates the enemy counter, changes the music, and spawns a body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class W : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public GameObject Bullet;
    public GameObject TNT;
    public GameObject Grenade;
    public GameObject BGMcontroll;
    public Transform FirePoint;

    public AudioSource HurtSound;
    public AudioSource FireSound;
    public AudioSource StartS;
    public AudioSource SurpriseS;
    public AudioSource BigpriceS;
    public AudioSource BangS;
    public AudioSource CountS;
    public AudioSource ZeroS;

    public Slider HpBar;

    private SpriteRenderer Sr;
    private Color OriginalColor;

    private  Rigidbody2D myrb;
    private Animator myanim;

    /// <summary>
    /// Index of the next attack to start; it runs from 0 to 6 and is wrapped back to 0 by
    /// StateChange.
    /// </summary>
    private int State;
    private bool Attacking;
    private bool Moving;
    // Start is called before the first frame update
    void Start()
    {
        Moving = false;
        Attacking = false;
        State = 0;
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        myanim = GetComponent<Animator>();
        OriginalColor = Sr.color;
    }
    /// <summary>
    /// Awake runs before Start, so the music switch and start sound fire as soon as the boss object
    /// is loaded.
    /// </summary>
    private void Awake()
    {
        BGMcontroll.GetComponent<BGMControll>().BGMchange(3);
        StartS.Play();
    }

    // Update is called once per frame
    void Update()
    {
        HpBar.value = Hp;
        StateChange();
        if(Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -= 1;
            BGMcontroll.GetComponent<BGMControll>().BGMchange(4);
            // The body copies the boss's current scale, so it faces the same way the boss last
            // faced.
            Instantiate(Body, transform.position , Quaternion.identity).transform.localScale = this.transform.localScale;         
            Destroy(this.gameObject);
            
        }
    }

    /// <summary>
    /// In FixedUpdate, Time.deltaTime returns the fixed timestep, so move advances 4 units per
    /// second of game time.
    /// </summary>
    private void FixedUpdate()
    {
        if (Moving)
        {
            move();
        }
    }

    //switch
    void StateChange()
    {
        // Setting Attacking here and clearing it only at the end of each coroutine keeps attacks
        // from overlapping. The order is Attack1, 2, 3, 4, 5, then Attack1 again. After State 5
        // the counter reaches 6, and the next call resets it to 0.
        if (!Attacking)
        { 
            Attacking = true;
            if (State == 6)
            {
                State = 0;
            }
            if (State == 0)
            {
                StartCoroutine(Attack1());
            }
            if (State == 1)
            {
                StartCoroutine(Attack2());
            }
            if (State == 2)
            {
                StartCoroutine(Attack3());
            }
            if (State == 3)
            {
                StartCoroutine(Attack4());
            }
            if (State == 4)
            {
                StartCoroutine(Attack5());
            }
            if (State == 5)
            {
                StartCoroutine(Attack1());
            }
            State++;     
        }

    }
    //更改朝向移动
    void move()
    {
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        // localScale.x is +1 or -1 from the facing check above, so the boss walks toward the
        // player.
        transform.position = new Vector2(transform.position.x + 4f*transform.localScale.x * Time.deltaTime, transform.position.y);
    }
    
    //State机
    IEnumerator Attack1()
    {
        myanim.SetInteger("State", 1);
        Moving = true;
        // Walks for 2 seconds, then stops and lets the next attack begin.
        yield return new WaitForSeconds(2f);
        myanim.SetInteger("State", 0);
        Moving = false;
        Attacking = false;
    }
    //射击攻击
    IEnumerator Attack2()
    {
        myanim.SetInteger("State", 2);
        // Fires three bursts of three shots each, 0.2 seconds apart, with 0.7 seconds between
        // bursts, for about 3.9 seconds in total. The boss turns to face the player before every
        // shot.
        for (int i = 0; i < 3; i++)
        {
            for (int k = 0; k < 3; k++)
            {
                yield return new WaitForSeconds(0.2f);
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                FireSound.Play();
                Vector2 direction = GameObject.Find("EXUSIAI").transform.position - FirePoint.position;
                // Rotates the prefab's up axis onto the vector to the player, so a bullet that
                // moves along its up direction heads at the player.
                Quaternion rotation = Quaternion.FromToRotation(Vector3.up, direction);
                Instantiate(Bullet, FirePoint.position, rotation);
            }
            yield return new WaitForSeconds(0.7f);
        }
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //跳跃投弹
    IEnumerator Attack3()
    {
        BigpriceS.Play();      
        for (int i = 0; i < 2; i++)
        {
            
            // The impulse's x is opposite to the facing, so each jump moves up and away from the
            // player.
            myrb.AddForce(new Vector2(-4f * this.transform.localScale.x, 20), ForceMode2D.Impulse);
            for (int j = 0; j < 2; j++)
            {
                yield return new WaitForSeconds(0.45f);
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                for (int c = 0;c<6;c++)
                {
                    Quaternion Angle = Quaternion.Euler(0, 0, Random.Range(0, 360));
                    GameObject Area = Instantiate(Grenade, transform.position, Angle);
                    // The sideways force grows with c: 0, 8, 16, 24, 32 and 40, times the facing.
                    // This spreads the six grenades from straight up to far ahead.
                    Area.GetComponent<Rigidbody2D>().AddForce(new Vector2(8 * c * this.transform.localScale.x, 15), ForceMode2D.Impulse);
                }
            }
            yield return new WaitForSeconds(1.5f);
            myrb.AddForce(new Vector2(-4f * this.transform.localScale.x, 20), ForceMode2D.Impulse);
            for (int a = 0; a < 3; a++)
            {
                yield return new WaitForSeconds(0.1f);
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                Vector2 direction = GameObject.Find("EXUSIAI").transform.position - this.transform.position;
                for (int k = 0;k<3;k++)
                {
                    FireSound.Play();
                    Quaternion rotation = Quaternion.FromToRotation(Vector3.up, direction);
                    // Fans each volley into three shots at -25, 0 and +25 degrees around the aim.
                    // The aim is measured from the boss's centre, while the shots spawn at
                    // FirePoint.
                    rotation = Quaternion.Euler(rotation.eulerAngles.x, rotation.eulerAngles.y, rotation.eulerAngles.z - 25+25*k);
                    Instantiate(Bullet, FirePoint.position, rotation);
                }                
            }
            yield return new WaitForSeconds(1.5f);
          
        }
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //多携弹攻击
    IEnumerator Attack4()
    {
        myanim.SetInteger("State", 6);
        for (int i = 0; i < 5; i++)
        {
            // Five forward hops, each taking about 1 second.
            myrb.AddForce(new Vector2(2f*this.transform.localScale.x, 10), ForceMode2D.Impulse);
            yield return new WaitForSeconds(0.5f);
            if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            for (int j = 0; j < 5; j++)
            {
                Quaternion Angle = Quaternion.Euler(0,0,Random.Range(0,360));
                GameObject Area = Instantiate(Grenade, transform.position, Angle);
                // Random.Range with int arguments excludes the maximum, so these far throws get x
                // from 2 to 29 and y from 20 to 29.
                Area.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(2, 30) * this.transform.localScale.x, Random.Range(20, 30)), ForceMode2D.Impulse);
            }
            for (int j = 0; j < 5; j++)
            {
                Quaternion Angle = Quaternion.Euler(0, 0, Random.Range(0, 360));
                GameObject Area = Instantiate(Grenade, transform.position, Angle);
                // The second group of five lands closer, with x and y each from 1 to 14.
                Area.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(1, 15) * this.transform.localScale.x, Random.Range(1, 15)), ForceMode2D.Impulse);
            }
            yield return new WaitForSeconds(0.5f);
        }
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //诱导TNT
    IEnumerator Attack5()
    {
        // Always faces right for this attack, whatever the player's position.
        transform.localScale = new Vector3(1, 1, 1);
        myanim.SetInteger("State", 5);
        SurpriseS.Play();
        yield return new WaitForSeconds(2f);
        myanim.SetInteger("State", 7);
        CountS.Play();
        for (int i = 0; i < 5; i++)
        {
            // The five TNT spawn at fixed world positions, x 1320, 1336, 1352, 1368 and 1384 with
            // y 7.96, not relative to the boss.
            Instantiate(TNT, new Vector2(1320+16*i,7.96f),Quaternion.identity);
        }
        yield return new WaitForSeconds(1f);
        CountS.Play();
        myanim.SetInteger("State", 8);
        yield return new WaitForSeconds(1f);
        CountS.Play();
        myanim.SetInteger("State", 9);
        yield return new WaitForSeconds(1f);
        CountS.Play();
        myanim.SetInteger("State", 10);
        ZeroS.Play();
        BangS.Play();
        yield return new WaitForSeconds(1f);
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(2f);
        // The attack lasts 8 seconds in all. The countdown animation states step from 7 to 10, one
        // second apart.
        Attacking = false;
    }
    //碰撞伤害
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
            HurtSound.Play();
            FlashColor();
        }
        // Non-skill magic deals its own Damage value, while skill magic (next check) always deals
        // a flat 1.
        if (other.gameObject.CompareTag("Magic")&&(!other.GetComponent<MagicExplode>().IsSkill))
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        if(other.gameObject.CompareTag("Magic") && other.GetComponent<MagicExplode>().IsSkill)
        {
            Hp -= 1;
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
    //闪红
    void FlashColor()
    {
        Sr.color = Color.red;
        // OriginalColor is captured in Start, so the red flash returns to the sprite's starting
        // color after 0.1 seconds.
        Invoke("ResetColor", 0.1f);
    }
    void ResetColor()
    {
        Sr.color = OriginalColor;
    }
}
