/*
 * Runs a two-phase boss. Each frame, Update refreshes the health slider and asks StateChange to
 * start the next attack coroutine whenever none is running: four patterns cycle in phase one, and
 * six once Hp falls to 500. The shared Attacking flag is the handshake: StateChange sets it and
 * picks a coroutine by State, and each coroutine clears it when done. The exception is Attack1,
 * whose dash hands off to FixedUpdate and Dash to clear the flag. Attacks spawn redwind
 * projectiles or redwarn markers, and each marker turns into a slash 0.8 seconds later. Trigger
 * contacts lower Hp until the boss dies and leaves Body behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RedBOSS : MonoBehaviour
{
    /// <summary>
    /// Current health. Update copies it to HpBar each frame, 500 or less switches to phase two, and
    /// 0 or less kills the boss.
    /// </summary>
    public int Hp;
    public float Speed;
    /// <summary>
    /// Prefab spawned at the boss's position on death.
    /// </summary>
    public GameObject Body;
    /// <summary>
    /// Warning marker prefab. Each instance destroys itself after 0.8 seconds and leaves a RedSlash
    /// with the same position and rotation.
    /// </summary>
    public GameObject redwarn;
    /// <summary>
    /// Projectile prefab fired in fans. Its second flag picks 10 damage instead of 5.
    /// </summary>
    public GameObject redwind;
    /// <summary>
    /// Hitbox object switched on for 0.3 seconds per slash in Attack3.
    /// </summary>
    public GameObject myattack;
    /// <summary>
    /// Its BGMControll receives 7 on Awake and 4 on death.
    /// </summary>
    public GameObject BGMcontroll;
    /// <summary>
    /// Activated once, when phase two begins.
    /// </summary>
    public GameObject Fire;

    /// <summary>
    /// Its x is where Attack5 and Attack8 move the boss, keeping the boss's own height.
    /// </summary>
    public Transform Mid;
    public Transform Left;
    public Transform Right;
    public Transform Target;

    public AudioSource HurtSound;
    public AudioSource FlashSound;
    public AudioSource FireSound;
    
    public Slider HpBar;
    
    private SpriteRenderer Sr;
    /// <summary>
    /// Captured once in Start, so however many flashes overlap, ResetColor always restores this
    /// colour rather than red.
    /// </summary>
    private Color OriginalColor;
    private Rigidbody2D myrb;
    private Animator myanim;

    /// <summary>
    /// Index of the next attack: 0 to 3 in phase one, 0 to 5 in phase two. StateChange wraps it,
    /// then increments it after each start.
    /// </summary>
    private int State;
    /// <summary>
    /// Set once, when Hp first drops to 500 or below, and never cleared.
    /// </summary>
    private bool Second;
    /// <summary>
    /// True while an attack runs. While it is set, StateChange starts nothing new.
    /// </summary>
    private bool Attacking;
    /// <summary>
    /// Set by Attack1. While it is set, FixedUpdate calls Dash each physics step, until Dash clears
    /// it.
    /// </summary>
    private bool Dashing;
    /// <summary>
    /// Straight-line distance to the player when the dash starts, including any height difference.
    /// </summary>
    private float Distance;
    private Transform PlayerRecord;
    /// <summary>
    /// How far the current dash has gone. Dash resets it to 0 when the run ends.
    /// </summary>
    private float DashTravelled;

    void Start()
    {
        Attacking = false;
        State = 0;
        
        myrb = GetComponent<Rigidbody2D>();
        Sr = GetComponent<SpriteRenderer>();
        myanim = GetComponent<Animator>();
        OriginalColor = Sr.color;
        
    }

    void Awake()
    {
        // Awake runs before any Start, so the boss's music is requested as soon as the object
        // wakes.
        BGMcontroll.GetComponent<BGMControll>().BGMchange(7);
    }

    void Update()
    {
        HpBar.value = Hp;
        
        // Called before the phase check, so on the frame Hp crosses 500 a phase-one attack can
        // still be picked first.
        StateChange();
        
        // Switching phase does not stop the running coroutine. It only resets State, so the next
        // attack chosen after Attacking clears is Attack5.
        if(Hp<=500 && !Second)
        {
            Second = true;
            Fire.SetActive(true);
            State = 0;
        }
        
        // The phase check above runs first, so a hit that takes Hp from above 500 straight to 0
        // still activates Fire on this last frame.
        if(Hp<=0)
        {
            BGMcontroll.GetComponent<BGMControll>().BGMchange(4);
            // Lowers a shared enemy count kept on a scene object found by name.
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount--;
            Instantiate(Body,transform.position,Quaternion.identity);
            // Destroying the object also stops every coroutine this component started.
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        // Dash moves the transform directly in physics steps, where Time.deltaTime equals the
        // fixed timestep.
        if (Dashing)
        {
            Dash();
        }
    }

    private void StateChange()
    {
        if (!Attacking)
        {
            Attacking = true;
            if (!Second)
            {
                // Wraps after Attack4, so phase one repeats Attack1, Attack2, Attack3, Attack4.
                if (State == 4)
                {
                    State = 0;
                }
                
                if(State == 0)
                {
                    StartCoroutine(Attack1());
                }

                if (State == 1)
                {
                    StartCoroutine(Attack2());
                }
                
                if (State == 2)
                {
                    StartCoroutine(Attack3());
                }

                if (State == 3)
                {
                    StartCoroutine(Attack4());
                }
            }
            else
            {
                // Wraps after Attack10, giving the phase-two cycle Attack5 to Attack10.
                if (State == 6)
                {
                    State = 0;
                }
                
                if(State == 0)
                {
                    StartCoroutine(Attack5());
                }

                if (State == 1)
                {
                    StartCoroutine(Attack6());
                }
                
                if (State == 2)
                {
                    StartCoroutine(Attack7());
                }

                if (State == 3)
                {
                    StartCoroutine(Attack8());
                }
                
                if (State == 4)
                {
                    StartCoroutine(Attack9());
                }
                
                if (State == 5)
                {
                    StartCoroutine(Attack10());
                }
            }

            // Advances as soon as an attack starts, so State already names the pattern after the
            // running one.
            State++;
        }
    }
    /// <summary>
    /// Faces the player, waits a second, faces again, then starts the dash. It leaves Attacking
    /// set, because Dash clears it when the run ends.
    /// </summary>
    IEnumerator Attack1()
    {
        // Scale x is 1 when the player is to the right and -1 otherwise. Dash and the hop impulses
        // use this sign as the facing direction.
        if(transform.position.x<GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1,1,1);
        }
        else
        {
            transform.localScale = new Vector3(-1,1,1);
        }
        
        yield return new WaitForSeconds(1);
        if(transform.position.x<GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1,1,1);
        }
        else
        {
            transform.localScale = new Vector3(-1,1,1);
        }

        PlayerRecord = GameObject.Find("EXUSIAI").transform;
        // Measured in 3D, so a height gap lengthens the horizontal run. Dash adds 3 more units, so
        // the boss passes the recorded spot.
        Distance = Vector3.Distance(transform.position, PlayerRecord.position);
        
        Dashing = true;
        myanim.SetInteger("State", 1);
    }

    /// <summary>
    /// Three hops, each followed by three volleys 0.2 seconds apart, then 1.2 seconds before the
    /// next hop. That gives 2.5 + 3 × 1.8 + 2 = 9.9 seconds until Attacking clears.
    /// </summary>
    IEnumerator Attack2()
    {
        yield return new WaitForSeconds(2.5f);
        myanim.SetInteger("State", 2);
        for(int i=0;i<3;i++)
        {
            // Impulse of 4 against the facing sign and 20 upward, so each hop carries the boss
            // back from the player.
            myrb.AddForce(new Vector2(-4*transform.localScale.x, 20), ForceMode2D.Impulse);
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.2f);
                // Re-faces the player before every volley, so the next hop's impulse is also
                // directed away from the player.
                if(transform.position.x<GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1,1,1);
                }
                else
                {
                    transform.localScale = new Vector3(-1,1,1);
                }

                Vector2 r = GameObject.Find("EXUSIAI").transform.position - transform.position;
                FireSound.Play();
                for (int k = 0; k < 7; k++)
                {
                    // FromToRotation turns local up onto the direction to the player. The z offset
                    // -50 + 25k then gives -50, -25, 0, 25, 50, 75 and 100 degrees for k = 0 to 6.
                    Quaternion q = Quaternion.FromToRotation(Vector3.up, r);
                    q = Quaternion.Euler(q.eulerAngles.x, q.eulerAngles.y, q.eulerAngles.z - 50 + 25*k); 
                    Instantiate(redwind, transform.position, q);
                }
            }

            yield return new WaitForSeconds(1.2f);
        }

        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(2);
        Attacking = false;
    }
    IEnumerator Attack3()
    {
        // Random.Range with ints excludes the upper bound, so r is 0 or 1. A 1 puts the boss 4
        // units left of the player and a 0 puts it 4 units right, both at the boss's current
        // height.
        int r = Random.Range(0, 2);
        if (r == 1)
        {
            transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x - 4, transform.position.y);
        }

        if (r == 0)
        {
            transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x + 4, transform.position.y);
        }
        FlashSound.Play();
        
        // Faces the player from whichever side the boss landed on before slashing.
        if(transform.position.x<GameObject.Find("EXUSIAI").transform.position.x)
        {
            transform.localScale = new Vector3(1,1,1);
        }
        else
        {
            transform.localScale = new Vector3(-1,1,1);
        }

        yield return new WaitForSeconds(0.5f);
        // Two slashes. Each sets an animation state, waits 0.1 seconds, then enables myattack for
        // 0.3 seconds.
        myanim.SetInteger("State", 4);
        FireSound.Play();
        yield return new WaitForSeconds(0.1f);
        myattack.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        myattack.SetActive(false);
        
        myanim.SetInteger("State", 5);
        FireSound.Play();
        yield return new WaitForSeconds(0.1f);
        myattack.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        myattack.SetActive(false);
        
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    
    /// <summary>
    /// Moves 15 units above the player and sets a downward speed of 10. Attacking clears 1.5
    /// seconds later whether or not the boss has landed.
    /// </summary>
    IEnumerator Attack4()
    {
        yield return new WaitForSeconds(0.5f);
        myanim.SetInteger("State", 3);
        transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x,
            GameObject.Find("EXUSIAI").transform.position.y + 15);
        FlashSound.Play();
        myrb.velocity = new Vector3(0,-10,0);
        yield return new WaitForSeconds(1.5f);
        Attacking = false;
    }
    
    /// <summary>
    /// From Mid's x, fires five rounds one second apart. Each round sends five phase-two winds at
    /// -90, -45, 0, 45 and 90 degrees about z.
    /// </summary>
    IEnumerator Attack5()
    {
        myanim.SetInteger("State", 0);
        
        transform.position = new Vector2(Mid.position.x, transform.position.y);
        yield return new WaitForSeconds(1.5f);
        FlashSound.Play();
        for(int i=0;i<5;i++)
        {
            FireSound.Play();
            for (int j = 0; j < 5; j++)
            {
                Quaternion q = Quaternion.Euler(0, 0, -90+45*j);
                GameObject wind = Instantiate(redwind, transform.position, q);
                // Setting second makes each wind deal 10 instead of 5.
                wind.GetComponent<RedWind>().second = true;
            }

            yield return new WaitForSeconds(1);
        }

        Attacking = false;
    }

    /// <summary>
    /// Places warnings on the player's current position. First comes one turned 90 degrees, then
    /// one unrotated a second later. After 2 more seconds, three turned and three unrotated follow
    /// 0.1 seconds apart, each reading the player's position again.
    /// </summary>
    IEnumerator Attack6()
    {
        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(1);
        Quaternion q = Quaternion.Euler(0,0,90);
        Instantiate(redwarn,
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y), q);
        yield return new WaitForSeconds(1);
        Instantiate(redwarn,new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y),Quaternion.identity);
        yield return new WaitForSeconds(2);

        for (int i = 0; i < 3; i++)
        {
            Instantiate(redwarn, 
                new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y), q);
            yield return new WaitForSeconds(0.1f);
        }

        for (int i = 0; i < 3; i++)
        {
            Instantiate(redwarn,new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y),Quaternion.identity);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.5f);
        
        Attacking = false;
    }

    /// <summary>
    /// Makes the same drop as Attack4, then spawns two rows of 40 warnings at height -80, spaced 4
    /// apart, with the second row a second later.
    /// </summary>
    IEnumerator Attack7()
    {
        myanim.SetInteger("State", 3);
        FlashSound.Play();
        transform.position = new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y + 15);
        myrb.velocity = new Vector2(0, -10);
        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < 40; i++)
        {
            // For boss x = 0 the first row runs from -80 to 76 and the second from -78 to 78,
            // filling the gaps between markers. Each row centres on the boss's x at the moment it
            // spawns.
            Instantiate(redwarn, new Vector2(transform.position.x - 80 + i * 4, -80), Quaternion.identity);
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 40; i++)
        {
            Instantiate(redwarn, new Vector2(transform.position.x - 78 + i * 4, -80), Quaternion.identity);
        }
        
        myanim.SetInteger("State", 0);
        Attacking = false;
    }

    /// <summary>
    /// Builds rows like Attack7's but from Mid, plus ten warnings turned 90 degrees at the fixed x
    /// 1329.
    /// </summary>
    IEnumerator Attack8()
    {
        FlashSound.Play();
        transform.position = new Vector2(Mid.transform.position.x, transform.position.y);
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < 40; i++)
        {
            Instantiate(redwarn, new Vector2(transform.position.x - 80 + i * 4, -80), Quaternion.identity);
        }
        
        for (int i = 0; i < 10; i++)
        {
            // These are heights -88.6 to -52.6 in steps of 4. The later set starts at -86.6,
            // offset by 2 like the second row.
            Instantiate(redwarn, new Vector2(1329, -88.6f + 4 * i), Quaternion.Euler(0,0,90));
        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 40; i++)
        {
            Instantiate(redwarn, new Vector2(transform.position.x - 78 + i * 4, -80), Quaternion.identity);
        }

        for (int i = 0; i < 10; i++)
        {
            Instantiate(redwarn, new Vector2(1329, -86.6f + 4 * i), Quaternion.Euler(0,0,90));
        }

        yield return new WaitForSeconds(1f);
        myanim.SetInteger("State", 0);
        Attacking = false;
    }
    
    /// <summary>
    /// Repeats Attack2 with two hops instead of three and phase-two winds, taking 2.5 + 2 × 1.8 + 2
    /// = 8.1 seconds until Attacking clears.
    /// </summary>
    IEnumerator Attack9()
    {
        yield return new WaitForSeconds(2.5f);
        myanim.SetInteger("State", 2);
        for(int i=0;i<2;i++)
        {
            myrb.AddForce(new Vector2(-4*transform.localScale.x, 20), ForceMode2D.Impulse);
            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.2f);
                if(transform.position.x<GameObject.Find("EXUSIAI").transform.position.x)
                {
                    transform.localScale = new Vector3(1,1,1);
                }
                else
                {
                    transform.localScale = new Vector3(-1,1,1);
                }

                Vector2 r = GameObject.Find("EXUSIAI").transform.position - transform.position;
                FireSound.Play();
                for (int k = 0; k < 7; k++)
                {
                    Quaternion q = Quaternion.FromToRotation(Vector3.up, r);
                    q = Quaternion.Euler(q.eulerAngles.x, q.eulerAngles.y, q.eulerAngles.z - 50 + 25*k); 
                    GameObject wind = Instantiate(redwind, transform.position, q);
                    wind.GetComponent<RedWind>().second = true;
                }
            }

            yield return new WaitForSeconds(1.2f);
        }

        myanim.SetInteger("State", 0);
        yield return new WaitForSeconds(2);
        Attacking = false;
    }

    IEnumerator Attack10()
    {
        // Spawns six warnings on the player's position, each at a random whole-degree angle from 0
        // to 359. The gaps shrink from 1 second to 0.2, then a 2-second rest follows.
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y),
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(1);
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y),
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(0.8f);
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y),
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(0.6f);
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y), 
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(0.4f);
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y), 
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(0.2f);
        Instantiate(redwarn, 
            new Vector2(GameObject.Find("EXUSIAI").transform.position.x, GameObject.Find("EXUSIAI").transform.position.y), 
            Quaternion.Euler(0,0,Random.Range(0,360)));
        yield return new WaitForSeconds(2f);

        Attacking = false;
    }

    /// <summary>
    /// Bullets take 1 Hp, non-skill magic takes its MagicExplode Damage, skill magic takes 1, and
    /// melee takes NSlash Damage. Each hit plays HurtSound and flashes red.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Bullet"))
        { 
            Hp --;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic") && !other.GetComponent<MagicExplode>().IsSkill)
        {
            Hp -= other.GetComponent<MagicExplode>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        else if (other.gameObject.CompareTag("Magic") && other.GetComponent<MagicExplode>().IsSkill)
        {
            Hp -= 1;
            HurtSound.Play();
            FlashColor();
        }
        else if(other.gameObject.CompareTag("Melee"))
        {
            Hp -= other.GetComponent<NSlash>().Damage;
            HurtSound.Play();
            FlashColor();
        }
        
        // Checked apart from the damage chain. Whichever of the five character components the
        // player object has takes 5 on contact.
        if(other.gameObject.CompareTag("Player"))
        {
            if (other.GetComponent<EXUSIAI_Move>())
            { 
                other.GetComponent<EXUSIAI_Move>().TakeDamage(5);
            }
            if (other.GetComponent<Mostima>())
            { 
                other.GetComponent<Mostima>().TakeDamage(5);
            }
            if (other.GetComponent<Texsas>())
            { 
                other.GetComponent<Texsas>().TakeDamage(5);
            }
            if (other.GetComponent<Lappland>())
            { 
                other.GetComponent<Lappland>().TakeDamage(5);
            }
            if (other.GetComponent<Skadi>())
            { 
                other.GetComponent<Skadi>().TakeDamage(5);
            }
        }
    }
    
    /// <summary>
    /// Each call adds 25 × deltaTime to DashTravelled and moves the boss that far in the facing
    /// direction until the total reaches Distance + 3. For example, a Distance of 12 stops after 15
    /// units, which is 0.6 seconds.
    /// </summary>
    void Dash()
    {
        DashTravelled += 25 * Time.deltaTime;
        if(Distance+3 > DashTravelled)
        {
            transform.position = new Vector2(transform.position.x + 25 * transform.localScale.x * Time.deltaTime, transform.position.y);
        }
        else
        {
            // Ending the dash clears Attacking, which is what lets StateChange pick the next
            // attack after Attack1.
            Attacking = false;
            Dashing = false;
            DashTravelled = 0;
            
            myanim.SetInteger("State", 0);
        }
    }
    
    void FlashColor()
    {
        // Every hit schedules its own ResetColor 0.1 seconds later.
        Sr.color = Color.red;
        Invoke("ResetColor",0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }
}
