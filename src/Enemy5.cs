/*
 * Walking enemy with the same hit handling and death handling as the other walkers. While
 * Attacking is true it turns toward the object named EXUSIAI and spawns a Bullet at its own
 * position every 1.5 s. Enemy5_Detect raises and clears Attacking as a Player-tagged collider
 * enters and leaves its child trigger. FixedUpdate picks movement or attack each physics step.
 * Update converts Hp at or below zero into a counter decrement, a Body corpse and
 * self-destruction.
 */
using UnityEngine;

public class Enemy5 : MonoBehaviour
{

    public int Hp;
    public float Speed;

    public GameObject Body;

    public GameObject Bullet;

    /// <summary>
    /// Counts down only while attacking. Every walking step refills it to 1.5, so each return to
    /// attack waits the full 1.5 s before the first shot.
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
        // Stored so the red hit flash can be undone by ResetColor.
        OriginalColor = Sr.color;


    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0)
        {
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            GameObject dead = Instantiate(Body, this.transform.position, Quaternion.identity);
            // The corpse copies this enemy's scale, so a left-facing enemy leaves a left-facing
            // body.
            dead.transform.localScale = this.transform.localScale;
            Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (!Attacking)
        {
            myanim.SetBool("Attacking", false);
            AttackTimer = 1.5f;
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
        // With scale 1, Speed 2 and a 0.02 s fixed step, x grows by 0.04 per step.
        this.transform.position = new Vector2(this.transform.position.x + Speed * this.transform.localScale.x * Time.deltaTime, this.transform.position.y);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
            // Knockback points away from the hitting object: a hit from a larger x pushes toward
            // smaller x.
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
        // Each hit schedules its own reset by method name, so the sprite returns to OriginalColor
        // 0.1 s after the latest hit.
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
                this.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
            }
            // The projectile starts at this enemy's position with no rotation; any motion must
            // come from the Bullet prefab itself.
            Instantiate(Bullet, this.transform.position, Quaternion.identity);

            AttackTimer = 1.5f;
        }
    }




}
