/*
 * Drives an enemy that walks along its facing direction until the Attacking flag is raised, then
 * runs a timed attack that turns toward the object named "EXUSIAI" and fires a ring of bullets.
 * FixedUpdate chooses between walking and attacking, and AttackRunning ensures only one Attack
 * coroutine runs at a time. Trigger hits from tagged colliders lower Hp, push the body away with
 * an impulse and flash the sprite red. Update watches Hp; at zero or below it decrements the
 * shared enemy counter, spawns a body object and destroys this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SakazMagic : MonoBehaviour
{
    /// <summary>
    /// Update treats any value at or below zero as death, so damage that overshoots still kills.
    /// </summary>
    public int Hp;
    public float Speed;
    public GameObject Body;
    public GameObject Bullet;

    public AudioSource HurtSound;
    public AudioSource ShootSound;

    /// <summary>
    /// FixedUpdate reads this to start an attack; nothing in this class sets it.
    /// </summary>
    public bool Attacking;

    public Transform FirePoint;

    Animator myanim;

    SpriteRenderer Sr;
    Color OriginalColor;

    Rigidbody2D myrb;

    /// <summary>
    /// True while an Attack coroutine is in progress; it blocks both walking and a second coroutine
    /// from starting.
    /// </summary>
    bool AttackRunning;

    // Start is called before the first frame update
    void Start()
    {
        myanim = GetComponent<Animator>();
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        // Captured once so ResetColor can undo the red flash from FlashColor.
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -= 1;
            GameObject body = Instantiate(Body, transform.position, Quaternion.identity);
            // Copies the facing, the sign of localScale.x, so the body faces the same way.
            body.transform.localScale = transform.localScale;
            Destroy(gameObject);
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
        // After an attack, localScale.x is +1 or -1, so it doubles as the walking direction. For
        // example, Speed 2 with scale -1 moves 2 units per second to the left; inside FixedUpdate,
        // Time.deltaTime gives the fixed step.
        transform.position = new Vector2(transform.position.x + Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
    }



    IEnumerator Attack()
    {
        myanim.SetBool("Attacking", true);
        // This one-second wind-up comes before facing and aim are fixed, so the target's position
        // is read only after the wait.
        yield return new WaitForSeconds(1f);
        if (transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        Vector2 Target = GameObject.Find("EXUSIAI").transform.position - transform.position;
        ShootSound.Play();
        // Six bullets rotated 60 degrees apart around z cover the full circle, with the first
        // aimed straight at the target because i = 0 adds nothing.
        for (int i = 0; i < 6; i++)
        {
            Quaternion quaternion = Quaternion.FromToRotation(Vector3.up, Target);
            quaternion = Quaternion.Euler(quaternion.eulerAngles.x, quaternion.eulerAngles.y, quaternion.eulerAngles.z + 60 * i);
            Instantiate(Bullet, FirePoint.position, quaternion);
        }

        // Clearing AttackRunning lets FixedUpdate attack again at once if Attacking is still true.
        AttackRunning = false;
        myanim.SetBool("Attacking", false);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        //选择到一个物体的标签是Bullet（子弹）
        if (other.gameObject.CompareTag("Bullet"))
        {

            Hp -= 1;
            // Knockback always points away from the hitter: a bullet on the left pushes right with
            // impulse 2, while Magic uses 4 and Melee uses 10.
            if (other.gameObject.transform.position.x < transform.position.x)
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
            // Damage is read from the MagicExplode component on the colliding object.
            Hp -= other.GetComponent<MagicExplode>().Damage;
            if (other.gameObject.transform.position.x < transform.position.x)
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
            if (other.gameObject.transform.position.x < transform.position.x)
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

    void FlashColor()
    {
        Sr.color = Color.red;
        // ResetColor runs 0.1 seconds later by name; each hit schedules its own reset.
        Invoke("ResetColor", 0.1f);
    }
    void ResetColor()
    {
        Sr.color = OriginalColor;
    }
}
