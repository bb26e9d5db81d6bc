/*
 * An enemy that drifts sideways, fires at the object named EXUSIAI every 2 s, and loses health
 * from Bullet, Magic and Melee triggers with a knockback away from the hit. At zero health it
 * lowers the EnemyAmount count, plays its explosion sound and destroys itself. FixedUpdate handles
 * movement and the shot timer, while Update only checks for death.
 */
using UnityEngine;

public class Wurenji : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Bullet;
    public Transform FirePoint;
    public AudioSource HurtSound;
    public AudioSource Explode;
    public AudioSource ShootSound;
    /// <summary>
    /// Seconds until the next shot; reset to 2 after each one.
    /// </summary>
    float AttackTimer = 2;
    public bool Attacking;

    SpriteRenderer Sr;
    Color OriginalColor;
    Rigidbody2D myrb;


    // Start is called before the first frame update
    void Start()
    {
      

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
            Explode.Play();
            Destroy(gameObject);
        }

        

    }

    void FixedUpdate()
    {
        AttackTimer -= Time.deltaTime;

        move();
        if (AttackTimer <= 0)
        {
            ShootSound.Play();
            Vector2 Distance = GameObject.Find("EXUSIAI").transform.position - FirePoint.position;
            AttackTimer = 2;
            // The bullet's up axis is rotated onto the vector to the target's position at the
            // moment of firing.
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, Distance);
            Instantiate(Bullet, FirePoint.position, rotation);
        }
    }

    void move()
    {
        // Movement runs against the x scale: a scale of 1 drifts left and -1 drifts right, at
        // Speed units per second.
        transform.position = new Vector2(transform.position.x + -Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // The knockback impulse grows with the hit type (2 for Bullet, 4 for Magic, 10 for Melee)
        // and pushes right when the hitter is to the left, otherwise left.
        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp--;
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

        if (other.gameObject.CompareTag("Magic"))
        {
            // Magic and Melee take their damage from the MagicExplode or NSlash component on the
            // object that hit.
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

        if (other.gameObject.CompareTag("Melee"))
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
        Invoke("ResetColor", 0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }

}
