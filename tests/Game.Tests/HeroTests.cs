/*
 * Play-mode tests for the five playable heroes drive a built level with button taps and holds,
 * then check movement, firing, skills, damage, respawn and hero swapping. Scene builds the level,
 * stores a hidden trigger and a frozen enemy in the static fields, and can then tap a swap button.
 * Tests reach the active hero through Me, because whichever hero is active carries the object name
 * "EXUSIAI". Helpers such as TapAt, CoolsDown, Heals and Combo hold checks shared by several
 * heroes. They find objects by name, so Scene must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Set by each Scene call and reused through Dummy and the damage test, so they always refer to
    /// objects of the scene built last.
    /// </summary>
    static GameObject hit, dummy;

    static GameObject G(string n) => GameObject.Find(n);
    /// <summary>
    /// Looks a hero up by its own key in Level.Named, which still works after a swap has renamed
    /// the objects; G("EXUSIAI") instead finds whichever hero is active.
    /// </summary>
    static GameObject Hero(string n) => (GameObject)Level.Named[n];
    /// <summary>
    /// Returns the component of type T on the active hero, so T must match the hero that is active
    /// at the time.
    /// </summary>
    static T Me<T>() => G("EXUSIAI").GetComponent<T>();
    static bool Is(Color a, Color b) => a == b;

    static void Tap(string button)
    {
        // The button is held for exactly one step between press and release, so a tap counts as a
        // single frame of input.
        Host.Press(G(button));
        Host.Step();
        Host.Release(G(button));
    }

    /// <summary>Taps the button with the hero at Hp from and expects Hp to.</summary>
    static void TapAt(dynamic hero, string button, int from, int to)
    {
        // hero is dynamic so any hero type with an Hp member fits; the cast in the assertion binds
        // Assert.Equal to its int overload.
        hero.Hp = from;
        Tap(button);
        Assert.Equal(to, (int)hero.Hp);
    }

    /// <summary>Counts the active objects of that name, destroying them if asked.</summary>
    static int Count(string n, bool clear = false)
    {
        // The count is the size of the list taken before destruction, because Object.Destroy
        // removes the objects only later in the frame.
        List<GameObject> all = Play.All(n);
        if (clear)
        {
            all.ForEach(g => Object.Destroy(g));
        }
        return all.Count;
    }

    /// <summary>
    /// The level plus an inactive trigger "Hit" on the heroes' start and an idle walker "Dummy"
    /// with 100 Hp; then, if a swap button is given, that hero takes over.
    /// </summary>
    static void Scene(string swap = null)
    {
        Play.Scene(() =>
        {
            Level.Build();
            // The trigger sits on the heroes' start, so enabling it touches the hero at once; it
            // starts inactive so damage comes only when a test enables it.
            hit = Level.Make("Hit", 0, 1);
            Level.Box(hit, 1, 1, true);
            hit.SetActive(false);
            // A copy of the Enemy1 prefab with speed 0 stays where Dummy puts it, and its 100 Hp
            // lets tests read the damage as 100 minus Hp.
            dummy = Object.Instantiate(Level.Prefabs.transform.Find("Enemy1").gameObject);
            dummy.name = "Dummy";
            dummy.GetComponent<Enemy1>().Speed = 0;
            dummy.GetComponent<Enemy1>().Hp = 100;
            dummy.SetActive(false);
        });
        // Half a second lets the scene settle before a swap, and again after it, so the new hero
        // starts at rest.
        Host.Run(0.5f);
        if (swap != null)
        {
            Tap(swap);
            Host.Run(0.5f);
        }
    }

    static Enemy1 Dummy(float x)
    {
        // The same dummy object is reused, so calling Dummy again moves it; zeroing the velocity
        // drops any motion left from its last placement.
        dummy.transform.position = new Vector3(x, 0.5f, 0);
        dummy.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        dummy.SetActive(true);
        return dummy.GetComponent<Enemy1>();
    }

    [Fact]
    public void GunnerWalksLeftJumpsTwiceInTheAirAndHoldsForAtMost03s()
    {
        Scene();
        var g = Me<EXUSIAI_Move>();
        var rb = g.GetComponent<Rigidbody2D>();
        var an = g.GetComponent<Animator>();
        float x = g.transform.position.x;
        Play.Hold("Left", 1);
        // Holding Left for 1 s must move the hero 4.5 to 5.5 units to the left, and a scale of -1
        // on x means it now faces left.
        Assert.InRange(x - g.transform.position.x, 4.5f, 5.5f);
        Assert.Equal(-1, g.transform.localScale.x);
        Assert.True(an.GetBool("Walking"));
        Host.Step();
        // One step after the hold ends, Walking must already be off.
        Assert.False(an.GetBool("Walking"));

        Tap("Jump");
        Host.Run(0.04f);
        // 0.04 s after the tap the hero rises faster than 9 units per second, and Jumping is on.
        Assert.True(rb.velocity.y > 9 && an.GetBool("Jumping"));
        Host.Run(0.3f);
        // The second jump uses its own button while the hero is in the air, and it must again give
        // an upward speed above 9.
        Tap("Jump2");
        Host.Step();
        Assert.True(rb.velocity.y > 9);
        Host.Run(0.6f);
        Assert.True(an.GetBool("Falling") && !an.GetBool("Jumping"));
        Tap("Jump");
        Host.Step();
        // The third tap, with no jumps left, is dropped: the landing gives no jump.
        Assert.True(rb.velocity.y < 0);
        while (!g.isGround)
        {
            Host.Step();
        }
        Assert.False(an.GetBool("Falling"));
        Host.Step();
        // After landing, the vertical speed stays under 1, so the earlier dropped tap fires no
        // jump on the ground.
        Assert.True(rb.velocity.y < 1);

        Host.Run(2);
        // Holding Jump for 0.6 s must end with the hero rising at only 3.5 to 5.5, well below the
        // speed above 9 seen just after a tap, so the hold stops pushing before it is released.
        Play.Hold("Jump", 0.6f);
        Assert.InRange(rb.velocity.y, 3.5f, 5.5f);
    }

    [Fact]
    public void NoHeroJumpsByItselfOnLandingAfterATapThatCouldNotJump()
    {
        // null keeps the starting gunner; each other entry swaps in another hero through Scene.
        foreach (string swap in new[] { null, "E2", "E3", "E4", "Ska" })
        {
            Scene(swap);
            Level.Solid("Ledge", -1, 1.5f, 4, 1);
            var rb = G("EXUSIAI").GetComponent<Rigidbody2D>();
            // Steps until the hero is at or below 1.1, then waits 0.2 s; a jump fired on touchdown
            // would lift it back above 1.1 and fail with the hero's button in the message.
            void Land()
            {
                while (rb.transform.position.y > 1.1f)
                {
                    Host.Step();
                }
                Host.Run(0.2f);
                Assert.True(rb.transform.position.y < 1.1f, swap + " jumped on landing");
            }
            rb.transform.position = new Vector3(0, 3.1f, 0);
            Host.Run(0.3f);
            Play.Hold("Right", 0.4f);
            Tap("Jump");
            Land();

            // Both jumps are spent in the air, then both buttons are tapped again while no jump is
            // left; landing must not replay either tap.
            Tap("Jump");
            Host.Run(0.3f);
            Tap("Jump2");
            Host.Run(0.1f);
            Tap("Jump");
            Tap("Jump2");
            Land();
        }
    }

    [Fact]
    public void GunnerFiresAlongItsFacingEmptiesTheMagazineAndReloads()
    {
        Scene();
        var g = Me<EXUSIAI_Move>();
        float x = g.transform.position.x;
        // A 1 s hold takes the magazine from 30 to 20, so 10 shots a second, each with one "Danke"
        // object; the hero is pushed back over 0.2 units against its facing.
        Play.Hold("Fire", 1);
        Assert.Equal("20", g.BulletText.text);
        Assert.True(g.transform.position.x < x - 0.2f);
        Assert.Equal(10, Count("Danke"));
        Assert.True(G("MyBullet(Clone)").transform.right.x > 0.99f);
        // A 0.02 s hold on Left only turns the hero, and the shot that follows must fly toward
        // negative x; [^1] picks the newest bullet.
        Play.Hold("Left", 0.02f);
        Host.Run(1);
        Assert.True(Play.All("MyBullet")[0].transform.position.x > 35);
        Tap("Fire");
        Host.Step();
        Assert.True(Play.All("MyBullet")[^1].transform.right.x < -0.99f);

        Play.Hold("Fire", 2);
        Assert.Equal("0", g.BulletText.text);
        // After the magazine is empty the reload bar must rise by about 10 in 0.5 s, and the count
        // is back to 30 within 2 s.
        float bar = g.ReloadBar.value;
        Host.Run(0.5f);
        Assert.InRange(g.ReloadBar.value - bar, 9.9f, 10.1f);
        Host.Run(1.5f);
        Assert.Equal("30", g.BulletText.text);
        // A manual reload with a full magazine still drops the count to 0 at once, then refills it
        // within 1.6 s.
        Tap("Reload");
        Host.Step();
        Assert.Equal("0", g.BulletText.text);
        Host.Run(1.6f);
        Assert.Equal("30", g.BulletText.text);
    }

    [Fact]
    public void GunnerBulletFliesAt24AndTakesOneHpOffAnEnemy()
    {
        Scene();
        Enemy1 e = Dummy(6);
        Tap("Fire");
        Host.Step();
        Transform b = G("MyBullet(Clone)").transform;
        float x = b.position.x;
        Host.Step();
        // At 24 units a second a bullet moves 0.48 in one 0.02 s step, inside the 0.47 to 0.49
        // range allowed here.
        Assert.InRange(b.position.x - x, 0.47f, 0.49f);
        Host.Run(0.3f);
        Assert.Equal(99, e.Hp);
        // The bullet is gone after the hit; Unity's == reports a destroyed object as equal to
        // null.
        Assert.True(b == null);
    }

    [Fact]
    public void GunnerBurstFiresDoubleThenCoolsDownAndHealIsCapped()
    {
        Scene();
        var g = Me<EXUSIAI_Move>();
        Tap("Skill1");
        // A white border marks Skill1 as running.
        Assert.True(Is(Color.white, g.Skill1Border.color));
        Tap("Fire");
        Host.Step();
        // During the burst one tap fires two bullets and the count stays at 30.
        Assert.Equal(2, Count("MyBullet"));
        Assert.Equal("30", g.BulletText.text);
        Host.Run(5);
        // After 5 s the border is about half full. At 28 s the skill is cooling: the text shows 11
        // to 12 seconds left and the icon is about 0.6 full. A further 12.1 s clears the text.
        Assert.InRange(g.Skill1Border.fillAmount, 0.45f, 0.55f);
        Host.Run(23);
        Assert.True(Is(Color.black, g.Skill1Border.color));
        System.Console.WriteLine("cd " + g.Skill1CooldownText.text);
        Assert.Matches(@"^1[12]\.\d\dS$", g.Skill1CooldownText.text);
        Assert.InRange(g.Skill1Icon.fillAmount, 0.58f, 0.62f);
        // A tap while cooling leaves the border black, so the skill cannot restart early.
        Tap("Skill1");
        Assert.True(Is(Color.black, g.Skill1Border.color));
        Host.Run(12.1f);
        Assert.Equal("", g.Skill1CooldownText.text);
        Tap("Skill1");
        Assert.True(Is(Color.white, g.Skill1Border.color));

        // At full Hp, Skill2 does nothing and starts no cooldown.
        Tap("Skill2");
        Host.Step();
        Assert.Equal("", g.Skill2CooldownText.text);
        // The heal is 2 capped at 10: 9 goes to 10, a tap during the cooldown leaves 5 at 5, and
        // after 15 s 5 goes to 7.
        TapAt(g, "Skill2", 9, 10);
        TapAt(g, "Skill2", 5, 5);
        Host.Run(15);
        TapAt(g, "Skill2", 5, 7);
    }

    [Fact]
    public void GunnerLosesHpOncePerWindowAndFlashesRed()
    {
        Scene();
        var g = Me<EXUSIAI_Move>();
        var sr = g.GetComponent<SpriteRenderer>();
        string[] tags = { "EnemyBullet", "Enemy", "Boss", "BossBullet" };
        // The tags deal 1, 1, 2 and 2: Hp falls from 10 to 9, 8, 6 and 4.
        int[] hp = { 9, 8, 6, 4 };
        for (int i = 0; i < 4; i++)
        {
            // The waits of 1.1 s and then 1.4 s clear the window after the previous hit, so each
            // new touch counts.
            Host.Run(i == 0 ? 1.1f : 1.4f);
            hit.tag = tags[i];
            hit.SetActive(true);
            Host.Step();
            Assert.Equal(hp[i], g.Hp);
            // The sprite turns red on the hit and back to white 0.12 s later.
            Assert.True(Is(Color.red, sr.color));
            Host.Run(0.12f);
            Assert.True(Is(Color.white, sr.color));
            hit.SetActive(false);
            // Touching again and calling TakeDamage(3) inside the window must leave Hp unchanged.
            hit.SetActive(true);
            Host.Step();
            g.TakeDamage(3);
            Assert.Equal(hp[i], g.Hp);
            hit.SetActive(false);
        }
        Host.Run(1.4f);
        // Once the window has passed, TakeDamage(3) takes the last 4 Hp down to 1.
        g.TakeDamage(3);
        Assert.Equal(1, g.Hp);
    }

    [Fact]
    public void DeadGunnerComesBackAtTheSavePoint()
    {
        Scene();
        PlayerPrefs.SetInt("SavePoint", 1);
        // The wait clears the damage window left from the start, so the 10 damage kills.
        Host.Run(1.2f);
        Me<EXUSIAI_Move>().TakeDamage(10);
        // The two steps give the scene time to reload; the hero is then looked up again because
        // the old object is replaced.
        Host.Step();
        Host.Step();
        var g = Me<EXUSIAI_Move>();
        // The hero must come back at the position of save point 1 with full Hp, play its Fail
        // sound but not Heal1, and the Dead flag must be cleared.
        Assert.Equal(new Vector3(45, 1, 0), g.transform.position);
        Assert.Equal(10, g.Hp);
        Assert.True(g.Fail.isPlaying && !g.Heal1.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Charactor"));
        Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
    }

    /// <summary>Kills the hero that the swap button brings in, with SavePoint 1, and returns that hero after the reload.</summary>
    static T Respawned<T>(string swap) where T : Component
    {
        Scene(swap);
        PlayerPrefs.SetInt("SavePoint", 1);
        ((dynamic)Me<T>()).Hp = 0;
        Host.Step();
        Host.Step();
        T h = Me<T>();
        Assert.NotNull(h);
        Assert.Equal(new Vector3(45, 1, 0), h.transform.position);
        // The gunner's own object stays inactive, so the dead hero comes back as itself and not as
        // the gunner.
        Assert.False(Hero("EXUSIAI").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
        return h;
    }

    [Fact]
    public void DeadMostimaAndSkadiComeBackAsThemselvesAtTheSavePoint()
    {
        var m = Respawned<Mostima>("E2");
        Assert.True(m.Fail.isPlaying && !m.Action.isPlaying);
        var s = Respawned<Skadi>("Ska");
        Assert.True(s.Fail.isPlaying && !s.Action1.isPlaying && !s.Action2.isPlaying);
    }

    [Fact]
    public void SwapButtonsHandOverNamePositionVelocityAndCamera()
    {
        Scene();
        string[] names = { "EXUSIAI", "Mostima", "Texas", "Lappland", "Skadi" };
        string[] buttons = { "E1", "E2", "E3", "E4", "Ska" };
        var cam = G("Main Camera").GetComponent<CameraFollow>();
        for (int i = 1; i < 9; i++)
        {
            // Odd i picks button (i+1)/2 and even i picks 0, so the order is Mostima, gunner,
            // Texas, gunner, Lappland, gunner, Skadi, gunner.
            int to = i % 2 == 1 ? (i + 1) / 2 : 0;
            GameObject from = G("EXUSIAI");
            // Setting a known velocity on the outgoing hero lets the test check that the incoming
            // hero takes it over.
            from.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 3);
            Tap(buttons[to]);
            GameObject next = Hero(names[to]);
            Assert.True(next.activeSelf);
            // The incoming hero takes the name "EXUSIAI" and the outgoing one gives it up, which
            // is what lets G and Me find the active hero.
            Assert.Equal("EXUSIAI", next.name);
            Assert.False(from.activeSelf);
            Assert.NotEqual("EXUSIAI", from.name);
            Assert.Equal(from.transform.position, next.transform.position);
            Assert.Equal(from.GetComponent<Rigidbody2D>().velocity, next.GetComponent<Rigidbody2D>().velocity);
            Assert.Same(next, cam.Player);
            Host.Step();
            foreach (string n in names)
            {
                // One step later exactly the chosen hero is active.
                Assert.Equal(n == names[to], Hero(n).activeSelf);
            }
            Host.Run(0.5f);
        }
    }

    [Fact]
    public void MostimaChargeSetsTheShotDamageAndItsExplosionHits()
    {
        Scene("E2");
        var m = Me<Mostima>();
        float[] hold = { 0.2f, 0.4f, 0.8f, 1.2f, 2 };
        // A hold of 0.2 s fires no shot; 0.4, 0.8, 1.2 and 2 s give damage 2, 4, 7 and 10, and the
        // ForceBar shows the hold time within 0.03.
        int[] damage = { 0, 2, 4, 7, 10 };
        for (int i = 0; i < 5; i++)
        {
            Play.Hold("Fire", hold[i]);
            Host.Step();
            Assert.InRange(m.ForceBar.value, hold[i] - 0.03f, hold[i] + 0.03f);
            GameObject shot = G("MagicTrigger(Clone)");
            Assert.Equal(damage[i], shot == null ? 0 : shot.GetComponent<MagicTrigger>().Damage);
            // Removing the shot keeps the next lookup from finding an older one.
            Object.Destroy(shot);
            Host.Step();
        }
        Enemy1 e = Dummy(6);
        Play.Hold("Fire", 1.2f);
        Host.Run(0.3f);
        // The 1.2 s charge deals 7, taking the dummy from 100 to 93.
        Assert.Equal(93, e.Hp);
    }

    /// <summary>Skill1 spawns nothing while cooling, and spawns again once the wait clears the cooldown text.</summary>
    static void CoolsDown(UnityEngine.UI.Text text, string spawn, int n, float wait)
    {
        Tap("Skill1");
        Assert.Equal(0, Count(spawn));
        Host.Run(wait);
        Assert.Equal("", text.text);
        Tap("Skill1");
        Assert.Equal(n, Count(spawn));
    }

    /// <summary>Two below max, the hero heals 1 a period, up to max and no further.</summary>
    static void Heals(dynamic hero, int max, float period)
    {
        // Starting two below max, one heal lands after period + 0.1 s; two more periods end at max
        // rather than max + 1, and no Skill2 cooldown text appears.
        hero.Hp = max - 2;
        Host.Run(period + 0.1f);
        Assert.Equal(max - 1, (int)hero.Hp);
        Host.Run(period * 2);
        Assert.Equal(max, (int)hero.Hp);
        Assert.Equal("", hero.Skill2CooldownText.text);
    }

    [Fact]
    public void MostimaRingsFor5sThenCoolsDown40sAndHealsBelow10()
    {
        Scene("E2");
        var m = Me<Mostima>();
        Tap("Skill1");
        int rings = 0;
        // Rings are counted and destroyed every 0.2 s for 6 s; 216 means six groups of 36 rings.
        for (int i = 0; i < 30; i++)
        {
            rings += Count("MagicRing", true);
            Host.Run(0.2f);
        }
        Assert.Equal(6 * 36, rings);
        // The cooldown text must show a time in the thirties just after the rings end, and a 39.1
        // s wait must clear it.
        Assert.Matches(@"^3\d\.\d\dS$", m.Skill1CooldownText.text);
        CoolsDown(m.Skill1CooldownText, "MagicRing", 36, 39.1f);
        Heals(m, 10, 10);
    }

    /// <summary>
    /// Three Fire taps 0.1 s apart run hits 1, 2, 3, each with its hitbox and wave; a fourth is too soon.
    /// After more than 1 s without a hit, three taps run 1, 2, 3 again.
    /// </summary>
    static void Combo(string slash, string wave)
    {
        var an = Me<Animator>();
        for (int i = 1; i <= 4; i++)
        {
            // The previous slash is turned off, and GameObject.Find skips inactive objects, so the
            // check only sees a slash made by this tap.
            G(slash)?.SetActive(false);
            Tap("Fire");
            Assert.Equal(i < 4, G(slash) != null);
            // Taps 1 to 3 set Attack to 1, 2 and 3, each with a new wave; the fourth tap, 0.1 s
            // later, adds neither a slash nor a wave.
            Assert.Equal(i < 4 ? i : 3, an.GetInteger("Attack"));
            Assert.Equal(i < 4 ? i : 3, Count(wave));
            Host.Run(0.1f);
        }
        Host.Run(0.2f);
        // 0.2 s after the last tap the slash is gone and Attack is back to 0.
        Assert.Null(G(slash));
        Assert.Equal(0, an.GetInteger("Attack"));
        Tap("Fire");
        // The tap before this wait is followed by 1.1 s without a hit, so the next three taps must
        // count 1, 2 and 3 again.
        Host.Run(1.1f);
        for (int i = 1; i <= 3; i++)
        {
            Tap("Fire");
            Assert.Equal(i, an.GetInteger("Attack"));
            Host.Run(0.1f);
        }
    }

    [Fact]
    public void TexasRunsTheThreeHitCombo()
    {
        Scene("E3");
        Combo("TexasSlash", "BigSlash");
    }

    [Fact]
    public void TexasEntryLinePicksEitherLine()
    {
        var second = new HashSet<bool>();
        for (int seed = 1; seed <= 6; seed++)
        {
            Scene();
            // The random state is seeded before the swap so each seed gives a repeatable pick.
            Random.InitState(seed);
            Tap("E3");
            var t = Me<Texsas>();
            // Exactly one of the two entry lines plays; over seeds 1 to 6 both must appear.
            Assert.NotEqual(t.Action1.isPlaying, t.Action2.isPlaying);
            second.Add(t.Action2.isPlaying);
        }
        Assert.Equal(2, second.Count);
    }

    [Fact]
    public void TexasWavesRunOutAndComeBackOneEvery2s()
    {
        Scene("E3");
        var t = Me<Texsas>();
        for (int i = 0; i < 6; i++)
        {
            // Taps 0.32 s apart: the first five each add one BigSlash and the sixth adds none
            // because no waves are left.
            Host.Run(0.32f);
            int before = Count("BigSlash");
            Tap("Fire");
            Assert.Equal(before + (i < 5 ? 1 : 0), Count("BigSlash"));
        }
        Host.Step();
        // After the waves are used up the count shows 0 and rises by one every 2 s.
        Assert.Equal("0", t.WaveText.text);
        Host.Run(2);
        Assert.Equal("1", t.WaveText.text);
        Host.Run(2);
        Assert.Equal("2", t.WaveText.text);
    }

    [Fact]
    public void TexasDropsSwordsCoolsDown15sAndHealsBelow6()
    {
        Scene("E3");
        var t = Me<Texsas>();
        Vector3 p = t.transform.position;
        Tap("Skill1");
        // The first sword appears 16 units left of the hero and 6 units up, and 15 are made and
        // then cleared.
        Assert.Equal(new Vector3(p.x - 16, p.y + 6, 0), G("SkillSword(Clone)").transform.position);
        Assert.Equal(15, Count("SkillSword", true));
        Host.Run(3.5f);
        // 3.5 s after the cast the text shows 11.xx seconds left, which fits a 15 s cooldown, and
        // 11.6 s more must clear it.
        Assert.Matches(@"^11\.\d\dS$", t.Skill1CooldownText.text);
        CoolsDown(t.Skill1CooldownText, "SkillSword", 15, 11.6f);
        Heals(t, 6, 5);
    }

    [Fact]
    public void LapplandRunsTheComboWithAshWaves()
    {
        Scene("E4");
        Combo("LapplandSlash", "AshSlash");
    }

    [Fact]
    public void LapplandSlashHitsFillBloodThatTurnsIntoHp()
    {
        Scene("E4");
        var l = Me<Lappland>();
        Dummy(1.2f);
        Tap("Fire");
        Host.Step();
        // 2 for the slash, 1 for the AshSlash wave.
        Assert.Equal(3, l.BloodNumber);
        Host.Run(0.4f);
        Dummy(1.2f);
        Tap("Fire");
        Host.Step();
        // A second hit 0.4 s later adds another 3, giving 6.
        Assert.Equal(6, l.BloodNumber);

        l.Hp = 5;
        l.BloodNumber = 40;
        // With 40 blood at Hp 5, one step turns it into 1 Hp and empties the blood.
        Host.Step();
        Assert.Equal(6, l.Hp);
        Assert.Equal(0, l.BloodNumber);
        l.Hp = 8;
        l.BloodNumber = 39;
        Host.Run(0.4f);
        Dummy(1.2f);
        Tap("Fire");
        Host.Run(0.1f);
        // At Hp 8, 39 plus a hit's 3 stops at 40, and none of it turns into Hp.
        Assert.Equal(40, l.BloodNumber);
        Assert.Equal(8, l.Hp);
    }

    [Fact]
    public void LapplandSkillsCoolDownAndSharpenTheSlashes()
    {
        Scene("E4");
        var l = Me<Lappland>();
        Tap("Fire");
        // A normal AshSlash deals 2.
        Assert.Equal(2, G("AshSlash(Clone)").GetComponent<NSlash>().Damage);
        Host.Run(0.4f);
        Tap("Skill1");
        Assert.True(Is(Color.white, l.Skill1Border.color));
        Tap("Fire");
        // While the skill runs, a tap makes the skill slash one unit above the hero, plus a single
        // AshSlash.
        Assert.Equal(l.transform.position.y + 1, G("LapplandSkillSlash(Clone)").transform.position.y);
        Assert.Equal(1, Count("AshSlash"));
        Host.Run(10);
        Assert.Matches(@"^29\.\d\dS$", l.Skill1CooldownText.text);
        Tap("Skill1");
        Assert.True(Is(Color.black, l.Skill1Border.color));
        float left = l.Skill1CoolDowmTimer;
        Dummy(1.2f);
        Tap("Fire");
        Host.Step();
        // Each hit on the dummy during the cooldown must shorten the remaining time by 0.5 to 0.55
        // s.
        Assert.InRange(left - l.Skill1CoolDowmTimer, 0.5f, 0.55f);

        Host.Run(10);
        // Ten seconds later the slash and its AshSlash both deal 3.
        Assert.Equal(3, l.Slash.GetComponent<NSlash>().Damage);
        Tap("Fire");
        Assert.Equal(3, G("AshSlash(Clone)").GetComponent<NSlash>().Damage);
        // The remaining 19.6 s clear the cooldown, and Skill1 can start again.
        Host.Run(19.6f);
        Assert.Equal("", l.Skill1CooldownText.text);
        Tap("Skill1");
        Assert.True(Is(Color.white, l.Skill1Border.color));
    }

    [Fact]
    public void SkadiSlashesAndHerSkillSetsHp1000For10sThenCoolsDown30s()
    {
        Scene("Ska");
        var s = Me<Skadi>();
        Tap("Fire");
        // A plain attack shows SkadiSlash with Attack on, and after 0.2 s both are gone.
        Assert.True(G("SkadiSlash") != null && Me<Animator>().GetBool("Attack"));
        Assert.Null(G("SkadiSkillSlash(Clone)"));
        Host.Run(0.2f);
        Assert.True(G("SkadiSlash") == null && !Me<Animator>().GetBool("Attack"));
        // The skill sets Hp to 1000 from any value, here 5, and while it runs the attack becomes
        // SkadiSkillSlash.
        TapAt(s, "Skill1", 5, 1000);
        Tap("Fire");
        Assert.NotNull(G("SkadiSkillSlash(Clone)"));
        Host.Run(10);
        Assert.True(Is(Color.black, s.Skill1Border.color));
        Assert.Matches(@"^29\.\d\dS$", s.Skill1CooldownText.text);
        // During the cooldown Hp stays at 5; once 30 s have passed the skill sets it to 1000
        // again.
        TapAt(s, "Skill1", 5, 5);
        Host.Run(30);
        TapAt(s, "Skill1", 5, 1000);
    }
}
