/*
 * Drives one playable character from on-screen buttons. Update reads ButtonExtension flags into
 * state: walk direction, a pending jump, a charging shot, a skill start or a character swap.
 * FixedUpdate then applies that state through the jump, movement, charge and timer methods. A
 * released shot deals 2, 4, 7 or 10 damage depending on how long fire was held. The first skill
 * fires rings of 36 projectiles for five seconds and then cools down for forty, while the second
 * restores one Hp every ten seconds below 10. All damage shares a 1.5 second invulnerability
 * timer, and Hp at or below zero records a death and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Mostima : MonoBehaviour
{
    /// <summary>
    /// Seconds the first skill stays active; it is set back to 5 only when the 40 second cooldown
    /// ends.
    /// </summary>
    private float Skill1Timer = 5;
    /// <summary>
    /// Countdown to the next ring of skill projectiles while the first skill runs; each ring
    /// restarts it at 1 second.
    /// </summary>
    private float SkillFire = 1;
    /// <summary>
    /// Cooldown of the first skill in seconds, counting down from 40 while Skill1Cooling is set.
    /// </summary>
    private float Skill1CoolDowmTimer = 40;
    /// <summary>
    /// Countdown to the next one-point heal, restarted at 10 after each heal.
    /// </summary>
    private float Skill2Timer = 10;
    /// <summary>
    /// Invulnerability countdown: every damage path subtracts Hp only while this is at or below
    /// zero, and then sets it back to 1.5 seconds.
    /// </summary>
    private float DamageTimer = 1.5f;
    //初始化变量
    private Rigidbody2D rb;
    private Animator myanime;

    //数值相关的变量
    public int Hp;//玩家生命值
    public float Speed;//玩家速度
    public float JumpForce;//跳跃力
    public float HoldForce;//持续力
    public float HoldTimer;//持续时间

    public Transform GroundCheck;//地面检测点
    public LayerMask groud;
    public Transform FirePoint;//子弹产生位置
    public GameObject Bullet;//子弹预制体
    public GameObject SkillBullet;
    public GameObject Flash;
    public GameObject EXUSIAI;
    public GameObject Lappland;
    public GameObject Texas;
    public GameObject Skadi;

    //音效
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
    public AudioSource Action;
    public AudioSource Fail;

    public Slider HealthBar;//生命值滑块
    public Slider ForceBar;
    public Text HpText;
    public Text Skill1CooldownText;
    public Text Skill2CooldownText;
    public bool isGround, isJump;//检测角色是否在地面上
    public bool Holding;
    bool JumpPressed;//检测角色是否按下跳跃按钮
    int JumpCount;//角色跳跃次数(默认为2)
    public Image Skill1Icon;//技能图标
    public Image Skill1Border;
    public Image Skill2Icon;

    /// <summary>
    /// Seconds the fire button has been held, grown in shoot during FixedUpdate and turned into a
    /// damage tier on release.
    /// </summary>
    private float Force;
    /// <summary>
    /// Set while fire is held; shoot grows Force only while this is true.
    /// </summary>
    private bool Forcing;
    /// <summary>
    /// True while the first skill is firing rings; blocks a second activation.
    /// </summary>
    private bool Skill1;
    /// <summary>
    /// True during the 40 second cooldown; also blocks activation.
    /// </summary>
    private bool Skill1Cooling;

    private SpriteRenderer Sr;
    private Color OriginalColor;

    /// <summary>
    /// Damage tier chosen on release and copied onto the spawned bullet.
    /// </summary>
    int BulletDamage;
    /// <summary>
    /// Starts at zero, so Awake plays its opening voice line once.
    /// </summary>
    int VoiceCount = 0;
    public Button LeftB;//角色左移动按键
    public Button RightB;//角色右移动按键
    public Button JumpB;//角色跳跃按键
    public Button FireB;//角色射击按键
    public Button E1B;//转换1按键
    public Button E2B;//转换2按键
    public Button E3B;//转换3按键
    public Button E4B;//转换4按键
    public Button Ska;
    public Button Skill1B;
    public Button Skill2B;
    public Button JumpB2;
    public bool Walking;//角色是否走动
    /// <summary>
    /// -1 for left and 1 for right; it keeps its value after release, so Run uses the last
    /// direction pressed.
    /// </summary>
    int Direc;

    void Start()
    {
        EXUSIAI.SetActive(false);
        // This character takes the name EXUSIAI. The swap code passes that name to whichever
        // character becomes active, and RedSword finds its target with GameObject.Find using that
        // name.
        gameObject.transform.name = "EXUSIAI";
        Forcing = false;
        Force = 0;
        //获取SpriteRenderer组件
        Sr = GetComponent<SpriteRenderer>();
        // Stored so ResetColor can undo the red damage flash.
        OriginalColor = Sr.color;
        // Black marks the first skill as idle; the border turns white while the skill runs.
        Skill1Border.color = Color.black;
        rb = GetComponent<Rigidbody2D>();//刚体
        myanime = GetComponent<Animator>();//动画
    }

    private void Awake()
    {
        if (VoiceCount == 0)
        {
            // Dead is set to 1 in Update just before the scene reloads after a death. In that case
            // the failure line plays; otherwise the start line plays.
            if (PlayerPrefs.GetInt("Dead") == 1)
            {
                Fail.Play();
            }
            else
            {
                Action.Play();
            }
            VoiceCount++;
        }
    }
    //播放相应的动画
    void Update()
    {
        // The other characters are hidden every frame while this one is active. A swap activates
        // one of them and then deactivates this object, which stops this Update from running.
        Texas.SetActive(false);
        Lappland.SetActive(false);
        EXUSIAI.SetActive(false);
        Skadi.SetActive(false);
        HealthBar.value = Hp;//实时获得当前在角色生命值
        // 10 is the maximum Hp; the heal in FixedUpdate stops once Hp reaches it.
        HpText.text = Hp.ToString() + "/10";
        ForceBar.value = Force;    
        //获取当前角色左右移动的操作
        if (LeftB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = -1;
        }

        // Checked after left, so holding both buttons ends with Direc = 1 and the character walks
        // right.
        if (RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = true;
            Direc = 1;
        }

        if (!LeftB.GetComponent<ButtonExtension>().isEnter && !RightB.GetComponent<ButtonExtension>().isEnter)
        {
            Walking = false;
        }

        if (!Walking)
        {
            myanime.SetBool("Walking", false);//设置走路动画为假
        }

        //跳跃
        if (JumpB.GetComponent<ButtonExtension>().isClick || (JumpB2.GetComponent<ButtonExtension>().isClick && JumpCount > 0))//如果跳跃按键被点击
        {
            JumpPressed = true;//表示角色按下跳跃按键
            Holding = true;
        }
        // Clicks are cleared every frame, so one tap gives one pending jump.
        JumpB.GetComponent<ButtonExtension>().isClick = false;
        JumpB2.GetComponent<ButtonExtension>().isClick=false;

        // Releasing both jump buttons ends the held boost that HoldJump applies.
        if (!JumpB.GetComponent<ButtonExtension>().isDown && !JumpB2.GetComponent<ButtonExtension>().isDown)//如果跳跃按键松开
        {
            Holding = false;
        }

        //射击
        if (FireB.GetComponent<ButtonExtension>().isDown)//如果发射按键被按下
        {
            Forcing = true;
            Flash.SetActive(true);
        }

        // On release the charge picks a tier: 0.3 s gives 2, 0.8 s gives 4, 1.2 s gives 7, and
        // more than 1.5 s gives 10. Exactly 1.5 falls in the 7 tier, because that branch is tested
        // first.
        if (!FireB.GetComponent<ButtonExtension>().isDown && Forcing)//如果发射按键松开
        {
            Forcing = false;
            Flash.SetActive(false);
            if (Force <= 0.5f)
            {
                BulletDamage = 2;
            }
            else if (Force <= 1 && Force > 0.5)
            {
                BulletDamage = 4;
            }
            else if (Force <= 1.5 && Force > 1)
            {
                BulletDamage = 7;
            }
            else if (Force >= 1.5f)
            {
                BulletDamage = 10;
            }
            // A charge of 0.25 s or less fires nothing, but Force is still cleared below.
            if (Force > 0.25)
            {
                ShootSound.Play();
                // Facing comes from the localScale.x value set in Run. Any value other than 1
                // fires with a 180 degree rotation, to the left.
                if (transform.localScale.x == 1)//如果角色朝右
                {
                    Quaternion quaternion = Quaternion.Euler(0, 0, 0);
                    GameObject newBullet = Instantiate(Bullet, FirePoint.position, quaternion);//实例化子弹
                    // The MagicTrigger on the bullet prefab receives the chosen tier.
                    newBullet.GetComponent<MagicTrigger>().Damage = BulletDamage;
                }
                else//如果角色朝左
                {
                    Quaternion quaternion = Quaternion.Euler(0, 0, 180);
                    GameObject newBullet = Instantiate(Bullet, FirePoint.position, quaternion);//实例化子弹
                    newBullet.GetComponent<MagicTrigger>().Damage = BulletDamage;
                }
            }
            // Cleared so the next charge starts from zero, whether or not a shot fired.
            Force = 0;
            
        }

        // Activation needs the skill to be neither running nor cooling down.
        if (Skill1B.GetComponent<ButtonExtension>().isDown && !Skill1 && !Skill1Cooling)
        {
            Skill1Border.color = Color.white;
            // Integer Random.Range excludes its upper bound, so i is 1 to 5 and one of the five
            // voice lines always plays.
            int i = Random.Range(1, 6);
            if (i == 1)
            {
                Fire1.Play();
            }
            else if (i == 2)
            {
                Fire2.Play();
            }
            else if (i == 3)
            {
                Fire3.Play();
            }
            else if (i == 4)
            {
                Fire4.Play();
            }
            else if (i == 5)
            {
                Fire5.Play();
            }
            Skill1Sound.Play();
            // 36 projectiles at 10 degree steps make a full ring around the character.
            for (int j = 0; j < 36; j++)
            {
                Quaternion quaternion = Quaternion.Euler(0, 0, 10 * j);
                Instantiate(SkillBullet, transform.position, quaternion);
            }
            Skill1 = true;
            // FixedUpdate fires the next ring when SkillFire runs down from 1.
            SkillFire = 1;
        }
        //角色转换
        //点击转换1按键，转换成1号角色
        if (E1B.GetComponent<ButtonExtension>().isDown)
        {
            // This object is renamed EXUSIAI2 and the new character takes EXUSIAI, so lookups by
            // that name find the active one.
            gameObject.transform.name = "EXUSIAI2";
            // The camera follows the new character. It receives this character's velocity and
            // position, so the swap does not interrupt movement.
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = EXUSIAI;
            EXUSIAI.SetActive(true);
            EXUSIAI.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            EXUSIAI.transform.position = transform.position;
            JumpCount = 0;
            EXUSIAI.transform.name = "EXUSIAI";
            // Deactivated last, after everything has been copied from it.
            gameObject.SetActive(false);
        }

        //点击转换3按键，转换成3号角色
        if (E3B.GetComponent<ButtonExtension>().isDown)
        {
            gameObject.transform.name = "EXUSIAI2";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Texas;
            Texas.SetActive(true);
            Texas.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Texas.transform.position = transform.position;
            JumpCount = 0;
            Texas.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }

        //点击转换4按键，转换成4号角色
        if (E4B.GetComponent<ButtonExtension>().isDown)
        {
            gameObject.transform.name = "EXUSIAI2";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Lappland;
            Lappland.SetActive(true);
            Lappland.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Lappland.transform.position = transform.position;
            JumpCount = 0;
            Lappland.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }

        //点击转换5按键，转换成5号角色
        if (Ska.GetComponent<ButtonExtension>().isDown)
        {
            gameObject.transform.name = "EXUSIAI2";
            GameObject.Find("Main Camera").GetComponent<CameraFollow>().Player = Skadi;
            Skadi.SetActive(true);
            Skadi.GetComponent<Rigidbody2D>().velocity = rb.velocity;
            Skadi.transform.position = transform.position;
            JumpCount = 0;
            Skadi.transform.name = "EXUSIAI";
            gameObject.SetActive(false);
        }

        if (Hp <= 0)
        {
            // Awake reads Dead after the reload to pick the failure line. The scene is reloaded by
            // its own name, which restarts it.
            PlayerPrefs.SetInt("Dead", 1);
            PlayerPrefs.SetInt("Charactor", 2);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }


    //动作写在FixedUpdate里面
    void FixedUpdate()
    {
        // Grounded when any collider on the groud layers overlaps a 0.1 radius circle at
        // GroundCheck. This runs before Jump, so the jump count resets on landing in the same
        // step.
        isGround = Physics2D.OverlapCircle(GroundCheck.position, 0.1f, groud);//当角色脚踩地面时，将返回true
        // Jump consumes the pending press set in Update. HoldJump then relies on the isJump flag
        // that Jump has just set.
        Jump();
        HoldJump();
        switchAnime();//切换动画(是否需要切换跳跃或者奔跑的动画)

        Run();//角色左右移动相关的逻辑
        shoot();
        if (Skill1Cooling)
        {
            Skill1CoolDowmTimer -= Time.deltaTime;
            Skill1CooldownText.text=Skill1CoolDowmTimer.ToString("f2")+"S";
            // With 30 s left the fill is (40 - 30) / 40 = 0.25, reaching 1 as the timer hits zero.
            Skill1Icon.fillAmount = (40 - Skill1CoolDowmTimer) / 40;
            if (Skill1CoolDowmTimer <= 0)
            {
                Skill1CooldownText.text = "";
                // Restoring the active time here lets the next activation run for a full five
                // seconds.
                Skill1Timer = 5;
                Skill1Cooling = false;
            }
        }

        // The passive heal ticks only while Hp is not 10; from 7 Hp, refilling takes about 30
        // seconds without further hits.
        if (Hp != 10)
        {
            Skill2Timer-=Time.deltaTime;
            Skill2CooldownText.text = Skill2Timer.ToString("f2") + "S";
            Skill2Icon.fillAmount = (10 - Skill2Timer) / 10;
            if (Skill2Timer <= 0)
            {
                Hp+=1;
                if (Hp == 10)
                {
                    Skill2CooldownText.text = "";
                }
                HealSound.Play();
                // Range(0, 3) returns 0, 1 or 2, so the heal voice plays on roughly one heal in
                // three.
                if (Random.Range(0, 3) == 0)
                {
                    Heal.Play();
                }
                Skill2Timer = 10;
            }
        }

        // Counts down every step and goes negative between hits; the damage paths check for <= 0.
        DamageTimer-=Time.deltaTime;
        if (Skill1)
        {
            // Both timers run together. A ring fires roughly each second while the skill has time
            // left, and one final ring fires when Skill1Timer reaches zero, which also starts the
            // 40 second cooldown.
            Skill1Timer-=Time.deltaTime;
            SkillFire-=Time.deltaTime;
            if (SkillFire <= 0 && Skill1Timer > 0)
            {
                SkillFire = 1;
                Skill1Sound.Play();
                for (int j = 0; j < 36; j++)
                {
                    Quaternion quaternion = Quaternion.Euler(0, 0, 10 * j);
                    Instantiate(SkillBullet, transform.position, quaternion);
                }
            }

            if (Skill1Timer <= 0)
            {
                Skill1Sound.Play();
                for (int j = 0; j < 36; j++)
                {
                    Quaternion quaternion = Quaternion.Euler(0, 0, 10 * j);
                    Instantiate(SkillBullet, transform.position, quaternion);
                }
                Skill1Border.color = Color.black;
                Skill1 = false;
                Skill1Icon.fillAmount = 0;
                Skill1Cooling=true;
                Skill1CoolDowmTimer = 40;
                Skill1Cooling = true;
            }
            // The border drains from 1 to 0 over the five active seconds.
            Skill1Border.fillAmount=Skill1Timer/5;
        }
    }


    //跳跃函数
    void Jump()
    {
        // Landing restores two jumps and clears isJump.
        if (isGround)//判断角色和地面的接触情况并且确定跳跃次数为2
        {
            JumpCount = 2;
            isJump = false;//角色不再起跳

        }

        // A ground jump sets vertical speed to JumpForce and leaves one jump.
        if (JumpPressed && isGround)//角色跳起，起跳状态
        {
            JumpSound.Play();
            isJump = true;//角色处于起跳状态
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);//刚体的速度，跳跃的高度
            JumpCount--;//跳跃次数减一
        }
        else if (JumpPressed && JumpCount > 0 && isJump)//角色在空中的情况下继续跳跃(即在跳起的过程中再次跳跃)
        {
            // The air jump needs isJump, so it is available only after a ground jump, not after
            // walking off a ledge.
            JumpSound.Play();
            rb.velocity = new Vector2(rb.velocity.x, JumpForce);//刚体的速度，跳跃的高度
            JumpCount--;
        }
        // A press that could not be used is dropped rather than kept for a later step.
        JumpPressed = false;//跳跃状态结束
    }

    /// <summary>
    /// While Holding stays set after a jump, this adds HoldForce upward each physics step until
    /// HoldTimer runs out. Once the condition fails, Holding is cleared and the timer returns to
    /// 0.3, so the boost lasts at most about 0.3 seconds until a new click sets Holding.
    /// </summary>
    void HoldJump()
    {
        HoldTimer-=Time.deltaTime;
        if (Holding && HoldTimer>0 && isJump)
        {
            rb.AddForce(new Vector2(0, HoldForce));
        }
        else
        {
            Holding = false;
            HoldTimer = 0.3f;
        }
    }


    //角色动画切换
    void switchAnime()
    {
        // Rising sets Jumping, falling swaps Jumping for Falling, and ground contact clears
        // Falling.
        if (isGround)//角色在地面上时，Falling值为false
        {
            myanime.SetBool("Falling", false);
        }
        else if (!isGround && rb.velocity.y > 0)//检测角色是否跳离地面并且没有着陆
        {
            myanime.SetBool("Jumping", true);
        }
        else if (rb.velocity.y < 0)//检测角色是否在下落过程中并且尚未接触地面
        {
            myanime.SetBool("Jumping", false);
            myanime.SetBool("Falling", true);
        }
    }

    /// <summary>
    /// Moves the transform directly rather than through the rigidbody, and flips the sprite through
    /// the sign of localScale.x.
    /// </summary>
    void Run()
    {
        if (Walking)//如果水平按键被点击
        {
            if (Direc > 0)//如果是往右
            {
                //再次设置Sprite朝右
                transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.transform.position += Speed * gameObject.transform.right * Time.deltaTime;//右移
            }

            if (Direc < 0)//如果是往左
            {
                //让Sprite朝左显示
                transform.localScale = new Vector3(-1f, 1f, 1f);
                // transform.right comes from rotation, not scale, so the flip does not reverse it;
                // the left branch subtracts instead.
                gameObject.transform.position -= Speed * gameObject.transform.right * Time.deltaTime;//左移
            }
            // The walking animation is switched on here and off in Update when neither direction
            // is held.
            myanime.SetBool("Walking", true);
        }
    }
    void shoot()
    {
        // Force grows by the physics timestep while fire is held. The flash scales with it up to
        // 0.15 at 1.5 seconds, then keeps that size while the charge keeps growing.
        if (Forcing)
        {
            Force += Time.deltaTime;
            ForceBar.value = Force;
            if (Force <= 1.5)
            {
                Flash.transform.localScale = new Vector3(Force * 0.1f, Force * 0.1f, 1);
            }
        }
    }

    /// <summary>
    /// Tints the sprite red for 0.1 seconds; ResetColor is called by name through Invoke.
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
        // Ordinary enemies and their bullets cost 1 Hp and bosses and boss bullets cost 2, in both
        // cases only outside the invulnerability window.
        if (other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("Enemy"))
        {
            if (DamageTimer <= 0)
            {
                Hp -= 1;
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
    /// Repeats contact damage while touching an enemy, as often as DamageTimer allows: once per 1.5
    /// seconds.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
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

    /// <summary>
    /// Lets other scripts deal any amount, under the same invulnerability check as the contact
    /// handlers.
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
