/*
 * Walks a ground enemy horizontally, applies damage and knockback from player attacks, and removes
 * the enemy on death. FixedUpdate moves it toward its localScale.x side, and OnTriggerEnter2D
 * lowers Hp by tag and pushes it away from the hit. When Update sees Hp at or below zero, it
 * lowers a shared enemy counter, leaves a body object with the same facing and destroys this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Enemy1 : MonoBehaviour
{
    public int Hp;
    public float Speed;
    public GameObject Body;
    public AudioSource HurtSound;

    private SpriteRenderer Sr;
    private Color OriginalColor;

    private Rigidbody2D myrb; 
    // Start is called before the first frame update
    void Start()
    {
        myrb = gameObject.GetComponent<Rigidbody2D>(); 
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0) 
        {
            // GameObject.Find returns null when no object has this name, and the field access
            // would then throw.
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -- ;
            GameObject bodyExit;
            bodyExit = Instantiate(Body, transform.position, Quaternion.identity);
            bodyExit.transform.localScale = transform.localScale;
            Destroy(gameObject);
        }
    }
    private void FixedUpdate()
    {
        move();
        
    }
    void move() 
    {
        // Speed is signed by localScale.x, so flipping the scale reverses the walk.
        transform.position = new Vector2(transform.position.x + Speed * transform.localScale.x * Time.deltaTime, transform.position.y);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet")) 
        {
            Hp--;
            // Knockback pushes away from the hitting object, so a hit from the left gives a +x
            // impulse. The impulse is 2 for bullets, 4 for magic and 10 for melee.
            if (other.gameObject.transform.position.x < transform.position.x) 
            {
                myrb.AddForce(new Vector2(2f, 0), ForceMode2D.Impulse);
            }
            else 
            {
                myrb.AddForce(new Vector2(-2f, 0), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic"))
        {
            // Magic and melee hits read their damage from the hitting object's MagicExplode or
            // NSlash component.
            Hp=Hp-other.GetComponent<MagicExplode>().Damage;
            if (other.gameObject.transform.position.x < transform.position.x) 
            {
                myrb.AddForce(new Vector2(4f, 0), ForceMode2D.Impulse);
            }
            else 
            {
                myrb.AddForce(new Vector2(-4f, 0), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            Hp=Hp-other.GetComponent<NSlash>().Damage;
            if (other.gameObject.transform.position.x < transform.position.x) 
            {
                myrb.AddForce(new Vector2(10f, 0), ForceMode2D.Impulse);
            }
            else 
            {
                myrb.AddForce(new Vector2(-10f, 0), ForceMode2D.Impulse);
            }
            HurtSound.Play();
            FlashColor();
        }
    }
    private void FlashColor()
    {
        // 将颜色设置为红色
        Sr.color = Color.red;

        // 延迟恢复颜色
        Invoke("ResetColor", 0.1f);
    }

    private void ResetColor()
    {
        // 恢复原始颜色
        Sr.color = OriginalColor;
    }
}
