/*
 * Drives one playable character on touch controls. Update reads the on-screen buttons into flags
 * for walk direction, jump, fire, reload, skills and character switch, and refreshes the HUD.
 * FixedUpdate turns those flags into the ground check, jumps, movement, shooting, reloading and
 * skill timers. Startup reads PlayerPrefs to place the character at a save point, or to hand
 * control to one of four other characters, which is activated in its place while this object is
 * deactivated. Health drops through tagged triggers, collisions or TakeDamage, all gated by one
 * shared 1.5-second invulnerability timer; at zero the scene reloads with a death flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EXUSIAI_Move : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator myanime;
    /// <summary>
    /// Rounds left in the magazine, from 0 to 30. Outside skill 1 the fire loop spends one per shot
    /// and starts a reload when it reaches 0.
    /// </summary>
    private int BulletAmount;
    /// <summary>
    /// Seconds left in the current reload. It starts at 1.5 and is set back to 1.5 when a reload
    /// finishes or when skill 1 cancels one.
    /// </summary>
    private float ReloadTimer;
    /// <summary>
    /// Countdown to the next shot. Each shot sets it to 0.1 s, so holding fire gives about ten
    /// shots a second; releasing the button zeroes it, so the next press fires at once.
    /// </summary>
    private float FireTimer;
    private bool Shooting;
    private bool Reloading;
    /// <summary>
    /// True while skill 1 is active. Shots then cost no ammo, fire two bullets at once and give no
    /// recoil, and manual reload is blocked.
    /// </summary>
    private bool Skill1;
    /// <summary>
    /// Skill1Cooling and Skill2Cooling block their skill buttons until the matching countdown in
    /// FixedUpdate reaches zero.
    /// </summary>
    private bool Skill1Cooling;
    private bool Skill2Cooling;
    private float Skill1Timer = 10f; // 一技能的计时器
    private float Skill1CoolDowmTimer = 30f; // 一技能的冷却计时器
    private float Skill2CoolDowmTimer = 15f;
    /// <summary>
    /// Invulnerability countdown shared by every damage path. It keeps falling below zero between
    /// hits, and any accepted hit sets it back to 1.5 s.
    /// </summary>
    private float DamageTimer = 1.5f;


    public int Hp;
    public float Speed;
    public float JumpForce;
    public float HoldForce;
    /// <summary>
    /// Window for the extra upward force of a held jump. HoldJump counts it down and sets it to 0.3
    /// s whenever a hold ends, so the Inspector value is overwritten after the first physics step
    /// without a hold.
    /// </summary>
    public float HoldTimer;
    public Transform GroundCheck;//检测地面的点
    public LayerMask groud;
    public Transform DankeExit;
    public Transform FirePoint;
    public GameObject Bullet;
    public GameObject Danke;//弹壳
    public GameObject Camera;
    public GameObject Mostima;
    public GameObject Texas;
    public GameObject Lappland;
    public GameObject Skadi;
    public AudioSource ShootSound;
    public AudioSource JumpSound;
    public AudioSource DamagedSound;
    public AudioSource HealSound;
    public AudioSource Skill1Sound;
    public AudioSource Heal1;
    public AudioSource Heal2;
    public AudioSource Fire1;
    public AudioSource Fire2;
    public AudioSource Fire3;
    public AudioSource Fire4;
    public AudioSource Fail;
    public Slider HealthBar;
    public Slider BulletBar;
    public Slider ReloadBar;

    public Text HpText;
    public Text BulletText;
    public Text Skill1CooldownText;
    public Text Skill2CooldownText;

    public bool isGround;//是否接地
    public bool isJump;
    public bool Holding;
    private bool JumpPressed;
    /// <summary>
    /// Jumps left. It is set to 2 on every grounded physics step, giving one ground jump plus one
    /// air jump, and it is zeroed when control switches to another character.
    /// </summary>
    private int JumpCount;

    public Image Skill1Icon;
    public Image Skill1Border;
    public Image Skill2Icon;

    private SpriteRenderer Sr;
    private Color OriginalColor;

    public Button LeftB;
    public Button RightB;
    public Button JumpB;
    public Button FireB;
    public Button ReloadB;
    public Button E1B;
    public Button E2B;
    public Button E3B;
    public Button E4B;
    public Button Ska;
    public Button Skill1B;
    public Button Skill2B;
    public Button JumpB2;

    public bool Walking = false;
    /// <summary>
    /// Last walk direction, -1 for left or 1 for right; it is only read while Walking is true.
    /// </summary>
    private int Direc;
    

    // Start is called before the first frame update
    void Start()
    {
        Sr = GetComponent<SpriteRenderer>();
        OriginalColor = Sr.color;
        Skill1Border.color = Color.black;
        Reloading = false;
        Shooting = false;
        FireTimer = 0f;
        BulletAmount = 30;
        ReloadTimer = 1.5f;
        rb = GetComponent<Rigidbody2D>();//获取rigidbody
        myanime = GetComponent<Animator>();//获取动画状态控制器
        // "Charactor" 0 or 1 keeps this character. 2, 3, 4 and 5 hand control to Mostima, Texas,
        // Lappland or Skadi at the same save point "Zidong" + SavePoint. GameObject.Find returns null when
        // no object has that name, and reading .transform on null throws.
        if (PlayerPrefs.GetInt("Charactor") == 1 || PlayerPrefs.GetInt("Charactor") == 0) 
        {
            transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("SavePoint")).transform.position;
        }
        else if (PlayerPrefs.GetInt("Charactor") == 2)
        {
            // The outgoing character drops the name "EXUSIAI" and the one taking over receives it,
            // so the active character is the one carrying that name.
            transform.name = "EXUSIAI2";
            Camera.GetComponent<CameraFollow>().Player = Mostima;
            Mostima.SetActive(true);
            Mostima.transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("SavePoint")).transform.position;
            Mostima.transform.name = "EXUSIAI";
            this.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Charactor") == 3)
        {
            transform.name = "EXUSIAI2";
            Camera.GetComponent<CameraFollow>().Player = Texas;
            Texas.SetActive(true);
            Texas.transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("SavePoint")).transform.position;
            Texas.transform.name = "EXUSIAI";
            this.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Charactor") == 4)
        {
            transform.name = "EXUSIAI2";
            Camera.GetComponent<CameraFollow>().Player = Lappland;
            Lappland.SetActive(true);
            Lappland.transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("SavePoint")).transform.position;
            Lappland.transform.name = "EXUSIAI";
            this.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Charactor") == 5)
        {
            transform.name = "EXUSIAI2";
            Camera.GetComponent<CameraFollow>().Player = Skadi;
            Skadi.SetActive(true);
            Skadi.transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("SavePoint")).transform.position;
            Skadi.transform.name = "EXUSIAI";
            this.gameObject.SetActive(false);
        }
        // The Dead flag is saved just before the death reload. It picks which sound plays on spawn
        // and is then cleared, so a later normal start plays Heal1.
        if (PlayerPrefs.GetInt("Dead") == 1) 
        {
            Fail.Play();
        }
        else
        {
            Heal1.Play();
        }
        PlayerPrefs.SetInt("Dead", 0);
    }
    private void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While this character runs, the four others are forced inactive every frame, so only one
        // character object stays live.
        Lappland.SetActive(false);
        Texas.SetActive(false);
        Mostima.SetActive(false);
        Skadi.SetActive(false);
        // The HUD is refreshed every frame from Hp, shown out of 10, and from the magazine count.
        HealthBar.value = Hp;
        HpText.text = Hp.ToString() + "/10";
        BulletBar.value = BulletAmount;
        BulletText.text = BulletAmount.ToString();

        // If both direction buttons are held, the right check runs last and wins with Direc = 1.
        // Releasing both stops walking.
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
        if (!(LeftB.GetComponent<ButtonExtension>().isEnter)&&!(RightB.GetComponent<ButtonExtension>().isEnter))
        {
            Walking = false;
        }
        if (!Walking)
        {
            myanime.SetBool("Walking", false);
        }
        // The click flags are consumed after this check, so one tap gives one jump and a tap with
        // no jumps left is dropped. JumpPressed itself is consumed in Jump() during FixedUpdate.
        if ((JumpB.GetComponent<ButtonExtension>().isClick || JumpB2.GetComponent<ButtonExtension>().isClick) && JumpCount>0)
        {
            JumpPressed = true;
            Holding = true;
        }
        JumpB.GetComponent<ButtonExtension>().isClick = false;
        JumpB2.GetComponent<ButtonExtension>().isClick = false;
        // Holding ends as soon as neither jump button is held, which cuts off the extra lift in
        // HoldJump.
        if (!(JumpB.GetComponent<ButtonExtension>().isDown) && !(JumpB2.GetComponent<ButtonExtension>().isDown))
        {
            Holding = false;

        } 
        // Firing can start only with ammo and no reload in progress; shot timing itself is handled
        // in shoot().
        if (FireB.GetComponent<ButtonExtension>().isDown && !Reloading && BulletAmount > 0)
        {
            Shooting = true;
        }
        if (!FireB.GetComponent<ButtonExtension>().isDown)
        {
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
            FireTimer = 0f;
        }
        // Manual reload discards the rounds left and starts the 1.5 s reload, which ends with 30
        // rounds. It is ignored during skill 1.
        if (ReloadB.GetComponent<ButtonExtension>().isDown && !Skill1)
        {
            BulletAmount = 0;
            Reloading = true;
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
        }
        // Skill 1 refills the magazine and cancels any reload in progress, resetting its timer and
        // bar. It then plays the skill sound and one of four voice clips; integer Random.Range
        // excludes the upper bound, so j is 1 to 4.
        if (Skill1B.GetComponent<ButtonExtension>().isDown && !Skill1 && !Skill1Cooling)
        {
            Skill1Border.color = Color.white;
            BulletAmount = 30;
            ReloadBar.value = 0;
            Reloading = false;
            ReloadTimer = 1.5f;
            Skill1Sound.Play();
            int j = UnityEngine.Random.Range(1, 5);
            if (j == 1) 
            {
                Fire1.Play();
            }
            else if (j == 2) 
            {
                Fire2.Play();
            }
            else if (j == 3)
            {
                Fire3.Play();
            }
            else
            {
                Fire4.Play();
            }
            Skill1 = true;
        }
        // Skill 2 heals 2, capped at 10: Hp 9 becomes 11 and is clamped to 10. It cannot be used
        // at full health, and i is 1 or 2 because the upper bound is excluded.
        if (Skill2B.GetComponent<ButtonExtension>().isDown && !Skill2Cooling && Hp<10)
        {
            Hp =Hp + 2;
            if (Hp > 10)
            {
                Hp = 10;
            }
            HealSound.Play();
            int i = UnityEngine.Random.Range(1, 3);
            if (i == 1) 
            {
                Heal1.Play();
            }
            else if (i == 2) 
            {
                Heal2.Play();
            }
            Skill2Cooling = true;
        }
        // The switch moves the camera to the new character and copies this character's position
        // and velocity to it, so motion carries on mid-air. It also stops firing and camera shake.
        // JumpCount is zeroed, so if control switches back before landing this character has no
        // air jump left.
        if (E2B.GetComponent<ButtonExtension>().isDown)
        {
            transform.name = "EXUSIAI2";
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
            Camera.GetComponent<CameraFollow>().Player = Mostima;
            Mostima.SetActive(true);
            Mostima.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Mostima.transform.position = transform.position;
            Mostima.transform.name = "EXUSIAI";
            JumpCount = 0;
            this.gameObject.SetActive(false);
        }
        // Same hand-off as above, to Texas.
        if (E3B.GetComponent<ButtonExtension>().isDown)
        {
            transform.name = "EXUSIAI2";
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
            Camera.GetComponent<CameraFollow>().Player = Texas;
            Texas.SetActive(true);
            Texas.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Texas.transform.position = transform.position;
            Texas.transform.name = "EXUSIAI";
            JumpCount = 0;
            this.gameObject.SetActive(false);
        }
        // Same hand-off as above, to Lappland.
        if (E4B.GetComponent<ButtonExtension>().isDown)
        {
            transform.name = "EXUSIAI2";
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
            Camera.GetComponent<CameraFollow>().Player = Lappland;
            Lappland.SetActive(true);
            Lappland.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Lappland.transform.position = transform.position;
            Lappland.transform.name = "EXUSIAI";
            JumpCount = 0;
            this.gameObject.SetActive(false);
        }
        // Same hand-off as above, to Skadi.
        if (Ska.GetComponent<ButtonExtension>().isDown)
        {
            transform.name = "EXUSIAI2";
            Shooting = false;
            Camera.GetComponent<CameraFollow>().Shaking = false;
            Camera.GetComponent<CameraFollow>().Player = Skadi;
            Skadi.SetActive(true);
            Skadi.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Skadi.transform.position = transform.position;
            Skadi.transform.name = "EXUSIAI";
            JumpCount = 0;
            this.gameObject.SetActive(false);
        }
        // At zero health the death flag is saved and Charactor is set to 1. The reloaded scene
        // then starts with this character at the saved point and plays the Fail sound.
        if (Hp <= 0)
        {
            PlayerPrefs.SetInt("Dead", 1);
            PlayerPrefs.SetInt("Charactor", 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    private void FixedUpdate()
    {
        isGround = Physics2D.OverlapCircle(GroundCheck.position, 0.1f, groud);//在GroundCheck位置设置半径为0.1的透明判定区域查找是否有LayerMask类型的collider
        // The order of these calls matters: the ground check above feeds Jump, and Jump sets
        // isJump before HoldJump reads it. Inside FixedUpdate, Time.deltaTime returns the fixed
        // timestep, so every countdown here advances once per physics step.
        Jump();
        HoldJump();
        switchAnime();
        Run();
        shoot();
        if (Reloading)
        {
            Reload();
        }
        if (Skill1)
        {
            Skill1Timer -= Time.deltaTime;

            // The border drains with the time left: 5 s left out of 10 gives a fill of 0.5.
            Skill1Border.fillAmount = Skill1Timer / 10;

            if (Skill1Timer <= 0)
            {
                Skill1Border.color = Color.black;
                Skill1 = false;

                Skill1Icon.fillAmount = 0f;
                
                // When skill 1 ends, the 30 s cooldown starts. Skill1Timer stays at or below zero
                // until the cooldown finishes and sets it back to 10.
                Skill1Cooling = true;
                Skill1CoolDowmTimer = 30;
            }
        }
        if (Skill1Cooling) 
        {
            Skill1CoolDowmTimer -= Time.deltaTime;

            // 更新Skill1CoolDowm文本的内容
            Skill1CooldownText.text = Skill1CoolDowmTimer.ToString("f2") + "S";
            // The icon refills as the cooldown passes: 30 s left gives 0, 15 s gives 0.5 and 0 s
            // gives 1.
            Skill1Icon.fillAmount = (30 - Skill1CoolDowmTimer) / 30;
            // 如果Skill1CoolDowm的数值小于等于0
            if (Skill1CoolDowmTimer <= 0f)
            {
                Skill1CooldownText.text = "";
                Skill1Timer = 10;
                Skill1Cooling = false;
            }
        }
        if (Skill2Cooling)
        {
            Skill2CoolDowmTimer -= Time.deltaTime;

            // 更新Skill2CoolDowm文本的内容
            Skill2CooldownText.text = Skill2CoolDowmTimer.ToString("f2") + "S";
            // Same fill rule over 15 s: 6 s left gives (15 - 6) / 15 = 0.6.
            Skill2Icon.fillAmount = (15 - Skill2CoolDowmTimer) / 15;
            // 如果Skill2CoolDowm的数值小于等于0
            if (Skill2CoolDowmTimer <= 0f)
            {
                Skill2CooldownText.text = "";
                Skill2CoolDowmTimer = 15;
                Skill2Cooling = false;
            }
        }
        DamageTimer -= Time.deltaTime;
    }

    void Jump()
    {
        // Standing on ground restores two jumps and clears isJump on every physics step, so the
        // counter only falls while airborne.
        if (isGround)
        {
            JumpCount = 2;
            isJump = false;
        }
        if (JumpPressed && isGround)
        {
            JumpSound.Play();
            isJump = true;
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);//y轴向上增加jumpforces
            JumpCount--;
        }
        else if (JumpPressed && JumpCount > 0 && isJump)
        {
            JumpSound.Play();
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);//y轴向上增加jumpforces
            JumpCount--;
        }
        // The request is consumed whether or not it was used, so a press never carries over to a
        // later step.
        JumpPressed = false;
    }
    void HoldJump() 
    {
        // While the button is held after a jump, HoldForce is added every physics step for up to
        // 0.3 s, so longer holds give higher jumps. Once the hold ends or the time runs out,
        // Holding is cleared and the window is reset.
        HoldTimer -= Time.deltaTime;
        if (Holding && HoldTimer > 0 && isJump)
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
        // Falling is cleared on landing; Jumping turns on while rising and off when the descent
        // starts.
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
        // Walking moves the transform directly instead of setting velocity. The sprite faces the
        // walking direction by flipping localScale.x, except while shooting, so the character can
        // walk backward while firing.
        if (Walking)
        {
            if (Direc > 0)
            {
                if (!Shooting)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                gameObject.transform.position += Speed * gameObject.transform.right * Time.deltaTime;

            }
            if (Direc < 0)
            {
                if (!Shooting)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
                gameObject.transform.position -= Speed * gameObject.transform.right * Time.deltaTime;
            }
            myanime.SetBool("Walking", true);
        }
    }
    void shoot()
    {
        if (Shooting)
        {
            FireTimer -= Time.deltaTime;
            // A shot needs the timer expired and ammo left. If the timer is up and the magazine is
            // empty, the else branch below starts the reload.
            if (FireTimer <= 0 && BulletAmount > 0)
            {
                Camera.GetComponent<CameraFollow>().Shaking = true;
                if (!Skill1)
                {
                    BulletAmount--;
                    // Recoil is an impulse opposite the facing: facing right (scale x 1), it
                    // pushes by -1 on x.
                    rb.AddForce(new Vector2(-1f * transform.localScale.x, 0), ForceMode2D.Impulse);
                    ShootSound.Play();
                    // Facing is tested as exactly 1, and any other scale takes the left-facing
                    // branch, which turns the bullet by 180 degrees. Bullet spread is an integer
                    // angle from -5 to 4 degrees.
                    if (transform.localScale.x == 1)
                    {
                        Quaternion rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-5, 5));
                        Instantiate(Bullet, FirePoint.position, rotation);

                        rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 180));
                        GameObject Dankeexist;
                        // A casing spawns at DankeExit with a random rotation of 0 to 179 degrees.
                        // Facing right, it is thrown with an impulse of -10 to -5 on x and 3 to 9
                        // on y.
                        Dankeexist = Instantiate(Danke, DankeExit.position, rotation);
                        Dankeexist.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-10, -4), UnityEngine.Random.Range(3, 10)), ForceMode2D.Impulse);
                    }
                    else
                    {
                        Quaternion rotation = Quaternion.Euler(0, 0, 180 + UnityEngine.Random.Range(-5, 5));
                        Instantiate(Bullet, FirePoint.position, rotation);

                        rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 180));
                        GameObject Dankeexist;
                        Dankeexist = Instantiate(Danke, DankeExit.position, rotation);
                        Dankeexist.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(10, 4), UnityEngine.Random.Range(3, 10)), ForceMode2D.Impulse);
                    }
                    // The last round ends firing and starts the reload at once.
                    if (BulletAmount == 0)
                    {
                        Reloading = true;
                        Shooting = false;
                        Camera.GetComponent<CameraFollow>().Shaking = false;
                    }
                    FireTimer = 0.1f;
                }
                else
                {
                    // During skill 1 the magazine stays full. Each shot fires two bullets 0.25
                    // units above and below the fire point at one shared angle, with no recoil.
                    BulletAmount = 30;
                    ShootSound.Play();
                    if (transform.localScale.x == 1)
                    {
                        Quaternion rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-5, 5));
                        Instantiate(Bullet, new Vector2(FirePoint.position.x, FirePoint.position.y + 0.25f), rotation);


                        Instantiate(Bullet, new Vector2(FirePoint.position.x, FirePoint.position.y - 0.25f), rotation);

                        rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 180));
                        GameObject Dankeexist;
                        Dankeexist = Instantiate(Danke, DankeExit.position, rotation);
                        Dankeexist.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-10, -4), UnityEngine.Random.Range(3, 10)), ForceMode2D.Impulse);
                    }
                    else
                    {
                        Quaternion rotation = Quaternion.Euler(0, 0, 180 + UnityEngine.Random.Range(-5, 5));
                        Instantiate(Bullet, new Vector2(FirePoint.position.x, FirePoint.position.y + 0.25f), rotation);


                        Instantiate(Bullet, new Vector2(FirePoint.position.x, FirePoint.position.y - 0.25f), rotation);

                        rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 180));
                        GameObject Dankeexist;
                        Dankeexist = Instantiate(Danke, DankeExit.position, rotation);
                        Dankeexist.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(10, 4), UnityEngine.Random.Range(3, 10)), ForceMode2D.Impulse);
                    }

                    FireTimer = 0.1f;
                }
            }

            else
            {
                if (BulletAmount == 0)
                {
                    Reloading = true;
                    Shooting = false;
                    Camera.GetComponent<CameraFollow>().Shaking = false;
                }
            }
        }
    }
    void Reload()
    {
        // The bar fills from 0 to 30 as the 1.5 s timer runs out: with 0.75 s left it shows 30 -
        // 20 * 0.75 = 15.
        ReloadBar.value = 30 - 20 * ReloadTimer;
        ReloadTimer -= Time.deltaTime;
        if (ReloadTimer <= 0)
        {
            ReloadBar.value = 0;
            BulletAmount = 30;
            Reloading = false;
            ReloadTimer = 1.5f;
        }
    }
    /// <summary>
    /// Tints the sprite red for 0.1 s as hit feedback; ResetColor restores the color saved in
    /// Start.
    /// </summary>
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
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Enemy and EnemyBullet triggers cost 1 Hp and Boss and BossBullet triggers cost 2, but
        // only once the invulnerability timer has run out.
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
                Hp=Hp-2;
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
                Hp=Hp-2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }
    /// <summary>
    /// Staying in contact keeps dealing damage, but at most once every 1.5 s because of the shared
    /// timer.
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
                Hp=Hp-2;
                DamageTimer = 1.5f;
                DamagedSound.Play();
                FlashColor();
            }
        }
    }
    /// <summary>
    /// Lets other scripts deal any amount of damage, gated by the same invulnerability timer. A hit
    /// during that time is ignored, not queued.
    /// </summary>
    public void TakeDamage(int dam)
    {
        if (DamageTimer <= 0)
        {
            Hp=Hp-dam;
            DamageTimer = 1.5f;
            DamagedSound.Play();
            FlashColor();
        }
    }
}
