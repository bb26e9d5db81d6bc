/*
 * Drives a slash effect whose behaviour is picked by its flags. Ska, Lap and plain slashes stay
 * glued to their owner's position and scale every frame, while Big and Ash slashes fly sideways on
 * their own and expire on a timer. On trigger contact, Lap slashes feed the Lappland component's
 * BloodNumber and shorten its skill cooldown. Ash slashes feed whichever object is currently named
 * EXUSIAI, then break on solid hits.
 */
using UnityEngine;

public class NSlash : MonoBehaviour
{
    public GameObject Texas;
    public GameObject Lappland;
    public GameObject Skadi;
    public bool Ash;
    public bool Big;
    public bool Lap;
    public bool Ska;
    /// <summary>
    /// Sniper subtracts this from its Hp when it is touched by a Melee-tagged collider carrying
    /// this component.
    /// </summary>
    public int Damage;
    // Start is called before the first frame update
    void Start()
    {
        if (Ash)
        {
            Destroy(gameObject, 5);
        }
        if (Big)
        {
            // A Big slash lives half a second and starts one unit above its spawn point.
            Destroy(gameObject, 0.5f);
            transform.position = new Vector2(transform.position.x, transform.position.y + 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Ska)
        {
            transform.localScale = Skadi.transform.localScale;
            transform.position = Skadi.transform.position;
        }
        if (!Ska)
        {
            if (!Big && !Ash)
            {
                if (!Lap)
                {
                    // Copying the owner's localScale also copies its facing, so a flipped owner
                    // flips the slash.
                    transform.localScale = Texas.transform.localScale;
                    transform.position = Texas.transform.position;
                }
                if (Lap)
                {
                    transform.localScale = Lappland.transform.localScale;
                    transform.position = Lappland.transform.position;
                }
            }
            else
            {
                // The travel direction comes from the sign of localScale.x. At 36 units per
                // second, a 60 fps frame moves about 0.6 units.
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
    void OnTriggerEnter2D(Collider2D other)
    {
        // Each qualifying hit adds 2 while BloodNumber is under 40, so the value can pass the cap
        // (39 becomes 41). An active skill cooldown is cut by half a second per hit.
        if (Lap == true)
        {
            if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Boss"))
            {
                if (Lappland.GetComponent<Lappland>().BloodNumber < 40)
                {
                    Lappland.GetComponent<Lappland>().BloodNumber = Lappland.GetComponent<Lappland>().BloodNumber + 2;
                }
                if(Lappland.GetComponent<Lappland>().Skill1Cooling)
                {
                    Lappland.GetComponent<Lappland>().Skill1CoolDowmTimer -= 0.5f;
                }
            }
            else if (other.gameObject.transform.name == "RedSwordBOSS")
            {
                if (Lappland.GetComponent<Lappland>().BloodNumber < 40)
                {
                    Lappland.GetComponent<Lappland>().BloodNumber = Lappland.GetComponent<Lappland>().BloodNumber + 2;
                }
                if (Lappland.GetComponent<Lappland>().Skill1Cooling)
                {
                    Lappland.GetComponent<Lappland>().Skill1CoolDowmTimer -= 0.5f;
                }
            }
        }
        if (Ash == true)
        {
            if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Boss"))
            {
                // A missing Unity component converts to false, so this gain only happens while the
                // character named EXUSIAI has a Lappland component. The step is +1 here, so 39
                // becomes 40 at most.
                if (GameObject.Find("EXUSIAI").GetComponent<Lappland>())
                {
                    if (GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber < 40)
                    {
                        GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber = GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber + 1;
                    }
                }

            }
            else if (other.gameObject.transform.name == "RedSwordBOSS")
            {
                if (GameObject.Find("EXUSIAI").GetComponent<Lappland>())
                {
                    if (GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber < 40)
                    {
                        GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber = GameObject.Find("EXUSIAI").GetComponent<Lappland>().BloodNumber + 1;
                    }
                }

            }
	    // Only Ash slashes reach this check. They are destroyed on any tag outside this list, such
	    // as Enemy or Boss.
	    if (!other.gameObject.CompareTag("Player") && !other.gameObject.CompareTag("Bullet") && !other.gameObject.CompareTag("EnemyBullet") && !other.gameObject.CompareTag("Trigger") && !other.gameObject.CompareTag("BossBullet") && !other.gameObject.CompareTag("Magic") && !other.gameObject.CompareTag("Melee"))
            {
                Destroy(gameObject);
            }
        }
    }
}
