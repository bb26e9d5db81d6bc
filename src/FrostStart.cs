/*
 * Runs a two-phase boss. Each frame, Update copies Hp into the slider and calls StateChange.
 * StateChange starts the attack coroutine picked by State only while Attacking is false, then
 * advances State. Each coroutine clears Attacking when it finishes, so a later frame can start the
 * next attack. Phase one cycles Attack1 to Attack5 and phase two cycles Attack6 to Attack14. Some
 * coroutines set Moving or RandomMoving, which FixedUpdate reads to walk toward the object found
 * by name or to wander between random points. Hits in OnTriggerEnter2D lower Hp: the first time Hp
 * reaches zero the boss refills and enters phase two, and the second time it swaps itself for
 * Body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrostStart : MonoBehaviour
{
    /// <summary>
    /// Lowered by OnTriggerEnter2D and can go below zero, because the zero check happens in Update
    /// rather than at the hit.
    /// </summary>
    public int Hp;
    public float Speed;
    /// <summary>
    /// Kept until the second death, when it is activated in the boss's place with the same position
    /// and facing.
    /// </summary>
    public GameObject Body;


    /// <summary>
    /// Prefabs spawned by the attack coroutines. Each one is only instantiated and is never tracked
    /// afterwards.
    /// </summary>
    public GameObject BlackSpawn;
    public GameObject IceSpawn;
    public GameObject IceLight;
    public GameObject IceWarn;
    public GameObject IceExplode;
    public GameObject NoHpBullet;
    public GameObject IceBullet;
    public GameObject IceGSpike;
    public GameObject BOSSJ;

    public GameObject Snow;
    public GameObject SnowSpark;

    public GameObject BackThing;

    public GameObject BGMcontroll;

    /// <summary>
    /// Left and Right bound the random x ranges and the side teleports. Mid gives the spawn height
    /// and the centre spot.
    /// </summary>
    public Transform Mid;
    public Transform Left;
    public Transform Right;
    /// <summary>
    /// Moved by RandomMove and Attack7 to mark where the boss wanders next.
    /// </summary>
    public Transform Target;

    public AudioSource HurtSound;
    public AudioSource FlashSound;
    public AudioSource FireSound;
    public Slider HpBar;

    SpriteRenderer Sr;
    Color OriginalColor;
    Rigidbody2D myrb;
    Animator myanim;
    /// <summary>
    /// Index of the next attack within the current phase. It wraps to 0 at 5 in phase one and at 9
    /// in phase two.
    /// </summary>
    int State;
    
    /// <summary>
    /// False in phase one. It is set once, the first time Hp reaches zero.
    /// </summary>
    bool Second;
    /// <summary>
    /// True while an attack coroutine runs. StateChange starts nothing until a coroutine sets it
    /// back to false.
    /// </summary>
    bool Attacking;
    /// <summary>
    /// Moving and RandomMoving are polled by FixedUpdate: Moving drives move and RandomMoving
    /// drives RandomMove.
    /// </summary>
    bool Moving;
    bool RandomMoving;
    
    // Start is called before the first frame update
    void Start()
    {

        Moving = false;
        Attacking = false;

        State = 0;

        // Caches the components and saves the sprite's starting colour, so ResetColor can undo the
        // red hit flash.
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        myanim = GetComponent<Animator>();

        OriginalColor = Sr.color;
    }

    /// <summary>
    /// Awake runs before Start, so the music switch happens as soon as the boss is loaded.
    /// </summary>
    void Awake()
    {
        BGMcontroll.GetComponent<BGMControll>().BGMchange(5);
       
    }
    // Update is called once per frame
    void Update()
    {
        HpBar.value = Hp;
        StateChange();

        // Death is checked once per frame, so several hits landing between two frames still lead
        // to a single phase change.
        if (Hp <= 0)
        {
            if (Second == false)
            {
                // Refills Hp to 500 and resets State, so phase two opens with Attack6 once the
                // attack already running clears Attacking.
                Second = true;
                BackThing.SetActive(true);
                SnowSpark.SetActive(true);
                Hp = 500;
                State = 0;
            }
            else
            {
                BGMcontroll.GetComponent<BGMControll>().BGMchange(4);
                Body.SetActive(true);
                // Body takes over the boss's position and scale, so it faces the same way the boss
                // did.
                Body.transform.position = this.transform.position;
                Body.transform.localScale = this.transform.localScale;
                Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so move and RandomMove advance a
    /// fixed distance per physics step.
    /// </summary>
    private void FixedUpdate()
    {
        if (Moving == true)
        {
            move();
        }
        if (RandomMoving == true)
        {
            RandomMove();
        }
    }

    /// <summary>
    /// Worked example: in phase one with State 4, Attack5 starts and State becomes 5. On the next
    /// free frame State wraps to 0 and Attack1 starts.
    /// </summary>
    void StateChange()
    {
        if (Attacking == false)
        {
            Attacking = true;
            if (Second == false)
            {
                if (State == 5)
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
            }
            else
            {
                if (State == 9)
                {
                    State = 0;
                }
                if (State == 0)
                {
                    StartCoroutine(Attack6());
                }
                if (State == 1)
                {
                    StartCoroutine(Attack7());
                }
                if (State == 2)
                {
                    StartCoroutine(Attack8());
                }
                if (State == 3)
                {
                    StartCoroutine(Attack9());
                }
                if (State == 4)
                {
                    StartCoroutine(Attack10());
                }
                if (State == 5)
                {
                    StartCoroutine(Attack11());
                }
                if (State == 6)
                {
                    StartCoroutine(Attack12());
                }
                if (State == 7)
                {
                    StartCoroutine(Attack13());
                }
                if (State == 8)
                {
                    StartCoroutine(Attack14());
                }
            }
            State += 1;
        }
    }
    /// <summary>
    /// Faces the tracked object by setting scale x to 1 or -1, then steps horizontally at 4 units
    /// per second in that direction. At a 0.02 s step that is 0.08 units.
    /// </summary>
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
        transform.position = new Vector2(transform.position.x + 4f * transform.localScale.x * Time.deltaTime, transform.position.y);

    }
    /// <summary>
    /// Glides toward Target at 6 units per second. Within 0.1 units of it, Target jumps to a random
    /// x between Left and Right at Mid's height, so the wandering continues for as long as
    /// RandomMoving is true.
    /// </summary>
    void RandomMove()
    {
        transform.position = Vector2.MoveTowards(transform.position, Target.position, 6f * Time.deltaTime);
        if (Vector2.Distance(transform.position, Target.position) < 0.1f)
        {
            Target.position = new Vector2(Random.Range(Left.position.x, Right.position.x), Mid.position.y);

        }
    }




    /// <summary>
    /// Fires three bursts of three NoHpBullet shots, 0.1 s apart, with 0.5 s between bursts. The
    /// rotation, 270 or 90 degrees, depends on which side of the boss the tracked object is.
    /// </summary>
    private IEnumerator Attack1()
    {

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                {
                    if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                    {
                        transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    FireSound.Play();
                    Quaternion dir = Quaternion.Euler(0, 0, 270);
                    Instantiate(NoHpBullet, transform.position, dir);
                }
                else
                {
                    if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
                    {
                        transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1f, 1f, 1f);
                    }
                    FireSound.Play();
                    Quaternion dir = Quaternion.Euler(0, 0, 90);
                    Instantiate(NoHpBullet, transform.position, dir);
                }
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.5f);
        }



        // Attacking is cleared before the final wait, so the next attack can start while this
        // coroutine is still waiting.
        Attacking = false;

        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Teleports to Left, then Right, then Mid at the current height, firing a ring of 12 bullets
    /// each time.
    /// </summary>
    private IEnumerator Attack2()
    {
        FlashSound.Play();
        transform.position = new Vector2(Left.position.x, transform.position.y);
        transform.localScale = new Vector3(1f, 1f, 1f);
        for (int i = 0; i < 12; i++)
        {
            // i * 30 gives 0, 30, ..., 330 degrees, covering a full circle.
            Quaternion dir = Quaternion.Euler(0, 0, i * 30);
            Instantiate(NoHpBullet, transform.position, dir);
        }


        yield return new WaitForSeconds(1.5f);

        FlashSound.Play();
        transform.position = new Vector2(Right.position.x, transform.position.y);
        transform.localScale = new Vector3(-1f, 1f, 1f);
        for (int i = 0; i < 12; i++)
        {
            Quaternion dir = Quaternion.Euler(0, 0, i * 30);
            Instantiate(NoHpBullet, transform.position, dir);
        }


        yield return new WaitForSeconds(1.5f);

        FlashSound.Play();
        transform.position = new Vector2(Mid.position.x, transform.position.y);
        for (int i = 0; i < 12; i++)
        {
            Quaternion dir = Quaternion.Euler(0, 0, i * 30);
            Instantiate(NoHpBullet, transform.position, dir);
        }

        yield return new WaitForSeconds(1.5f);


        Attacking = false;
    }
    /// <summary>
    /// Spawns three waves of three IceSpawn objects at random x between Left and Right, 1.5 s
    /// apart, nine in total.
    /// </summary>
    private IEnumerator Attack3()
    {
        myanim.SetInteger("State", 2);
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                Instantiate(IceSpawn, new Vector2(Random.Range(Left.position.x, Right.position.x), Mid.position.y), Quaternion.identity);
            }
            yield return new WaitForSeconds(1.5f);
        }
        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(1f);
        Attacking = false;
    }
    /// <summary>
    /// Drops ten IceExplode objects on the tracked object's current position, 0.5 s apart, about 5
    /// s in all.
    /// </summary>
    private IEnumerator Attack4()
    {
        myanim.SetInteger("State", 2);
        for (int i = 0; i < 10; i++)
        {
            Instantiate(IceExplode, GameObject.Find("EXUSIAI").transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
        }
        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(1f);
        Attacking = false;
    }
    /// <summary>
    /// Walks toward the tracked object for 1.5 s before firing. It keeps walking through ten aimed
    /// shots and a further 1.5 s. Attacking stays true through the final 3 s pause.
    /// </summary>
    private IEnumerator Attack5()
    {
        myanim.SetInteger("State", 1);
        Moving = true;
        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < 10; i++)
        {
            if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            FireSound.Play();
            Vector2 dir = GameObject.Find("EXUSIAI").transform.position - transform.position;
            // FromToRotation turns the bullet's up axis to point from the boss toward the tracked
            // object.
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, dir);

            Instantiate(IceBullet, transform.position, rot);

            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.5f);
        Moving = false;
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(3f);
        Attacking = false;
    }

    /// <summary>
    /// Zeroes gravity and parks at Mid, then drops 20 rounds of 12 Snow objects from 10 units above
    /// Mid, 0.5 s apart: 240 over about 10 s. Gravity is left at zero, and Attack7, which runs
    /// next, restores it to 3.
    /// </summary>
    private IEnumerator Attack6()
    {
        myrb.gravityScale = 0;
        transform.position = Mid.position;
        myanim.SetInteger("State", 4);
        for (int i = 0; i < 20; i++)
        {
            for (int j = 0; j < 12; j++)
            {
                // The arguments are ints, so the maximum is excluded and the angle is one of 160
                // to 199 degrees.
                Quaternion dir = Quaternion.Euler(0, 0, Random.Range(160, 200));
                Instantiate(Snow, new Vector2(Random.Range(Left.position.x, Right.position.x), Mid.position.y + 10), dir);
            }
            yield return new WaitForSeconds(0.5f);
        }
        myanim.SetInteger("State", 3);
        Attacking = false;
    }
    /// <summary>
    /// Wanders between random points while firing 50 volleys 0.2 s apart, about 10 s in all. It
    /// then returns to Mid and turns gravity back on.
    /// </summary>
    private IEnumerator Attack7()
    {
        Target.position = new Vector2(Random.Range(Left.position.x, Right.position.x), Mid.position.y);
        RandomMoving = true;
        for (int i = 0; i < 50; i++)
        {

            if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            
            FireSound.Play();

            for (int j = 0; j < 3; j++)
            {
                Vector2 dir = GameObject.Find("EXUSIAI").transform.position - transform.position;
                Quaternion rot = Quaternion.FromToRotation(Vector3.up, dir);
                // The three shots fan out around the aim line: j = 0, 1, 2 gives offsets of -45, 0
                // and +45 degrees.
                rot = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y, rot.eulerAngles.z - 45f + 45 * j);
                Instantiate(NoHpBullet, transform.position, rot);
            }

            yield return new WaitForSeconds(0.2f);
        }
        RandomMoving = false;


        yield return new WaitForSeconds(1f);

        FlashSound.Play();
        transform.position = Mid.position;

        yield return new WaitForSeconds(2f);

        myrb.gravityScale = 3;
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Runs two sweeps of IceGSpike pairs spreading outward from the boss's current x by one unit
    /// per 0.02 s. Each sweep has 50 steps, about 1 s. At i = 0 both spikes land on the same x.
    /// </summary>
    private IEnumerator Attack8()
    {for (int i = 0; i < 50; i++)
        {
            Instantiate(IceGSpike, new Vector2(transform.position.x + i, -100.05f), Quaternion.identity);
            Instantiate(IceGSpike, new Vector2(transform.position.x - i, -100.05f), Quaternion.identity);
            yield return new WaitForSeconds(0.02f);
        }
        for (int i = 0; i < 50; i++)
        {
            Instantiate(IceGSpike, new Vector2(transform.position.x + i, -100.05f), Quaternion.identity);
            Instantiate(IceGSpike, new Vector2(transform.position.x - i, -100.05f), Quaternion.identity);
            yield return new WaitForSeconds(0.02f);
        }
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Runs two rounds of three growing columns of BOSSJ, 4, 6 and then 8 high, 2 s apart. Each
    /// column is fired in both rotations.
    /// </summary>
    private IEnumerator Attack9()
    {
        myanim.SetInteger("State", 2);
        for (int i = 0; i < 2; i++)
        {
            Quaternion dir = Quaternion.Euler(0, 0, 270);
            for (int j = 0; j < 4; j++)
            {
                // Heights start 1.5 below the boss and rise by 1.5. Four pieces sit at -1.5, 0,
                // 1.5 and 3 relative to the boss, and eight reach 9.
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            dir = Quaternion.Euler(0, 0, 90);
            for (int j = 0; j < 4; j++)
            {
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            yield return new WaitForSeconds(2f);
            dir = Quaternion.Euler(0, 0, 270);
            for (int j = 0; j < 6; j++)
            {
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            dir = Quaternion.Euler(0, 0, 90);
            for (int j = 0; j < 6; j++)
            {
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            yield return new WaitForSeconds(2f);
            dir = Quaternion.Euler(0, 0, 270);
            for (int j = 0; j < 8; j++)
            {
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            dir = Quaternion.Euler(0, 0, 90);
            for (int j = 0; j < 8; j++)
            {
                Instantiate(BOSSJ, new Vector2(transform.position.x, transform.position.y - 1.5f + j * 1.5f), dir);
            }
            yield return new WaitForSeconds(2f);
        }
        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Runs the same spike sweep as Attack8 five times while the boss walks, so each step spreads
    /// from wherever the boss is at that moment.
    /// </summary>
    private IEnumerator Attack10()
    {
        myanim.SetInteger("State", 1);
        Moving = true;
        for (int j = 0; j < 5; j++)
        {
            for (int i = 0; i < 50; i++)
            {
                Instantiate(IceGSpike, new Vector2(transform.position.x + i, -100.05f), Quaternion.identity);
                Instantiate(IceGSpike, new Vector2(transform.position.x - i, -100.05f), Quaternion.identity);
                yield return new WaitForSeconds(0.02f);
            }
        }
        Moving = false;
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Places rows of IceWarn at fixed world coordinates: 6, 5 and 5 pieces, 10 units apart. The
    /// middle row is shifted by 5 so it sits between the others.
    /// </summary>
    private IEnumerator Attack11()
    {
        myrb.gravityScale = 0;

        FlashSound.Play();
        transform.position = Mid.position;

        myanim.SetInteger("State", 4);

       
        for (int i = 0; i < 6; i++)
        {
            Instantiate(IceWarn, new Vector2(2022+i*10, -90), Quaternion.identity);
        }
        for (int i = 0; i < 5; i++)
        {
            Instantiate(IceWarn, new Vector2(2027 + i * 10, -82), Quaternion.identity);
        }
        for (int i = 0; i < 5; i++)
        {
            Instantiate(IceWarn, new Vector2(2022 + i * 10, -74), Quaternion.identity);
        }
        yield return new WaitForSeconds(3f);



        myanim.SetInteger("State", 0);
        myrb.gravityScale = 3;

        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Spawns two waves of IceLight 1 s apart. The first sits at offsets 0, 4, ..., 36 on either
    /// side of the boss, and the second at 2, 6, ..., 38, filling the gaps.
    /// </summary>
    private IEnumerator Attack12()
    {
        myanim.SetInteger("State", 2);

        for (int i = 0; i < 10; i++)
        {
            Instantiate(IceLight, new Vector2(transform.position.x + i * 4, -100.2f), Quaternion.identity);
            Instantiate(IceLight, new Vector2(transform.position.x - i * 4, -100.2f), Quaternion.identity);
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 10; i++)
        {
            Instantiate(IceLight, new Vector2(transform.position.x + 2 + i * 4, -100.2f), Quaternion.identity);
            Instantiate(IceLight, new Vector2(transform.position.x - 2 - i * 4, -100.2f), Quaternion.identity);
        }

        yield return new WaitForSeconds(1f);

        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Places BlackSpawn at the tracked object's x and Mid's height twice, 1 s apart, reading the x
    /// afresh each time.
    /// </summary>
    private IEnumerator Attack13()
    {
        myanim.SetInteger("State", 2);

        Instantiate(BlackSpawn, new Vector2(GameObject.Find("EXUSIAI").transform.position.x, Mid.position.y), Quaternion.identity);
        yield return new WaitForSeconds(1f);
        Instantiate(BlackSpawn, new Vector2(GameObject.Find("EXUSIAI").transform.position.x, Mid.position.y), Quaternion.identity);
        yield return new WaitForSeconds(1f);

        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(2f);
        Attacking = false;
    }
    /// <summary>
    /// Places two rows of IceExplode at fixed world coordinates, 7 pieces then 6, 10 units apart.
    /// The second row is shifted by 5 and placed 1 s later.
    /// </summary>
    private IEnumerator Attack14()
    {
        myanim.SetInteger("State", 2);
        for (int i = 0; i < 7; i++)
        {
            Instantiate(IceExplode, new Vector2(2030+i*10, -96), Quaternion.identity);
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 6; i++)
        {
            Instantiate(IceExplode, new Vector2(2025 + i * 10, -92), Quaternion.identity);
        }
        yield return new WaitForSeconds(1f);
        myanim.SetInteger("State", 0);

        yield return new WaitForSeconds(2f);
        Attacking = false;
    }

    /// <summary>
    /// A Bullet hit costs 1. Magic costs its Damage, or 1 when IsSkill is set. Melee costs the
    /// NSlash Damage and is tested in a separate if, not chained with the others.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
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
                Hp -= other.GetComponent<MagicExplode>().Damage;
                HurtSound.Play();
                FlashColor();
            }
            else
            {
                Hp -= 1;
                HurtSound.Play();
                FlashColor();
            }


        }
        if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }
    }
    /// <summary>
    /// Tints the sprite red and schedules ResetColor by name after 0.1 s. Renaming ResetColor
    /// breaks this call without a compile error.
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
