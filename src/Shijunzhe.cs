/*
 * Runs a boss that cycles through a fixed four-step pattern: a five-second walk toward the object
 * named "EXUSIAI", a hopping bullet volley, three teleport-and-dash strikes, then the volley
 * again. Update refreshes the health slider and calls StateChange, which starts the next coroutine
 * only when Attacking is false. Each coroutine clears Attacking when it finishes, which lets the
 * next step begin. The coroutines drive movement through the Moving and Dashing flags that
 * FixedUpdate reads. On death, the boss decrements the shared enemy counter, switches music to
 * track 1 and leaves a body object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class Shijunzhe : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public GameObject Bullet;
    public GameObject BGMcontroll;

    public AudioSource HurtSound;
    public AudioSource KnifSound;
    public AudioSource FlashSound;

    public Slider HpBar;

    SpriteRenderer Sr;
    Color OriginalColor;

    Rigidbody2D myrb;
    Animator myanim;
    PolygonCollider2D mypoly;

    /// <summary>
    /// Index of the next step; StateChange wraps 4 back to 0, giving the order Attack1, Attack2,
    /// Attack3, Attack2.
    /// </summary>
    int State;

    /// <summary>
    /// True from the moment a step is started until its coroutine finishes, so steps never overlap.
    /// </summary>
    bool Attacking;
    bool Moving;
    bool Dashing;

    // Start is called before the first frame update
    void Start()
    {
        Dashing = false;
        mypoly = GetComponent<PolygonCollider2D>();
        Moving = false;
        Attacking = false;
        State = 0;
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        myanim = GetComponent<Animator>();
        OriginalColor = Sr.color;
    }
    /// <summary>
    /// Awake runs before Start, so the boss track is requested as soon as the object loads.
    /// </summary>
    void Awake()
    {
        BGMcontroll.GetComponent<BGMControll>().BGMchange(2);
    }
    // Update is called once per frame
    void Update()
    {
        // The slider shows raw Hp every frame, before the death check.
        HpBar.value = Hp;
        StateChange();
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -= 1;
            BGMcontroll.GetComponent<BGMControll>().BGMchange(1);
            GameObject body = Instantiate(Body, transform.position, Quaternion.identity);
            body.transform.localScale = transform.localScale;
            Destroy(gameObject);
        }

    }

    private void FixedUpdate()
    {
        if (Moving)
        {
            move();
        }
        if (Dashing)
        {
            dash();
        }
    }

    void StateChange()
    {
        if (!Attacking)
        {
            Attacking = true;
            // The wrap happens before dispatch: after State 3 starts Attack2 and increments to 4,
            // the next call resets it to 0 and starts Attack1.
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
                StartCoroutine(Attack2());
            }
            State += 1;
        }
    }
    void move()
    {
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        // Faces the target each physics step, then moves a fixed 6 units per second toward it.
        transform.position = new Vector2(transform.position.x + 6f * transform.localScale.x * Time.deltaTime, transform.position.y);
    }
    void dash()
    {
        // The dash keeps the facing set by Attack3 and covers 25 units per second, about 37.5
        // units over its 1.5 seconds.
        transform.position = new Vector2(transform.position.x + 25f * transform.localScale.x * Time.deltaTime, transform.position.y);
    }

    IEnumerator Attack1()
    {
        myanim.SetInteger("State", 1);
        Moving = true;
        yield return new WaitForSeconds(5f);
        myanim.SetInteger("State", 0);
        Moving = false;
        Attacking = false;
    }

    IEnumerator Attack2()
    {
        myanim.SetInteger("State", 4);
        for (int i = 0; i < 3; i++)
        {
            // Each of the three hops is an upward impulse of 20 plus a push of 4 opposite the
            // current facing.
            myrb.AddForce(new Vector2(-4 * transform.localScale.x, 20), ForceMode2D.Impulse);
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.3f);
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }
                Vector2 Target = GameObject.Find("EXUSIAI").transform.position - transform.position;
                KnifSound.Play();
                // Three bullets fan out at -25, 0 and +25 degrees around the aim; three shots per
                // hop over three hops make 27 bullets.
                for (int i1 = 0; i1 < 3; i1++)
                {
                    Quaternion quaternion = Quaternion.FromToRotation(Vector3.up, Target);
                    quaternion = Quaternion.Euler(quaternion.eulerAngles.x, quaternion.eulerAngles.y, quaternion.eulerAngles.z - 25f + 25 * i1);
                    Instantiate(Bullet, transform.position, quaternion);
                }
            }
            // Pause between hops.
            yield return new WaitForSeconds(0.6f);
        }
        myanim.SetInteger("State", 0);
        Attacking = false;
    }

    IEnumerator Attack3()
    {
        for (int i = 0; i < 3; i++)
        {
            myanim.SetInteger("State", 2);
            yield return new WaitForSeconds(0.3f);
            // Integer Random.Range excludes its upper bound, so move1 is 0 or 1; a target at x 616
            // or less forces 2, and at 656 or more forces 1.
            int move1 = Random.Range(0, 2);
            if (GameObject.Find("EXUSIAI").transform.position.x <= 616f)
            {
                move1 = 2;
            }
            if (GameObject.Find("EXUSIAI").transform.position.x >= 656f)
            {
                move1 = 1;
            }
            // A move1 of 1 places the boss 4 units left of the target and 0 places it 4 units
            // right; 2 matches neither branch, so the boss stays put.
            if (move1 == 1)
            {
                transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x - 4, transform.position.y);
            }
            if (move1 == 0)
            {
                transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x + 4, transform.position.y);
            }
            FlashSound.Play();
            // Facing is set after the teleport so the dash heads toward the target.
            if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            yield return new WaitForSeconds(0.6f);
            myanim.SetInteger("State", 3);
            // The polygon collider is enabled only for the 1.5-second dash and disabled right
            // after it.
            mypoly.enabled = true;
            Dashing = true;
            yield return new WaitForSeconds(1.5f);
            myanim.SetInteger("State", 0);
            mypoly.enabled = false;
            Dashing = false;
            yield return new WaitForSeconds(1f);
        }
        Attacking = false;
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
        else if (other.gameObject.CompareTag("Magic") && !other.GetComponent<MagicExplode>().IsSkill)
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic") && other.GetComponent<MagicExplode>().IsSkill)
        {
            Hp -= 1;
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
        // ResetColor restores the original color 0.1 seconds later.
        Invoke("ResetColor", 0.1f);
    }
    void ResetColor()
    {
        Sr.color = OriginalColor;
    }
}
