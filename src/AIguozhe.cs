/*
 * Runs a two-phase boss: each frame it syncs the health slider, starts the next attack coroutine
 * when none is running, and handles death. StateChange walks State through a fixed cycle, and each
 * coroutine sets the animator "State", raises the Moving or Rushing flags or the hitbox that
 * FixedUpdate and the collider act on, then clears Attacking so the next attack can start. At Hp
 * 3000 or below the cycle switches to a longer second-phase list, and at 0 the object is swapped
 * for Body. Incoming triggers subtract damage and flash the sprite red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIguozhe : MonoBehaviour
{
    /// <summary>
    /// Health: drives the slider, the phase switch at 3000 and death at 0 or below.
    /// </summary>
    public int Hp;
    public float Speed;

    public GameObject Body;
    
    public GameObject BGMcontroll;
    
    public GameObject Spear;

    /// <summary>
    /// Prefab for the arcing bullets fired in Attack4, Attack6 and Rest; each clone needs a
    /// Rigidbody2D because an impulse is added to it.
    /// </summary>
    public GameObject ABbullet;
    
    /// <summary>
    /// Prefab spawned in rings by Roar; the rotation it is created with sets its flight direction.
    /// </summary>
    public GameObject ALbullet;

    public GameObject Warn;

    private SpriteRenderer Sr;

    /// <summary>
    /// Sprite color captured in Start; ResetColor always returns to this, so overlapping flashes
    /// end on the original color.
    /// </summary>
    private Color OriginalColor;

    public AudioSource HurtSound;
    public AudioSource FireSound;

    public Slider HpBar;

    private Rigidbody2D myrb;

    private Animator myanim;
    
    /// <summary>
    /// Hitbox of the single strike; Attack2 turns it on for 0.2 seconds.
    /// </summary>
    private PolygonCollider2D mypoly;

    /// <summary>
    /// Index into the current phase's attack cycle; StateChange reads it, starts the matching
    /// coroutine, then increments it.
    /// </summary>
    private int State;

    /// <summary>
    /// Second-phase flag; once set it is never cleared.
    /// </summary>
    private bool Second ;

    /// <summary>
    /// True while an attack coroutine runs; StateChange starts nothing new until that coroutine
    /// clears it, so attacks never overlap.
    /// </summary>
    private bool Attacking;

    /// <summary>
    /// Set by Attack1 and read each physics step by FixedUpdate to call move.
    /// </summary>
    private bool Moving ;
    
    /// <summary>
    /// Set by Attack3 during its dash; FixedUpdate calls Rush while it is true.
    /// </summary>
    private bool Rushing;

    // Start is called before the first frame update
    void Start()
    {
        Moving = false;
        Attacking = false;
        Rushing = false;
        State = 0;
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        myanim = GetComponent<Animator>();
        mypoly = GetComponent<PolygonCollider2D>();
        OriginalColor = Sr.color;
    }

    /// <summary>
    /// Awake runs before Start, so the first-phase music is requested as soon as the boss object is
    /// activated.
    /// </summary>
    private void Awake()
    {
        // 播放一阶段BGM
        BGMcontroll.GetComponent<BGMControll>().BGMchange(8);
    }

    // Update is called once per frame
    void Update()
    {
        HpBar.value = Hp;
        // Running coroutines are not stopped by the phase switch below; the current attack
        // finishes and clears Attacking before the second-phase cycle begins.
        StateChange();
        if (!Second && Hp <= 3000)
        {
            Second = true;
            // Resetting to 0 makes the second phase open with Rest; the wrap in StateChange goes
            // back to 1, so Rest runs only once.
            State = 0;
        }
        // Destroy takes effect at the end of the frame, so this block runs once; Body takes the
        // boss's position and facing.
        if (Hp <= 0)
        {
            BGMcontroll.GetComponent<BGMControll>().BGMchange(6);
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -- ;
            Body.SetActive(true);
            Body.transform.position = transform.position;
            Body.transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so move and Rush advance at a
    /// steady rate in units per second.
    /// </summary>
    private void FixedUpdate() 
    {
        if (Moving)
        {
            move();
        }
        if (Rushing)
        {
            Rush();
        }
    }

    //判断要启用的协程
    private void StateChange()
    {
        if (!Attacking)
        {
            Attacking = true;
            if (!Second)
            {
                // First phase: State 0 to 3 start Attack1 to Attack4 in turn; after 3 the
                // increment gives 4, which is wrapped to 0 here on the next call.
                if (State == 4)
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
                State++;
            }
            else
            {
                // Second phase runs Roar, Attack1, Attack2, Attack3, Attack5, Attack6, Attack5 for
                // States 1 to 7. Example: State 7 starts Attack5 and becomes 8, and the next call
                // resets it to 1 and starts Roar.
                if (State == 8)
                {
                    State = 1;
                }
                if (State == 0)
                {
                    StartCoroutine(Rest());
                }
                if (State == 1)
                {
                    StartCoroutine(Roar());
                }
                if (State == 2)
                {
                    StartCoroutine(Attack1());
                }
                if (State == 3)
                {
                    StartCoroutine(Attack2());
                }
                if (State == 4)
                {
                    StartCoroutine(Attack3());
                }
                if (State == 5)
                {
                    StartCoroutine(Attack5());
                }
                if (State == 6)
                {
                    StartCoroutine(Attack6());
                }
                if (State == 7)
                {
                    StartCoroutine(Attack5());
                }
                State ++ ;
            }
        }
    }

    //移动
    private void move()
    {
        // Turns toward the object named EXUSIAI each step by setting the scale's x to 1 or -1;
        // that sign also gives the direction of travel at 4 units per second.
        if(transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        transform.position = new Vector2(transform.position.x + 4 * transform.localScale.x * Time.deltaTime, transform.position.y);
    }
    //高速移动，用于冲撞技能
    private void Rush()
    {
        // No re-aim here: the facing set at the start of Attack3 is kept, so the dash goes
        // straight for 2.5 seconds, about 87.5 units at 35 units per second.
        transform.position = new Vector2(transform.position.x + 35 * transform.localScale.x * Time.deltaTime, transform.position.y);
    }
    #region 各种技能
    //追踪移动
    private IEnumerator Attack1()
    {
        // Chases the target for 5 seconds; the phase only changes the animation, 1 or 2.
        if (!Second)
        {
            myanim.SetInteger("State", 1);
        }
        else
        {
            myanim.SetInteger("State", 2);
        }
        Moving = true;
        yield return new WaitForSeconds(5);
        myanim.SetInteger("State", 0);
        Moving = false;
        Attacking = false;
    }
    //单击
    private IEnumerator Attack2()
    {
        myanim.SetInteger("State", 3);
        // The hitbox opens 0.49 seconds into the animation and closes 0.2 seconds later, so damage
        // only lands in that window.
        yield return new WaitForSeconds(0.49f);
        mypoly.enabled = true;
        yield return new WaitForSeconds(0.2f);
        mypoly.enabled = false;
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //冲撞
    private IEnumerator Attack3()
    {
        // Faces the target once before a 0.5-second windup; Rush keeps this facing.
        if(transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        myanim.SetInteger("State", 4);
        yield return new WaitForSeconds(0.5f);
        myanim.SetInteger("State", 5);
        Rushing = true;
        yield return new WaitForSeconds(2.5f);
        Rushing = false;
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //爆炸弹
    private IEnumerator Attack4()
    {
        if(transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        myanim.SetInteger("State", 6);
        yield return new WaitForSeconds(0.5f);
        // The target position is captured here, so the warning and the 5 bullets land where the
        // target stood, even if it moves during the 0.5-second wait.
        Vector2 pos = GameObject.Find("EXUSIAI").transform.position;
        Instantiate(Warn, pos, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        FireSound.Play();
        for (int i = 0 ; i < 5 ; i++)
        {
            GameObject Bullet = Instantiate(ABbullet, new Vector2(pos.x, -158.7f ), Quaternion.identity);
            // Integer Random.Range excludes the upper bound: the x impulse is -20 to 19, mirrored
            // by facing, and the y impulse is 4 to 29.
            Bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-20, 20) * transform.localScale.x, Random.Range(4,30)), ForceMode2D.Impulse);
        }
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(0.5f);
        Attacking = false;
    }
    //狂暴弹幕
    private IEnumerator Rest()
    {
        myanim.SetInteger("State", 7);
        yield return new WaitForSeconds(0.5f);
        myanim.SetInteger("State", 8);
        // Four volleys of 10 bullets from the boss's own position, one second apart, 40 in all;
        // about 5 seconds with the waits.
        for (int j = 0; j < 4; j++)
        {
            for (int i = 0 ; i < 10 ; i++)
            {
                GameObject Bullet = Instantiate(ABbullet, transform.position, Quaternion.identity);
                Bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-40, 40) * transform.localScale.x, Random.Range(4,50)), ForceMode2D.Impulse);
            }
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.5f);
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //嚎叫
    private IEnumerator Roar()
    {
        myanim.SetInteger("State", 9);
        for (int j = 0; j < 4; j++)
        {
            // 24 bullets rotated in 15-degree steps make a full 360-degree ring; four rings are
            // fired 0.5 seconds apart.
            for (int i = 0 ; i < 24 ; i++)
            {
                Quaternion MyRotation = Quaternion.Euler(0, 0, i * 15);
                Instantiate(ALbullet, transform.position, MyRotation);
            }
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1);
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //神罚
    private IEnumerator Attack5()
    {
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        myanim.SetInteger("State", 10);
        yield return new WaitForSeconds(1.5f);
        myanim.SetInteger("State", 0);
        // After a 1.5-second windup, three Spears appear 15 units above the target at its x minus
        // 5, x, and x plus 5, using where the target is at that moment.
        for (int i = 0 ; i < 3 ; i++)
        {
            Instantiate(Spear, new Vector2(GameObject.Find("EXUSIAI").transform.position.x - 5 + i * 5, GameObject.Find("EXUSIAI").transform.position.y + 15), Quaternion.identity);
        }
        yield return new WaitForSeconds(2);
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    //连环爆炸弹
    private IEnumerator Attack6()
    {
        if(transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        myanim.SetInteger("State", 6);
        yield return new WaitForSeconds(0.5f);
        // Seven warnings span the boss's x minus 30 to plus 30 in steps of 10; a boss at x 100
        // gives 70, 80, up to 130.
        for (int i = 0; i < 7; i++)
            {
                Instantiate(Warn, new Vector2(transform.position.x-30 + 10*i, -158), Quaternion.identity);
            }
        yield return new WaitForSeconds(0.5f);
        FireSound.Play();
        // Five bullets at each of the seven warned x positions, 35 in all, with the same impulse
        // ranges as Attack4.
        for (int i = 0 ; i < 7 ; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                GameObject Bullet = Instantiate(ABbullet, new Vector2(transform.position.x - 30 + 10*i, -158.7f ), Quaternion.identity);
                Bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-20, 20) * transform.localScale.x, Random.Range(4,30)), ForceMode2D.Impulse);
            }
        }
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(1.5f);
        Attacking = false;
    }
    #endregion
    /// <summary>
    /// Each damage source also plays the hurt sound and flashes red; other tags are ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            if (!other.GetComponent<MagicExplode>().IsSkill)
            {
                // Normal magic deals its Damage times 8, so Damage 3 removes 24 Hp; skill magic
                // removes a flat 5.
                Hp = Hp - other.GetComponent<MagicExplode>().Damage * 8;
                HurtSound.Play();
                FlashColor();
            }
            else
            {
                Hp -= 5;
                HurtSound.Play();
                FlashColor();
            }
        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            // Melee hits read Damage from the other object's NSlash component, so a Melee-tagged
            // collider is expected to carry one.
            Hp = Hp - other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }
    }

    //受到伤害时产生闪烁的红色特效
    private void FlashColor()
    {
        Sr.color = Color.red;
        // ResetColor is looked up by name, so renaming it stops the reset; each hit queues its own
        // reset 0.1 seconds later.
        Invoke("ResetColor",0.1f);
    }
    private void ResetColor()
    {
        Sr.color = OriginalColor;
    }
}
