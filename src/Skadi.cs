/*
 * Controls one playable character through on-screen ButtonExtension buttons. Update turns button
 * state into flags, and FixedUpdate turns those flags into jumps, walking, animation and the timed
 * Skill1 state. While this object is active it hides the other four characters every frame.
 * Switching hands its position, velocity, camera target and the name EXUSIAI to another character
 * before disabling itself. Health, a 1.5 second invulnerability window after each hit, and a scene
 * reload on death are also handled here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Skadi : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator myanime;
    public int Hp;
    public float Speed;
    public float JumpForce;
    public float HoldForce;
    public float HoldTimer;
    public Transform GroundCheck;
    public LayerMask groud;
    public GameObject Slash;
    public GameObject SkillSlash;
    public GameObject EXUSIAI;
    public GameObject Mostima;
    public GameObject Texas;
    public GameObject Lappland;
    public AudioSource ShootSound;
    public AudioSource JumpSound;
    public AudioSource DamagedSound;
    public AudioSource HealSound;
    public AudioSource Skill1Sound;
    public AudioSource Fire1;
    public AudioSource Fire2;
    public AudioSource Fire3;
    public AudioSource Fire4;
    public AudioSource Action1;
    public AudioSource Action2;
    public AudioSource Fail;
    public Slider HealthBar;
    public Text HpText;
    public Text Skill1CooldownText;
    /// <summary>
    /// This is refreshed every physics step by a 0.1-radius circle test at GroundCheck against the
    /// groud layers.
    /// </summary>
    public bool isGround;
    public bool isJump;
    public bool Holding;
    /// <summary>
    /// Update sets this, and Jump() clears it in the next FixedUpdate, so each tap acts once.
    /// </summary>
    private bool JumpPressed;
    /// <summary>
    /// Jumps left: landing resets this to 2, which allows one ground jump plus one air jump.
    /// </summary>
    private int JumpCount;
    public Image Skill1Icon;
    public Image Skill1Border;
    public bool Skill1Cooling;
    /// <summary>
    /// Skill1 lasts Skill1Timer seconds (10) and is followed by this 30 second cooldown. Both
    /// timers reset together when the cooldown ends.
    /// </summary>
    public float Skill1CoolDowmTimer = 30;
    public float Skill1Timer = 10;
    private SpriteRenderer Sr;
    private Color OriginalColor;
    /// <summary>
    /// Damage only applies when this is at or below zero, and each hit sets it back to 1.5 seconds.
    /// </summary>
    private float DamageTimer = 1.5f;
    private float AttackTimer = 0.2f;
    private int VoiceCount;
    private bool Skill1;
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
    /// The last walking direction, -1 or 1, which Run() reads.
    /// </summary>
    private int Direc;
    // Start is called before the first frame update
    void Start()
    {
        // Sniper and NSlash find the active character with GameObject.Find("EXUSIAI"), so
        // whichever character is active must carry this name.
        transform.name = "EXUSIAI";

        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        Skill1Border.color = Color.black;

        rb = GetComponent<Rigidbody2D>();
        myanime = GetComponent<Animator>();
    }
    private void Awake()
    {
        // VoiceCount starts at 0 on each new instance, so this plays exactly one voice line when the
        // object first wakes.
        if (VoiceCount == 0)
        {
            if (PlayerPrefs.GetInt("Dead") == 1)
            {
                Fail.Play();
            }
            else
            {
                // Integer Random.Range excludes its maximum, so this returns 0 or 1 and each voice
                // has an even chance.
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

    // Update is called once per frame
    void Update()
    {
        // Keeping the others off every frame leaves only this character acting. A switch below
        // turns the chosen one on and disables this object, which stops this Update.
        Texas.SetActive(false);
        Mostima.SetActive(false);
        EXUSIAI.SetActive(false);
        Lappland.SetActive(false);
        HealthBar.value = Hp;
        HpText.text = Hp + "/1000";
        if (LeftB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = -1;
        }
        if (RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = 1;
        }
        // Right is checked after left, so with both buttons held Direc ends at 1 and the character
        // walks right.
        if (!LeftB.GetComponent<ButtonExtension>().isEnter && !RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = false;
        }
        if (Walking == false)
        {
            myanime.SetBool("Walking", false);
        }
        // The second jump button only counts while jumps remain. Both clicks are cleared just
        // after, so each click is handled once.
        if (JumpB.GetComponent<ButtonExtension>().isClick || (JumpB2.GetComponent<ButtonExtension>().isClick && JumpCount > 0))
        {
            JumpPressed = true;
            Holding = true;
        }
        JumpB.GetComponent<ButtonExtension>().isClick = false;
        JumpB2.GetComponent<ButtonExtension>().isClick = false;
        if (!JumpB.GetComponent<ButtonExtension>().isDown && !JumpB2.GetComponent<ButtonExtension>().isDown)
        {
            Holding = false;
        }
        if (FireB.GetComponent<ButtonExtension>().isClick)
        {
            FireB.GetComponent<ButtonExtension>().isClick = false;
            myanime.SetBool("Attack", true);
            ShootSound.Play();
            // Turning Slash off and on restarts it even if it is still active from the last press.
            Slash.SetActive(false);
            Slash.SetActive(true);
            if (Skill1)
            {
                // The skill slash copies this localScale, so it faces and flies the same way,
                // because NSlash moves by the sign of scale.x.
                GameObject.Instantiate(SkillSlash, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.identity).transform.localScale = transform.localScale;
            }
            AttackTimer = 0.2f;
        }
        if (Skill1B.GetComponent<ButtonExtension>().isDown && !Skill1Cooling && !Skill1)
        {
            Skill1 = true;
            Skill1Border.color = Color.white;
            // Starting the skill also restores full health.
            Hp = 1000;
            // Range(1, 5) gives 1 to 4, one value per voice clip.
            int r = Random.Range(1, 5);
            if (r == 1)
            {
                Fire1.Play();
            }
            else if (r == 2)
            {
                Fire2.Play();
            }
            else if (r == 3)
            {
                Fire3.Play();
            }
            else if (r == 4)
            {
                Fire4.Play();
            }
            Skill1Sound.Play();
        }
        if (E1B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            // Renaming this object first means the name EXUSIAI ends up only on the newly active
            // character.
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = EXUSIAI;
            EXUSIAI.SetActive(true);
            // Copying velocity and position lets a switch happen mid-jump without a jolt.
            EXUSIAI.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            EXUSIAI.transform.position = transform.position;
            // If this character is switched back in mid-air, it gets no air jump until it lands.
            JumpCount = 0;
            EXUSIAI.transform.name = "EXUSIAI";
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
            gameObject.SetActive(false);
        }
        if (E4B.GetComponent<ButtonExtension>().isDown)
        {
            Slash.SetActive(false);
            transform.name = "EXUSIAI4";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Lappland;
            Lappland.SetActive(true);
            Lappland.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Lappland.transform.position = transform.position;
            JumpCount = 0;
            Lappland.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }
        if (Hp <= 0)
        {
            PlayerPrefs.SetInt("Dead", 1);
            // Setting Dead makes Awake play the Fail voice after the reload. Charactor is stored
            // as 5.
            PlayerPrefs.SetInt("Charactor", 5);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        // If no new fire press comes within 0.2 seconds, the slash is hidden and the attack
        // animation ends.
        AttackTimer -= Time.deltaTime;
        if (AttackTimer <= 0)
        {
            Slash.SetActive(false);
            myanime.SetBool("Attack", false);
        }
    }
    void FixedUpdate()
    {
        isGround = Physics2D.OverlapCircle(GroundCheck.position, 0.1f, groud);
        // Jump runs before HoldJump, so the isJump set by a fresh jump lets the hold boost start
        // in the same step.
        Jump();
        HoldJump();
        switchAnime();
        Run();
        if (Skill1 == true)
        {
            Skill1Timer -= Time.deltaTime;
            // The border shrinks with the skill time left: 7.5 of 10 seconds gives a fill of 0.75.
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
        if (Skill1Cooling == true)
        {
            Skill1CoolDowmTimer -= Time.deltaTime;
            Skill1CooldownText.text = Skill1CoolDowmTimer.ToString("f2") + "S";
            // The icon refills as the cooldown runs: 12 seconds left gives (30 - 12) / 30 = 0.6.
            Skill1Icon.fillAmount = (30 - Skill1CoolDowmTimer) / 30;
            if (Skill1CoolDowmTimer <= 0)
            {
                Skill1CoolDowmTimer = 30;
                Skill1Timer = 10;
                Skill1CooldownText.text = "";
                Skill1 = false;
                Skill1Cooling = false;
            }
        }
        // This counts down in FixedUpdate, where Time.deltaTime is the fixed step length.
        DamageTimer -= Time.deltaTime;
    }
    void Jump()
    {
        // Walking off a ledge leaves isJump false, so the air branch below cannot fire and that
        // fall allows no jump at all.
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
            // A ground jump leaves 1, which allows one air jump that leaves 0.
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
        // Whenever the boost is not applied, the timer resets to 0.3, so each new hold gets up to
        // 0.3 seconds of extra upward force.
        HoldTimer -= Time.deltaTime;
        if (Holding == true && HoldTimer > 0 && isJump == true)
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

        // With zero vertical speed off the ground, no branch runs and Jumping keeps its last
        // value.
        if (isGround)
        {
            myanime.SetBool("Jumping", false);
        }
        else if (!isGround && rb.velocity.y > 0)
        {
            myanime.SetBool("Jumping", true);

        }
        else if (rb.velocity.y < 0)
        {
            myanime.SetBool("Jumping", true);
        }
    }
    void Run()
    {
        if (Walking == true)
        {
            // A scale x of 1 or -1 flips the sprite. Subtracting transform.right for left keeps
            // the speed the same in both directions.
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
        Sr.color = Color.red;
        // Invoke calls ResetColor by name after 0.1 seconds, which gives a short red flash.
        Invoke("ResetColor", 0.1f);
    }

    void ResetColor()
    {
        Sr.color = OriginalColor;
    }
    /// <summary>
    /// Enemies and their bullets cost 1 Hp and bosses cost 2, but only after DamageTimer has run
    /// out. For example, a boss hit takes 1000 to 998, and further hits are ignored for 1.5
    /// seconds.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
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
                Hp = Hp - 2;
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
                Hp = Hp - 2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }
    /// <summary>
    /// Staying in contact deals damage again each time the 1.5 second window expires.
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
                Hp = Hp - 2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }
    /// <summary>
    /// Lets a caller choose the damage amount, under the same invulnerability timer.
    /// </summary>
    public void TakeDamage(int dam)
    {
        if (DamageTimer <= 0)
        {
            Hp = Hp - dam;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }
}
