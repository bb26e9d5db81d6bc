/*
 * Short-lived effect that removes itself: a plain one turns half transparent and lasts 0.5 s,
 * while a skill or sword one lasts 3 s. A skill one also travels 36 units per second toward its
 * facing. MagicTrigger fills in Damage when it spawns the effect.
 */
using UnityEngine;

public class MagicExplode : MonoBehaviour
{
    public int Damage;
    public bool IsSkill;
    public bool IsSword;
    // Start is called before the first frame update
    void Start()
    {
        if (!IsSkill && !IsSword)
        {
            Color color = transform.GetComponent<SpriteRenderer>().color;
            color.a = 0.5f;
            transform.GetComponent<SpriteRenderer>().color = color;
            Destroy(gameObject, 0.5f);
        }
        else if (IsSkill)
        {
            Destroy(gameObject, 3f);
        }
        else if (IsSword)
        {
            Destroy(gameObject, 3f);
        }


    }

    private void FixedUpdate()
    {
        if (IsSkill)
        {
        if (transform.localScale.x > 0)
                {
                    transform.position += transform.right * 36 * Time.deltaTime;
                }
                else
                {
                    transform.position -= transform.right * 36 * Time.deltaTime;
                }
        }
    }
}
