/*
 * Enemy with no attack of its own that walks against its localScale.x and, when Hp runs out,
 * leaves one of two corpse prefabs. The choice depends on silence. Magic and Melee hits set
 * silence when the object named EXUSIAI carries a Lappland component; Bullet hits never set it,
 * and nothing clears it. All three hit types reduce Hp, knock it back and flash it red. Death
 * decrements the EnemyAmount counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExplosionBUG : MonoBehaviour
{

    public int Hp;
    public float Speed;

    public GameObject Body;
    public GameObject Body2;
    public AudioSource HurtSound;

    SpriteRenderer Sr;
    Color OriginalColor;

    private Rigidbody2D myrb;

    /// <summary>
    /// Read only at death. One qualifying hit at any point is enough, even if a bullet deals the
    /// final damage.
    /// </summary>
    private bool silence;

    // Start is called before the first frame update
    void Start()
    {
        silence = false;
        myrb = this.gameObject.GetComponent<Rigidbody2D>();

        Sr = this.GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {

        if (Hp <= 0)
        {
            if (silence == false)
            {
                GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
                GameObject dead = Instantiate(Body, this.transform.position, Quaternion.identity);
                dead.transform.localScale = this.transform.localScale;
                Destroy(this.gameObject);
            }
            else
            {
                GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
                // Body2 replaces Body only when silence is set. Either corpse takes this enemy's
                // scale.
                GameObject dead = Instantiate(Body2, this.transform.position, Quaternion.identity);
                dead.transform.localScale = this.transform.localScale;
                Destroy(this.gameObject);
            }

        }
    }

    private void FixedUpdate()
    {

        move();

    }



    private void move()
    {
        // The minus sign makes it walk against localScale.x. With scale 1, Speed 2 and a 0.02 s
        // step, it moves 0.04 units left.
        this.transform.position = new Vector2(this.transform.position.x - Speed * this.transform.localScale.x * Time.deltaTime, this.transform.position.y);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("Bullet"))
        {
            Hp -= 1;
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

            // A UnityEngine.Object tests true only when it exists, so this asks whether EXUSIAI
            // has a Lappland component.
            if (GameObject.Find("EXUSIAI").GetComponent<Lappland>())
            {
                silence = true;
            }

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


            // Same check as for magic hits, so melee hits also select the Body2 corpse.
            if (GameObject.Find("EXUSIAI").GetComponent<Lappland>())
            {
                silence = true;
            }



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
        Invoke("ResetColor", 0.1f); // 0.1秒后恢复颜色
    }
    private void ResetColor()
    {
        Sr.color = OriginalColor; // 恢复原始颜色
    }




}
