/*
 * Drives one playable character from on-screen buttons and can hand control to four other
 * character objects. Update reads ButtonExtension flags into walk, jump and hold requests, fires
 * slashes in a three-hit combo, starts Skill1, refreshes the health UI and turns BloodNumber into
 * healing. FixedUpdate checks the ground, applies jumps and movement, sets animations and runs the
 * skill timers. Damage from triggers, collisions and TakeDamage shares one 1.5 s invulnerability
 * timer. At 0 Hp, death flags go to PlayerPrefs and the scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Lappland : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator myanime;

    /// <summary>
    /// Health out of a maximum of 8; the scene reloads once it is 0 or below.
    /// </summary>
    public int Hp;
    public float Speed;
    public float JumpForce;
    public float HoldForce;
    public float HoldTimer;
    public Transform GroundCheck;
    public LayerMask groud;
    public GameObject Slash;
    public GameObject AshSlash;
    public GameObject SkillSlash;
    public GameObject EXUSIAI;
    public GameObject Mostima;
    public GameObject Texas;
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

    public AudioSource Heal;
    public AudioSource Action1;
    public AudioSource Action2;
    public AudioSource Fail;

    public Slider HealthBar;
    public Slider ForceBar;
    public Text HpText;
    public Text BloodText;
    public Text Skill1CooldownText;
    public Text Skill2CooldownText;

    public bool isGround;
    public bool isJump;
    public bool Holding;
    private bool JumpPressed;
    /// <summary>
    /// Jumps left: set to 2 on the ground and reduced by one per jump; Update ignores jump taps
    /// while it is 0.
    /// </summary>
    private int JumpCount;

    public Image Skill1Icon;
    public Image Skill1Border;
    public Image Skill2Icon;
    public Image Skill2Border;

    public bool Skill1Cooling;
    /// <summary>
    /// Skill1 runs for Skill1Timer (10 s), then Skill1CoolDowmTimer (30 s) counts down before
    /// Skill1 can start again.
    /// </summary>
    public float Skill1CoolDowmTimer = 30f;
    public float Skill1Timer = 10f;
    /// <summary>
    /// Counts down while Skill2 is not ready; at 0 the slash damage becomes 3 until the character
    /// is switched.
    /// </summary>
    float Skill2Timer = 20f;
    /// <summary>
    /// Invulnerability window shared by every damage path; starting at 1.5 also gives a grace
    /// period after spawning.
    /// </summary>
    private float DamageTimer = 1.5f;
    private SpriteRenderer Sr;
    private Color OriginalColor;
    /// <summary>
    /// ComboTimer is the 1 s window to continue a combo, AttackTimer how long the slash stays
    /// shown, and AttackCool the pause that gates firing.
    /// </summary>
    private float ComboTimer = 1f;
    private int ComboNumber = 1;
    private float AttackTimer = 0.2f;
    private float AttackCool = 0.3f;
    int VoiceCount;
    private bool Skill1;
    private bool Skill2;
    public int BloodNumber;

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
    /// <summary>
    /// -1 for left, 1 for right; Run reads it only while Walking is true.
    /// </summary>
    private int Direc;

    void Start()
    {
        
        // The active character carries the name "EXUSIAI"; the switch blocks rename this object to
        // "EXUSIAI4" and give the name to the character taking over.
        transform.name = "EXUSIAI";
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        Skill1Border.color = Color.black;
        
        rb = GetComponent<Rigidbody2D>();
        myanime = GetComponent<Animator>();
    }

    private void Awake()
    {
        Skill2Border.color = Color.black;
        // Plays a spawn voice: the fail line if Dead was set to 1 when Hp last ran out, otherwise
        // one of two action lines at even odds, since Random.Range(0, 2) gives 0 or 1.
        if (VoiceCount == 0)
        {
            if (PlayerPrefs.GetInt("Dead") == 1)
            {
                Fail.Play();
            }
            else
            {
                int roll = Random.Range(0, 2);
                if (roll < 1)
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
    void Update()
    {
        // Keeps the other four characters switched off while this one is active; the switch blocks
        // below turn one of them back on.
        Texas.SetActive(false);
        Mostima.SetActive(false);
        EXUSIAI.SetActive(false);
        Skadi.SetActive(false);
        HealthBar.value = Hp;
        HpText.text = Hp.ToString() + "/8";
        BloodText.text = BloodNumber.ToString();
        ForceBar.value = BloodNumber;
        if (BloodNumber > 40)
        {
            BloodNumber = 40;
        }
        // Below full health a full 40 is turned into one Hp and reset to 0: Hp 6 with 40 becomes
        // Hp 7 with 0. At Hp 8 the resource waits at 40.
        if (Hp != 8)
        {
            if (BloodNumber >= 40)
            {
                Hp++;
                HealSound.Play();
                // Random.Range(0, 3) yields 0, 1 or 2, so the heal voice plays on about one heal
                // in three.
                if (Random.Range(0,3)>1)
                {
                    Heal.Play();
                }
                    
                BloodNumber = 0;
            }
        }

        if (LeftB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = -1;
        }
        // Checked after the left button, so holding both buttons walks right.
        if (RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = 1;
        }
        if ((LeftB.GetComponent<ButtonExtension>().isEnter == false) && (RightB.GetComponent<ButtonExtension>().isEnter == false))
        {
            Walking = false;
        }
        // The true case is set by Run in FixedUpdate, which only moves the character while Walking
        // holds.
        if (Walking == false)
        {
            myanime.SetBool("Walking", false);
        }

        // The click flags are cleared after this check, so one tap gives exactly one jump request.
        // With no jumps left the tap is dropped.
        if ((JumpB.GetComponent<ButtonExtension>().isClick || JumpB2.GetComponent<ButtonExtension>().isClick) && JumpCount > 0)
        {
            JumpPressed = true;
            Holding = true;
        }
        JumpB.GetComponent<ButtonExtension>().isClick = false;
        JumpB2.GetComponent<ButtonExtension>().isClick = false;
        if ((JumpB.GetComponent<ButtonExtension>().isDown == false) && (JumpB2.GetComponent<ButtonExtension>().isDown == false))
        {
            Holding = false;
        }

        // Clicks that arrive while AttackCool is above 0 are consumed and dropped.
        if (FireB.GetComponent<ButtonExtension>().isClick)
        {
            FireB.GetComponent<ButtonExtension>().isClick = false;
            if (AttackCool <= 0)
            {
                // Within 1 s of the last hit the combo goes on: three quick taps play Attack 1, 2
                // and 3, then ComboNumber wraps to 1 and AttackCool adds a 0.3 s pause.
                if (ComboTimer > 0)
                {
                    myanime.SetInteger("Attack", ComboNumber);
                    ShootSound.Play();
                    // Turning the slash off and on restarts it even if the previous one is still
                    // shown.
                    Slash.SetActive(false);
                    Slash.SetActive(true);
                    // During Skill1 a SkillSlash spawns 1 unit higher instead of an AshSlash;
                    // copying localScale makes either face the character's way, and a ready Skill2
                    // raises AshSlash damage to 3.
                    if (!Skill1)
                    {
                        GameObject slashObject = Instantiate(AshSlash, transform.position, Quaternion.identity);
                        slashObject.transform.localScale = transform.localScale;
                        if (Skill2)
                        {
                            slashObject.GetComponent<NSlash>().Damage = 3;
                        }

                    }
                    else
                    {
                        GameObject slashObject = Instantiate(SkillSlash, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.identity);
                        slashObject.transform.localScale = transform.localScale;
                    }

                    ComboNumber += 1;
                    ComboTimer = 1;
                    AttackTimer = 0.2f;
                    if (ComboNumber == 4)
                    {
                        ComboNumber = 1;
                        AttackCool = 0.3f;
                    }

                }
                else
                {
                    // Once the window has lapsed a fresh combo starts at Attack 1 with ComboNumber
                    // 2, so the next quick tap plays Attack 2.
                    ShootSound.Play();
                    Slash.SetActive(false);
                    Slash.SetActive(true);
                    if (!Skill1)
                    {
                        GameObject slashObject = Instantiate(AshSlash, transform.position, Quaternion.identity);
                        slashObject.transform.localScale = transform.localScale;
                        if (Skill2)
                        {
                            slashObject.GetComponent<NSlash>().Damage = 3;
                        }
                    }
                    else
                    {
                        GameObject slashObject = Instantiate(SkillSlash, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.identity);
                        slashObject.transform.localScale = transform.localScale;
                    }

                    ComboNumber = 2;
                    myanime.SetInteger("Attack", 1);
                    ComboTimer = 1;
                    AttackTimer = 0.2f;
                }
            }
        }

        if (Skill1B.GetComponent<ButtonExtension>().isDown)
        {

            // Holding the button starts the skill only once, because Skill1 stays true until
            // FixedUpdate ends it; Random.Range(1, 5) picks one of the four voice lines.
            if (Skill1Cooling == false && Skill1 == false)
            {
                Skill1 = true;
                Skill1Border.color = Color.white;
                int roll = Random.Range(1, 5);
                if (roll == 1)
                {
                    Fire1.Play();
                }
                else if (roll == 2)
                {
                    Fire2.Play();
                }
                else if (roll == 3)
                {
                    Fire3.Play();
                }
                else if (roll == 4)
                {
                    Fire4.Play();
                }

                Skill1Sound.Play();
            }

        }


        // Hands control to EXUSIAI: the camera follows it, it takes this object's position and
        // velocity, Skill2 progress and slash damage go back to base, and this object deactivates
        // so its Update stops. The three blocks below do the same for the other characters.
        if (E1B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = EXUSIAI;
            EXUSIAI.SetActive(true);
            EXUSIAI.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            EXUSIAI.transform.position = transform.position;
            // Clearing JumpCount blocks jump taps on this object until its next ground check.
            JumpCount = 0;
            EXUSIAI.transform.name = "EXUSIAI";
            Slash.GetComponent<NSlash>().Damage = 2;
            Skill2Timer = 20f;
            Skill2 = false;
            Skill2Border.color = Color.black;
            gameObject.SetActive(false);
        }
        
        
        if (E2B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Mostima;
            Mostima.SetActive(true);
            Mostima.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Mostima.transform.position = transform.position;
            JumpCount = 0;
            Mostima.transform.name = "EXUSIAI";
            Slash.GetComponent<NSlash>().Damage = 2;
            Skill2Timer = 20f;
            Skill2 = false;
            Skill2Border.color = Color.black;
            gameObject.SetActive(false);
        }
        
        if (E3B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Texas;
            Texas.SetActive(true);
            Texas.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Texas.transform.position = transform.position;
            JumpCount = 0;
            Texas.transform.name = "EXUSIAI";
            Slash.GetComponent<NSlash>().Damage = 2;
            Skill2Timer = 20f;
            Skill2 = false;
            Skill2Border.color = Color.black;
            gameObject.SetActive(false);
        }
        
        if (Ska.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Skadi;
            Skadi.SetActive(true);
            Skadi.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Skadi.transform.position = transform.position;
            JumpCount = 0;
            Skadi.transform.name = "EXUSIAI";
            Slash.GetComponent<NSlash>().Damage = 2;
            Skill2Timer = 20f;
            Skill2 = false;
            Skill2Border.color = Color.black;
            gameObject.SetActive(false);
        }

        // Dead and Charactor are saved before the reload; Awake reads Dead to choose the fail
        // voice.
        if (Hp <= 0)
        {
            PlayerPrefs.SetInt("Dead", 1);
            PlayerPrefs.SetInt("Charactor", 4);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        
        // Timers run down every frame; when AttackTimer passes 0, 0.2 s after the last hit, the
        // slash hides and the attack animation returns to 0.
        AttackTimer -= Time.deltaTime;
        AttackCool -= Time.deltaTime;
        ComboTimer -= Time.deltaTime;
        if (AttackTimer <= 0)
        {
            Slash.SetActive(false);
            myanime.SetInteger("Attack", 0);
        }
    }
    void FixedUpdate()
    {
        // OverlapCircle returns a collider or null, so any groud-layer collider within 0.1 of
        // GroundCheck counts as grounded.
        isGround = Physics2D.OverlapCircle(GroundCheck.position, 0.1f, groud);

        // Jump runs before HoldJump, so a jump started in this step sets isJump before the hold
        // force is checked.
        Jump();
        HoldJump();
        switchAnime();
        Run();

        // Skill1 lasts 10 s while the border fill shrinks from 1 to 0, then the 30 s cooldown
        // starts; with 15 s left the icon fill is (30 - 15) / 30 = 0.5.
        if (Skill1)
        {
            Skill1Timer -= Time.deltaTime;
            Skill1Border.fillAmount = Skill1Timer / 10;
            if (Skill1Timer <= 0)
            {
                Skill1Border.color = Color.black;
                Skill1 = false;
                Skill1Icon.fillAmount = 0;
                Skill1Cooling = true;
                Skill1CoolDowmTimer = 30;

            }
        }
        if (Skill1Cooling)
        {
            Skill1CoolDowmTimer -= Time.deltaTime;
            Skill1CooldownText.text = Skill1CoolDowmTimer.ToString("f2") + "S";
            Skill1Icon.fillAmount = (30f - Skill1CoolDowmTimer) / 30f;
            if (Skill1CoolDowmTimer <= 0)
            {
                Skill1CoolDowmTimer = 30;
                Skill1Timer = 10;
                Skill1CooldownText.text = "";
                Skill1 = false;
                Skill1Cooling = false;
            }
        }
        // Skill2 charges on its own over 20 s; once ready it stays on until a character switch
        // resets it.
        if (!Skill2)
        {
            Skill2Timer -= Time.deltaTime;
            Skill2CooldownText.text = Skill2Timer.ToString("f2") + "S";
            Skill2Icon.fillAmount = (20f - Skill2Timer) / 20f;
            if (Skill2Timer <= 0)
            {
                Slash.GetComponent<NSlash>().Damage = 3;
                Skill2Border.color = Color.white;
                Skill2CooldownText.text = "";
                Skill2 = true;
            }
        }

        // Counts down in the physics step, so damage can land again 1.5 s after the last hit.
        DamageTimer -= Time.deltaTime;







    }

    /// <summary>
    /// Being grounded refills two jumps. A ground jump spends one and leaves one air jump; the air
    /// branch also needs isJump, which only a ground jump sets, so stepping off a ledge gives no
    /// air jump. JumpPressed is cleared every step, so a request never carries over.
    /// </summary>
    void Jump()
    {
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
            JumpSound.Play();
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);
            JumpCount--;
        }
        JumpPressed = false;
    }

    void HoldJump()
    {

        HoldTimer -= Time.deltaTime;
        // While the button stays down after a jump, upward force is added for up to 0.3 s; any
        // step without it refills HoldTimer and clears Holding, so the full window is ready for
        // the next jump.
        if (Holding == true && HoldTimer > 0 && isJump)
        {


            rb.AddForce(new Vector2(0, HoldForce));
        }
        else
        {
            Holding = false;
            HoldTimer = 0.3f;
        }



    }

    void switchAnime()
    {
        // Landing clears Falling, rising sets Jumping, and descending swaps Jumping for Falling.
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
            // Moves the transform directly rather than through Rigidbody velocity; flipping the x
            // scale turns the sprite but not transform.right, so leftward movement subtracts.
            if (Direc > 0)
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

    void FlashColor()
    {
        // Tints the sprite red for 0.1 s, then ResetColor brings back the colour saved in Start.
        Sr.color = Color.red;
        Invoke("ResetColor", 0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // Enemies and their bullets cost 1 Hp, bosses and boss bullets 2; each hit restarts the
        // 1.5 s DamageTimer, so at most one hit lands per window.
        if ((other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("Enemy")) && DamageTimer <= 0)
        {
            Hp -= 1;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
        if ((other.gameObject.CompareTag("Boss") || other.gameObject.CompareTag("BossBullet")) && DamageTimer <= 0)
        {
            Hp -= 2;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Enemy") && DamageTimer <= 0)
        {
            Hp -= 1;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
        if (other.gameObject.CompareTag("Boss") && DamageTimer <= 0)
        {
            Hp -= 2;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        // Unlike the enter handlers this fires on every physics step of contact, so staying
        // against an enemy costs Hp each time the 1.5 s window ends.
        if (other.gameObject.CompareTag("Enemy") && DamageTimer <= 0)
        {
            Hp -= 1;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
        if (other.gameObject.CompareTag("Boss") && DamageTimer <= 0)
        {
            Hp -= 2;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }

    

    /// <summary>
    /// Lets other scripts deal any amount, under the same 1.5 s invulnerability as contact damage.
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
