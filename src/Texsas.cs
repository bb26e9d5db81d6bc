/*
 * Drives one playable character from on-screen buttons. Update reads ButtonExtension flags for
 * walking, jumping, a three-step melee combo, a sword-rain skill and switching to another
 * character. FixedUpdate runs the ground check, jumping, animation flags, movement and the timers
 * that refill slash charges, count down the skill cooldown and regenerate health. Update and
 * FixedUpdate pass input through shared fields such as Walking, Direc, JumpPressed and Holding:
 * Update sets them and FixedUpdate consumes them. Health falls through trigger, collision and
 * TakeDamage paths that share one invulnerability timer, and at zero the death is recorded in
 * PlayerPrefs and the scene reloads. The active character carries the name EXUSIAI, which enemy
 * scripts look up with GameObject.Find.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Texsas : MonoBehaviour
{

    private Rigidbody2D rb;
    private Animator myanime;
    /// <summary>
    /// Seconds left on the sword-rain cooldown; it counts down only while Skill1Cooling is set and
    /// goes back to 15 when it reaches zero.
    /// </summary>
    float Skill1CoolDowmTimer = 15f;
    /// <summary>
    /// Seconds until the next regenerated hit point; it runs only while Hp is not 6.
    /// </summary>
    float Skill2Timer = 5;
    /// <summary>
    /// Invulnerability window after a hit. It starts at 1.5, so the character cannot be hurt during
    /// its first 1.5 s, and every damage path waits for it to reach zero.
    /// </summary>
    float DamageTimer = 1.5f;


    /// <summary>
    /// Current health; the UI treats 6 as the maximum, and regeneration stops when Hp equals 6.
    /// </summary>
    public int Hp;
    public float Speed;
    public float JumpForce;
    public float HoldForce;
    /// <summary>
    /// Seconds in which a held jump still adds HoldForce; reset to 0.3 whenever the hold ends.
    /// </summary>
    public float HoldTimer;
    /// <summary>
    /// Centre and layer mask of the 0.1-unit ground probe in FixedUpdate.
    /// </summary>
    public Transform GroundCheck;
    public LayerMask groud;
    public GameObject Slash;
    public GameObject BigSlash;
    public GameObject SkillSword;
    public GameObject EXUSIAI;
    public GameObject Mostima;
    public GameObject Lappland;
    public GameObject Skadi;
    public AudioSource ShootSound;
    public AudioSource JumpSound;
    public AudioSource DamagedSound;
    public AudioSource HealSound;
    public AudioSource Skill1Sound;

    public AudioSource Fire1;
    public AudioSource Fire2;
    public AudioSource Fire3;
    public AudioSource Fire4;
    public AudioSource Fire5;
    public AudioSource Heal;
    public AudioSource Action1;
    public AudioSource Action2;
    public AudioSource Fail;

    public Slider HealthBar;
    public Slider ForceBar;
    public Text HpText;
    public Text WaveText;
    public Text Skill1CooldownText;
    public Text Skill2CooldownText;


    public bool isGround;
    public bool isJump;
    public bool Holding;
    /// <summary>
    /// Set by Update on a jump click and cleared by Jump on the next physics step, so one click
    /// yields at most one jump.
    /// </summary>
    bool JumpPressed;
    /// <summary>
    /// Jumps left before landing: 2 on the ground, one spent by the ground jump and one by the air
    /// jump.
    /// </summary>
    int JumpCount;

    public Image Skill1Icon;
    public Image Skill1Border;
    public Image Skill2Icon;
    bool Skill1Cooling;

    SpriteRenderer Sr;
    Color OriginalColor;


    /// <summary>
    /// Time left to chain the next attack into the combo; each attack sets it to 1 s.
    /// </summary>
    float ComboTimer = 1;
    /// <summary>
    /// Next combo step, 1 to 3, sent to the Animator as the Attack integer.
    /// </summary>
    int ComboNumber = 1;
    /// <summary>
    /// Seconds the slash stays visible after an attack before it is hidden and Attack returns to 0.
    /// </summary>
    float AttackTimer = 0.2f;
    /// <summary>
    /// Lock-out before attacks are accepted; it is set only here and after the third combo hit, so
    /// the first 0.3 s and the 0.3 s after each finisher ignore the fire button.
    /// </summary>
    float AttackCool = 0.3f;

    /// <summary>
    /// Charges for the projectile slash, 0 to 5; each attack spends one and FixedUpdate restores
    /// one every 2 s while the count is below 5.
    /// </summary>
    int WaveNumber = 5;
    float WaveTimer = 2;


    void Start()
    {
        // The EXUSIAI field's object is hidden and this object takes the name EXUSIAI, so name
        // lookups target this character.
        EXUSIAI.SetActive(false);
        transform.name = "EXUSIAI";
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        Skill1Border.color = Color.black;
        rb = GetComponent<Rigidbody2D>();
        myanime = GetComponent<Animator>();

    }

    int VoiceCount;


    void Awake()
    {
        // VoiceCount starts at 0 on each new instance, so the voice line plays once per load.
        if (VoiceCount == 0)
        {
            if (PlayerPrefs.GetInt("Dead") == 1)
            {
                Fail.Play();
            }
            else
            {
                // Random.Range(0, 2) returns 0 or 1, so each action line plays half the time.
                if (Random.Range(0, 2) < 1)
                {
                    Action1.Play();
                }
                else
                {
                    Action2.Play();
                }
            }
            VoiceCount++;
        }
    }

    public Button LeftB;
    public Button RightB;
    public Button JumpB;
    public Button FireB;

    public Button E1B;
    public Button E2B;
    public Button E3B;
    public Button E4B;
    public Button Ska;

    public Button Skill1B;
    public Button Skill2B;

    public Button JumpB2;

    public bool Walking;
    int Direc;



    void Update()
    {

        // Every frame hides the other characters; a switch below shows one of them and then
        // deactivates this object, so this Update stops hiding it.
        Lappland.SetActive(false);
        Mostima.SetActive(false);
        EXUSIAI.SetActive(false);
        Skadi.SetActive(false);



        HealthBar.value = Hp;
        HpText.text = Hp.ToString() + "/6";
        WaveText.text = WaveNumber.ToString();
        ForceBar.value = WaveNumber;

        //Walk Button
        if (LeftB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;

            Direc = -1;
        }

        if (RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;

            Direc = +1;
        }

        if (!LeftB.GetComponent<ButtonExtension>().isEnter && !RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = false;
        }

        // Run sets Walking true on the Animator each physics step; here it is cleared once neither
        // button is held.
        if (!Walking)
        {
            myanime.SetBool("Walking", false);
        }

        //Jump Button

        if (JumpB.GetComponent<ButtonExtension>().isClick || JumpB2.GetComponent<ButtonExtension>().isClick && JumpCount > 0)
        {
            // A click arms two things: a jump through JumpPressed, which Jump reads, and a held
            // boost through Holding, which HoldJump reads.
            JumpPressed = true;
            Holding = true;
        }
        // isClick is a one-shot flag; clearing it on both buttons every frame keeps one tap from
        // being read twice.
        JumpB.GetComponent<ButtonExtension>().isClick = false;
        JumpB2.GetComponent<ButtonExtension>().isClick = false;

        // Holding ends as soon as neither jump button is down, which cuts the HoldJump boost short
        // for a tap.
        if (!JumpB.GetComponent<ButtonExtension>().isDown && !JumpB2.GetComponent<ButtonExtension>().isDown)
        {
            Holding = false;
        }


        //FIre Button

        if (FireB.GetComponent<ButtonExtension>().isClick)
        {
            // The flag is cleared before the cooldown check, so a click during AttackCool is
            // dropped rather than queued.
            FireB.GetComponent<ButtonExtension>().isClick = false;

            if (AttackCool <= 0)
            {
                // Inside the combo window the current step plays; otherwise the else branch
                // restarts the combo at step 1.
                if (ComboTimer > 0)
                {
                    myanime.SetInteger("Attack", ComboNumber);
                    ShootSound.Play();
                    // Turning the slash off and then on re-enables it even when it is still
                    // visible from the previous hit.
                    Slash.SetActive(false);
                    Slash.SetActive(true);

                    if (WaveNumber > 0)
                    {
                        // The projectile copies the character's localScale, so the -1 x scale used
                        // when facing left mirrors it.
                        Instantiate(BigSlash, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
                        WaveNumber--;
                    }



                    ComboNumber++;
                    ComboTimer = 1;
                    AttackTimer = 0.2f;
                    // Example: hits one, two and three set ComboNumber to 2, 3 and 4; at 4 it
                    // wraps to 1 and AttackCool becomes 0.3, giving a pause after every third hit.
                    if (ComboNumber == 4)
                    {
                        ComboNumber = 1;
                        AttackCool = 0.3f;
                    }

                }
                else
                {
                    ShootSound.Play();
                    Slash.SetActive(false);
                    Slash.SetActive(true);

                    if (WaveNumber > 0)
                    {
                        Instantiate(BigSlash, transform.position, Quaternion.identity).transform.localScale = transform.localScale;
                        WaveNumber--;
                    }


                    // A restart plays step 1 and sets the next step to 2, because this hit already
                    // counts as the first.
                    ComboNumber = 2;
                    myanime.SetInteger("Attack", 1);
                    ComboTimer = 1;
                    AttackTimer = 0.2f;
                }
            }

        }

        //Skills

        if (Skill1B.GetComponent<ButtonExtension>().isDown && !Skill1Cooling)
        {

            // Integer Random.Range excludes the maximum, so this picks 1 to 5 and exactly one of
            // the five lines plays.
            int FireMusic = Random.Range(1, 6);

            if (FireMusic == 1)
            {
                Fire1.Play();
            }

            else if (FireMusic == 2)
            {
                Fire2.Play();
            }

            else if (FireMusic == 3)
            {
                Fire3.Play();
            }

            else if (FireMusic == 4)
            {
                Fire4.Play();
            }

            else if (FireMusic == 5)
            {
                Fire5.Play();
            }


            // Example: with the character at x = 10, the 15 swords appear at x = -6, -4 and so on
            // up to 22, six units above it. The row is not centred: it runs from 16 units left to
            // 12 units right.
            for (int i = 0; i < 15; i++)
            {   
                Instantiate(SkillSword, new Vector3(transform.position.x-16+i*2, transform.position.y + 6, transform.position.z), Quaternion.identity);


            }

            

            // Cooling is set at once, so a Skill1 button still held down (read through isDown)
            // does not fire again on the next frame.
            Skill1Cooling = true;
        }



        //Change PLAYER

        if (E1B.GetComponent<ButtonExtension>().isDown)
        {
            // Each switch hands the camera, position and velocity to the chosen character, passes
            // it the name EXUSIAI and renames this one EXUSIAI3, so name lookups follow the active
            // character; this object then deactivates itself.
            Slash.SetActive(false);
            transform.name = "EXUSIAI3";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = EXUSIAI;
            EXUSIAI.SetActive(true);
            EXUSIAI.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            EXUSIAI.transform.position = transform.position;
            JumpCount = 0;
            EXUSIAI.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }

        if (E2B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI3";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Mostima;
            Mostima.SetActive(true);
            Mostima.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Mostima.transform.position = transform.position;
            JumpCount = 0;
            Mostima.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }



        if (E4B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI3";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Lappland;
            Lappland.SetActive(true);
            Lappland.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Lappland.transform.position = transform.position;
            JumpCount = 0;
            Lappland.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }

        if (Ska.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI3";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Skadi;
            Skadi.SetActive(true);
            Skadi.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Skadi.transform.position = transform.position;
            JumpCount = 0;
            Skadi.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }






        // Death stores the Dead flag, which Awake reads after the reload to pick the Fail line,
        // stores 3 under Charactor, and then reloads the current scene.
        if (Hp <= 0)
        {
            PlayerPrefs.SetInt("Dead", 1);
            PlayerPrefs.SetInt("Charactor", 3);

            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }


        // AttackCool keeps falling below zero between finishers; only the <= 0 check in the fire
        // branch matters.
        AttackTimer -= Time.deltaTime;
        AttackCool -= Time.deltaTime;
        // Once 0.2 s pass without a new attack, the slash is hidden and the Animator's Attack goes
        // back to 0.
        if (AttackTimer <= 0)
        {
            Slash.SetActive(false);
            myanime.SetInteger("Attack", 0);
        }


        // When ComboTimer is at or below zero, the next attack starts a new combo instead of
        // continuing.
        ComboTimer -= Time.deltaTime;


    }

    private void FixedUpdate()
    {
        // isGround is true when any collider on the groud layers overlaps a 0.1-unit circle at
        // GroundCheck.
        isGround = Physics2D.OverlapCircle(GroundCheck.position, 0.1f, groud);
        // Order matters: Jump uses the fresh isGround and may set isJump, and HoldJump needs
        // isJump to apply its boost in the same step.
        Jump();
        HoldJump();
        switchAnime();

        Run();


        // Refill example: after 3 of 5 charges are spent, WaveNumber climbs 2, 3, 4, 5 at 2 s
        // intervals, and the timer stops once it is back at 5.
        if(WaveNumber < 5)
        {
            WaveTimer -= Time.deltaTime;
        }

        if(WaveTimer <= 0)
        {
            WaveNumber++;
            WaveTimer = 2;
        }


        if (Skill1Cooling)
        {
            Skill1CoolDowmTimer -= Time.deltaTime;
            Skill1CooldownText.text = Skill1CoolDowmTimer.ToString("f2") + "S";
            // The fill grows from 0 to 1 as the cooldown runs; with 7.5 s left it is (15 - 7.5) /
            // 15 = 0.5.
            Skill1Icon.fillAmount = (15 - Skill1CoolDowmTimer) / 15;
            if (Skill1CoolDowmTimer <= 0)
            {
                Skill1CoolDowmTimer = 15;
                Skill1CooldownText.text = "";
                Skill1Cooling = false;
            }
        }

        // While Hp is not 6, one point returns every 5 s; from 3 HP it takes 15 s to get back to
        // 6.
        if(Hp != 6)
        {
            Skill2Timer -= Time.deltaTime;
            Skill2CooldownText.text = Skill2Timer.ToString("f2") + "S";
            Skill2Icon.fillAmount = (5 - Skill2Timer) / 5;
            if (Skill2Timer <= 0)
            {
                Hp++;
                if (Hp == 6)
                {
                    Skill2CooldownText.text = "";
                }
                HealSound.Play();
                // Random.Range(0, 5) returns 0 to 4, so the extra voice line plays on about one
                // heal in five.
                if (Random.Range(0, 5) == 0)
                {
                    Heal.Play();
                }
                Skill2Timer = 5;
            }
        }



        DamageTimer -= Time.deltaTime;
    }

    void Jump()
    {
        // Landing restores both jumps and clears isJump, so only a jump started from the ground
        // allows the air jump; walking off a ledge leaves isJump false and allows no jump.
        if (isGround)
        {
            JumpCount = 2;
            isJump = false;
        }


        if (JumpPressed && isGround)
        {
            JumpSound.Play();
            isJump = true;
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);
            JumpCount--;

        }

        else if (JumpPressed && JumpCount > 0 && isJump)
        {
            // Air jump: it needs a remaining count and isJump from an earlier ground jump. It
            // replaces the vertical velocity, so it rises just as high while falling.
            JumpSound.Play();
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);
            JumpCount--;
        }
        // The press is consumed even when no jump was allowed, so it is not buffered until
        // landing.
        JumpPressed = false;
    }

    void HoldJump()
    {
        // HoldTimer is reset to 0.3 on every step without an active hold, so the 0.3 s counts from
        // the first held step.
        HoldTimer -= Time.deltaTime;
        if (Holding && HoldTimer > 0 && isJump)
        {
            // AddForce in the default Force mode pushes upward on each physics step for up to 0.3
            // s, so a longer hold gives a higher jump.
            rb.AddForce(new Vector2(0, HoldForce));

        }
        else
        {
            // With Holding cleared, the boost cannot resume until the next jump click sets it
            // again.
            Holding = false;
            HoldTimer = 0.3f;
        }
    }


    void switchAnime()
    {
        // Rising sets Jumping and falling swaps it for Falling; landing clears only Falling,
        // because the falling branch has already cleared Jumping.
        if (isGround)
        {
            myanime.SetBool("Falling", false);

        }
        else if (!isGround && rb.velocity.y > 0)
        {
            myanime.SetBool("Jumping", true);
        }
        else if (rb.velocity.y < 0)
        {
            myanime.SetBool("Jumping", false);
            myanime.SetBool("Falling", true);
        }
    }

    void Run()
    {
        if (Walking)
        {
            // Facing comes from the x scale. transform.right ignores scale, so the left case
            // subtracts the step instead of relying on the flip.
            if (Direc>0)
            {
                transform.localScale = new Vector3(1, 1, 1);
                gameObject.transform.position += Speed * gameObject.transform.right * Time.deltaTime;
            }

            if (Direc < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                gameObject.transform.position -= Speed * gameObject.transform.right * Time.deltaTime;
            }
                        
            myanime.SetBool("Walking", true);
        }
    }


    /// <summary>
    /// Tints the sprite red for 0.1 s; ResetColor restores the colour captured in Start.
    /// </summary>
    void FlashColor()
    {
        Sr.color = Color.red;
        Invoke("ResetColor", 0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Enemy and EnemyBullet cost 1 HP and Boss and BossBullet cost 2, all gated by the shared
        // 1.5 s DamageTimer window.
        if (other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("Enemy"))
        {
            if (DamageTimer <= 0)
            {
                Hp--;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
        if (other.gameObject.CompareTag("Boss") || other.gameObject.CompareTag("BossBullet"))
        {
            if (DamageTimer <= 0)
            {
                Hp -= 2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            if (DamageTimer <= 0)
            {
                Hp--;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
        if (other.gameObject.CompareTag("Boss"))
        {
            if (DamageTimer <= 0)
            {
                Hp -= 2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }

    /// <summary>
    /// While contact with an enemy body lasts, damage repeats each time the window runs out, for
    /// example at 1.5 s and 3 s of contact.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            if (DamageTimer <= 0)
            {
                Hp--;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
        if (other.gameObject.CompareTag("Boss"))
        {
            if (DamageTimer <= 0)
            {
                Hp -= 2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }


    /// <summary>
    /// Lets other scripts deal a chosen amount, subject to the same invulnerability window as
    /// contact damage.
    /// </summary>
    public void TakeDamage(int dam)
    {
        if (DamageTimer <= 0)
        {
            Hp -= dam;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }
}
