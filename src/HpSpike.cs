/*
 * A destructible obstacle with 3 hit points that takes trigger hits much as the boss does. It
 * flashes red on each hit and destroys itself once Hp reaches zero.
 */
using UnityEngine;

public class HpSpike : MonoBehaviour
{
    int Hp;
    SpriteRenderer Sr;
    Color OriginalColor;

    public AudioSource HurtSound;
    // Start is called before the first frame update
    void Start()
    {
        Hp = 3;
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
    }


    // Update is called once per frame
    void Update()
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
            // Unlike the boss, Magic always deals its full Damage here, and IsSkill is not
            // checked.
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        if (other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        // Checked after all the damage from the same contact, so a hit taking Hp from 1 to -2
        // still destroys the spike.
        if (Hp <= 0)
        {
            Destroy(gameObject);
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
