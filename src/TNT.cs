/*
 * Gives a charge 15 health that bullets, magic and melee hits wear down, removing it at zero,
 * while a timer started on spawn blasts it after three seconds into an effect and seven randomly
 * rotated, launched bombs.
 */
using System.Collections;
using UnityEngine;

public class TNT : MonoBehaviour
{
    private int Hp;
    private SpriteRenderer Sr;
    private Color OriginalColor;
    public AudioSource HurtSound;
    public GameObject Bomb;
    public GameObject Explosion;

    private void Start()
    {
        Hp = 15;
        Sr = GetComponent<SpriteRenderer>();
        // Saved so ResetColor can restore the tint after each red flash.
        OriginalColor = Sr.color;

        // Destroying the object first stops this coroutine, so a charge killed by hits never
        // explodes.
        StartCoroutine(Explode());
    }

    private void Update()
    {
    }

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
            // Damage comes from the hitter's component; untagged contacts change nothing but still
            // reach the check below.
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }

        if (Hp <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void FlashColor()
    {
        Sr.color = Color.red;
        Invoke(nameof(ResetColor), 0.1f);
    }

    private void ResetColor()
    {
        Sr.color = OriginalColor;
    }

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(3f);

        Instantiate(Explosion, transform.position, Quaternion.identity);

        for (int i = 0; i < 7; i++)
        {
            Quaternion Angle = Quaternion.Euler(0, 0, Random.Range(0, 360));
            GameObject bomb = Instantiate(Bomb, transform.position, Angle);

            // Integer Random.Range excludes its maximum, giving horizontal -30..29 and vertical
            // 20..29, so bombs scatter upward.
            bomb.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-30, 30), Random.Range(20, 30)), ForceMode2D.Impulse);
        }

        Destroy(gameObject);
    }
}
