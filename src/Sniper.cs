/*
 * Runs an enemy that walks in the direction of its scale until Attacking is set, then stands and
 * fires at the active character once per second. SniperDetect, on a child trigger, sets Attacking
 * when a Player-tagged collider enters and clears it on exit. Bullet, Magic and Melee hits cost Hp
 * with growing knockback. At zero Hp the enemy lowers the counter on EnemyAmountRecord, leaves a
 * Body copy facing the same way and destroys itself.
 */
using UnityEngine;

public class Sniper : MonoBehaviour
{
    public int Hp;
    private Animator myanim;
    public float Speed;
    private SpriteRenderer Sr;
    public GameObject Body;
    public GameObject Bullet;
    public AudioSource HurtSound;
    public AudioSource ShootSound;
    private Rigidbody2D myrb;
    private Color OriginalColor;
    public bool Attacking;
    private float AttackTimer;
    public Transform FirePoint;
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
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            GameObject.Instantiate(Body, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
        if (Attacking == false)
        {
            myanim.SetBool("Attacking", false);
            // Resetting this while walking makes the first shot come one second after attacking
            // starts.
            AttackTimer = 1;
            move();
        }
        else
        {
            myanim.SetBool("Attacking", true);
            Attack();
        }
    }
    void move()
    {
        // The sign of scale x sets the direction: with Speed 2 and scale -1, x drops by 2 units
        // per second.
        transform.position = new Vector2(transform.position.x + Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp--;
            // Knockback pushes away from the hitter, with an impulse of 2 for a Bullet, 4 for
            // Magic and 10 for Melee.
            if(other.gameObject.transform.position.x < transform.position.x)
            {
                myrb.AddForce(new Vector2(2f, 0f), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-2f, 0f), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            Hp = Hp - other.GetComponent<MagicExplode>().Damage;
            if (other.gameObject.transform.position.x < transform.position.x)
            {
                myrb.AddForce(new Vector2(4f, 0f), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-4f, 0f), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            // Melee damage is the NSlash Damage value of the touching object.
            Hp = Hp - other.GetComponent<NSlash>().Damage;
            if (other.gameObject.transform.position.x < transform.position.x)
            {
                myrb.AddForce(new Vector2(10f, 0f), ForceMode2D.Impulse);
            }
            else
            {
                myrb.AddForce(new Vector2(-10f, 0f), ForceMode2D.Impulse);
            }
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
    void Attack()
    {
        AttackTimer -= Time.deltaTime;
        if (AttackTimer <= 0)
        {
            ShootSound.Play();
            // Aims at whichever object is currently named EXUSIAI, which is the active character.
            Vector2 direction = GameObject.Find("EXUSIAI").transform.position - FirePoint.position;
            AttackTimer = 1;
            // Rotating Vector3.up onto the aim points the bullet's up axis at the target, and
            // SniperBullet travels along transform.up.
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, direction);
            GameObject.Instantiate(Bullet, FirePoint.position, rotation);
        }
    }
}
