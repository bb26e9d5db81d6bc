/*
 * Walking enemy that takes damage, knockback and a red flash from tagged triggers. While Attacking
 * is true it stops and spawns a Bullet at the position of the object named EXUSIAI once per
 * second. Enemy4_Detect sets Attacking when a Player-tagged collider enters its child trigger and
 * clears it on exit. FixedUpdate chooses walking or attacking each physics step. Update watches
 * Hp: at zero or below it decrements the shared EnemyAmount counter, leaves a Body corpse facing
 * the same way, and destroys itself.
 */
using UnityEngine;

public class Enemy4 : MonoBehaviour
{

    public int Hp;
    public float Speed;

    public GameObject Body;

    public GameObject Bullet;

    /// <summary>
    /// Seconds until the next shot. FixedUpdate resets it to 1 on every non-attacking step, so the
    /// first shot comes a full second after Attacking turns true.
    /// </summary>
    private float AttackTimer;
    public AudioSource HurtSound;
    public bool Attacking;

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
        // Captured once, so ResetColor always returns to the color the sprite had at Start.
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
        if (!Attacking)
        {
            myanim.SetBool("Attacking", false);
            AttackTimer = 1f;
            move();
        }
        else
        {
            myanim.SetBool("Attacking", true);
            Attack();
        }
    }



    private void move()
    {
        // Direction comes from localScale.x, which Attack sets to 1 or -1. Inside FixedUpdate,
        // Time.deltaTime is the fixed step, so Speed 3 at 0.02 s with scale -1 moves 0.06 units
        // left per step.
        this.transform.position = new Vector2(this.transform.position.x + Speed * this.transform.localScale.x * Time.deltaTime, this.transform.position.y);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
            // A hit from the left (smaller x) pushes the enemy right. Knockback grows from 2 for
            // bullets to 4 for magic to 10 for melee.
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
        // Invoke finds ResetColor by its name string, so renaming that method silently stops the
        // color from coming back.
        Invoke("ResetColor", 0.1f); // 0.1秒后恢复颜色
    }
    private void ResetColor()
    {
        Sr.color = OriginalColor; // 恢复原始颜色
    }


    private void Attack()
    {
        AttackTimer -= Time.deltaTime;
        if (AttackTimer <= 0)
        {
            if (this.transform.position.x < GameObject.Find("EXUSIAI").transform.position.x)
            {
                // Turning toward the target also sets the walking direction that move uses once
                // Attacking is cleared.
                this.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
            }
            Instantiate(Bullet, GameObject.Find("EXUSIAI").transform.position, Quaternion.identity);

            AttackTimer = 1f;
        }
    }




}
