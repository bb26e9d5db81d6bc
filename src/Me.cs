/*
 * Runs a boss enemy that fires a repeating three-ball spread, starts one of four random attack
 * patterns whenever the previous one has finished, loses Hp to player attacks and leaves a body
 * object behind on death. The Attacking flag links Update to the coroutines. StateChange sets it
 * when it starts a pattern, and each pattern's coroutine clears it after a trailing two-second
 * rest. Awake starts AttackA on its own loop, so that spread keeps firing alongside whichever
 * random pattern is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Me : MonoBehaviour
{
    /// <summary>
    /// Copied into HpBar every frame; once it reaches zero or below, Update runs the death
    /// sequence.
    /// </summary>
    public int Hp;
    public float Speed;
    /// <summary>
    /// LeftUp and RightDown give the x range for random placement, and LeftUp's y is the top line
    /// where things are placed.
    /// </summary>
    public Transform LeftUp;
    public Transform RightDown;
    /// <summary>
    /// Kept inactive until death, then shown at this object's position and scale.
    /// </summary>
    public GameObject Body;
    public GameObject BGMcontroll;
    public GameObject MeBigB;
    public GameObject Bullet;
    public GameObject IceSpawn;
    public GameObject MeWarn;
    public AudioSource HurtSound;
    public AudioSource FireSound;
    public Slider HpBar;
    private SpriteRenderer Sr;
    private Color OriginalColor;

    private Rigidbody2D myrb;
    private Animator myanim;
    private int State;
    /// <summary>
    /// Each Attack coroutine sets this back to false after its final two-second wait, and only then
    /// can StateChange pick the next pattern.
    /// </summary>
    private bool Attacking;//是否在攻击的布尔判断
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
    /// Awake runs before Start, so the endless AttackA loop and the BGM switch begin as soon as the
    /// object exists.
    /// </summary>
    private void Awake()
    {
        StartCoroutine(AttackA());
        BGMcontroll.GetComponent<BGMControll>().BGMchange(3);
    }

    // Update is called once per frame
    void Update()
    {
        HpBar.value = Hp;
        StateChange();
        // On death it decrements the counter on the object named EnemyAmountRecord, switches BGM
        // to 4 and shows Body in its place; Destroy removes this object at the end of the frame.
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            BGMcontroll.GetComponent<BGMControll>().BGMchange(4);
            Body.SetActive(true);
            Body.transform.position = this.transform.position;
            Body.transform.localScale = this.transform.localScale;
            Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (Moving)
        {
            move();
        }
    }


    void StateChange()
    {//状态变更
        if (!Attacking)
        {
            Attacking = true;
            // Integer Random.Range excludes its upper bound, so State is 0 to 3, and each value
            // starts exactly one pattern.
            State = Random.Range(0, 4);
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
    }


    /// <summary>
    /// Flips localScale.x to 1 or -1 to face the object named EXUSIAI, then uses that sign as the
    /// direction: 4 units per second, e.g. 4 × 0.02 = 0.08 units per physics step at a 0.02 s fixed
    /// step.
    /// </summary>
    void move()//冲向EXU
    {
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        transform.position = new Vector2(transform.position.x + 4f * transform.localScale.x * Time.deltaTime, transform.position.y);
    }

    /// <summary>
    /// Angles -90, 0 and 90 give three orientations 90° apart; it restarts itself after 4 s, so it
    /// repeats until the object is destroyed.
    /// </summary>
    IEnumerator AttackA()
    {//每隔四秒发射三道大球
        for (int i = 0; i < 3; i++)
        {
            Quaternion Rt = Quaternion.Euler(0, 0, -90 + 90 * i);
            Instantiate(MeBigB, this.transform.position, Rt);
        }
        yield return new WaitForSeconds(4f);
        StartCoroutine(AttackA());
    }

    IEnumerator Attack1()//扇形发射五道大球
    {
        for (int i = 0; i < 5; i++)
        {
            // i = 0..4 gives -90, -45, 0, 45 and 90, a fan in 45° steps.
            Quaternion Rt = Quaternion.Euler(0, 0, -90 + 45 * i);
            Instantiate(MeBigB, this.transform.position, Rt);
        }
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }

    IEnumerator Attack2()
    {//瞄准攻击
        // Gravity is off so the body stays on the top line after each teleport; it is restored to
        // 3 at the end.
        myrb.gravityScale = 0;
        for (int i = 0; i < 3; i++)
        {
            this.transform.position = new Vector2(Random.Range(LeftUp.position.x, RightDown.position.x), LeftUp.position.y);
            for (int j = 0; j < 9; j++)
            {//共发射九次
                yield return new WaitForSeconds(0.1f);
                FireSound.Play();
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                // The aim vector is recomputed for every volley, so bullets follow the target as
                // it moves.
                Vector2 Vurctor = GameObject.Find("EXUSIAI").transform.position - transform.position;
                for (int k = 0; k < 3; k++)
                {//瞄准EXU发射三道子弹
                    // FromToRotation turns the up axis toward the target, and k then offsets z by
                    // -25, 0 and +25 degrees.
                    Quaternion Rt = Quaternion.FromToRotation(Vector3.up, Vurctor);
                    Rt = Quaternion.Euler(Rt.eulerAngles.x, Rt.eulerAngles.y, Rt.eulerAngles.z - 25f + 25 * k);
                    Instantiate(Bullet, this.transform.position, Rt);
                }
            }
            // Each round takes 9 × 0.1 = 0.9 s of firing plus this 0.6 s pause; three rounds plus
            // the final 2 s make 6.5 s.
            yield return new WaitForSeconds(0.6f);
        }
        yield return new WaitForSeconds(2f);
        myrb.gravityScale = 3;
        Attacking = false;
    }

    IEnumerator Attack3()
    {
        for (int i = 0; i < 20; i++)
        {
            // Twenty spawns 0.1 s apart take about 2 s, followed by a 2 s rest.
            Instantiate(IceSpawn, new Vector2(Random.Range(LeftUp.position.x,RightDown.position.x),LeftUp.position.y),Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }

    IEnumerator Attack4()
    {
        for (int i = 0; i < 20; i++)
        {
            // The z rotation is an integer from 0 to 359; twenty spawns 0.2 s apart take 4 s.
            Instantiate(MeWarn, new Vector2(Random.Range(LeftUp.position.x, RightDown.position.x), LeftUp.position.y),Quaternion.Euler(0f,0f,Random.Range(0,360)));
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Damage depends on the tag: Bullet 1, non-skill Magic its MagicExplode.Damage, skill
        // Magic a fixed 1, Melee its NSlash.Damage; any other tag does nothing.
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp--;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic")&& other.GetComponent<MagicExplode>().IsSkill==false)
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic") && other.GetComponent<MagicExplode>().IsSkill == true)
        {
            Hp-=1;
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

    /// <summary>
    /// Tints the sprite red for 0.1 s; Invoke calls ResetColor by name to restore the colour saved
    /// in Start.
    /// </summary>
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
