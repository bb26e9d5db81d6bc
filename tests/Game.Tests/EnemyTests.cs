/*
 * Exercises the enemy, enemy-shot and hazard scripts in play. Build sets up every prefab these
 * tests spawn under Level.Prefabs, and Go hands it to Play.Scene and takes one step. Each test
 * then spawns copies with At, moves the hero with Put, lands hits with Hit, and advances time with
 * Host.Run or Count. Count renames each clone it finds, so a later Count reports only copies made
 * since the last one. It also leaves the newest copy in the shared Last and Seen fields. Prefabs
 * are found by name through Pf, so Build must make a prefab before another prefab refers to it.
 */
using UnityEngine;
using Xunit;

/// <summary>Enemies, their shots and hazards, built as prefabs beside the example level.</summary>
public class EnemyTests
{
    /// <summary>
    /// The copy Count met last, so a test can read that copy's components after Count returns.
    /// </summary>
    static GameObject Last;
    /// <summary>
    /// Where that last copy stood when Count found it. It is kept apart from Last because the copy
    /// may move or be destroyed later.
    /// </summary>
    static Vector3 Seen;

    /// <summary>
    /// Looks a child up by name under Level.Prefabs, so the prefab must already have been made.
    /// </summary>
    static GameObject Pf(string name) => Level.Prefabs.transform.Find(name).gameObject;

    static float X(GameObject go) => go.transform.position.x;

    /// <summary>
    /// The enemy count record that the tests set and read; its Amount drops by one for each enemy
    /// that dies.
    /// </summary>
    static EnemyAmount Rec => Play.Named<EnemyAmount>("EnemyAmountRecord");

    /// <summary>
    /// Takes one step after loading so the scene's objects are in place before a test spawns
    /// anything.
    /// </summary>
    static void Go()
    {
        Play.Scene(Build);
        Host.Step();
    }

    static GameObject Hero => GameObject.Find("EXUSIAI");

    /// <summary>
    /// Puts the hero at height 1 beside the enemies, which stand at y 0.5; the tests use x 8 for
    /// near an enemy at 6 and -8 for far from it.
    /// </summary>
    static void Put(float x) => Hero.transform.position = new Vector3(x, 1, 0);

    /// <summary>A prefab with a sprite and a box, and a body of gravity g unless g is below 0.</summary>
    static GameObject P(string name, string tag, float size, bool trigger, float g)
    {
        GameObject go = Level.Prefab(name, tag);
        // A negative g gives a plain sprite with no body; 0 still goes through Level.Body, which
        // the flying shots and hazards use.
        if (g < 0)
        {
            go.AddComponent<SpriteRenderer>();
        }
        else
        {
            Level.Body(go, g);
        }
        Level.Box(go, size, size, trigger);
        return go;
    }

    /// <summary>An enemy prefab: Hp 3, Speed 2, the level's Enemy1Body, a shot and a fire point, where it has them.</summary>
    static T Foe<T>(string name, string shot, float g = 1) where T : MonoBehaviour, new()
    {
        GameObject go = P(name, "Enemy", 1, false, g);
        T e = Level.Script<T>(go);
        // Each pair names a field and its value. The FirePoint child, half a unit ahead, is made
        // for every enemy, even one whose type has no FirePoint field.
        foreach (var (f, v) in new (string, object)[] { ("Hp", 3), ("Speed", 2f), ("Body", Pf("Enemy1Body")), ("Bullet", shot == null ? null : Pf(shot)), ("FirePoint", Level.Make("FirePoint", 0.5f, 0, "Untagged", go).transform) })
        {
            // GetField returns null for a field the type lacks, and the ?. then skips the pair, so
            // one list serves every enemy type.
            typeof(T).GetField(f)?.SetValue(e, v);
        }
        return e;
    }

    /// <summary>
    /// Adds a child "Detect", tagged Trigger, with a 6 by 2 trigger box around the enemy and the
    /// given script. The shooter tests put the hero at x 8 to fall inside the box of an enemy at 6,
    /// and at -8 to fall outside it.
    /// </summary>
    static void Zone<T>(Component e) where T : MonoBehaviour, new()
    {
        GameObject z = Level.Make("Detect", 0, 0, "Trigger", e.gameObject);
        Level.Box(z, 6, 2, true);
        Level.Script<T>(z);
    }

    /// <summary>
    /// Order matters here: Boom, the shots and Spark are made before the Foe calls and field
    /// settings that fetch them through Pf. BugBody comes before bug.Body, and PD before the Turret
    /// and TNT.
    /// </summary>
    static void Build()
    {
        Level.Build();
        // The explosion is a trigger sprite without a body, so it stays where it appears.
        GameObject boom = P("Boom", "EnemyBullet", 1, true, -1);
        boom.AddComponent<ExplodeVanish>();
        Level.Script<FireBottle>(P("FB", "EnemyBullet", 0.3f, true, 1)).Explode = boom;
        Level.Script<Paodan>(P("PD", "EnemyBullet", 0.3f, true, 1)).Explode = boom;
        BulletSpeed eb = Level.Script<BulletSpeed>(P("EB", "EnemyBullet", 0.3f, true, 0));
        eb.Speed = 10;
        eb.Destory = 3;
        Level.Script<SniperBullet>(P("SB", "EnemyBullet", 0.3f, true, 0));
        SakazBullet kb = Level.Script<SakazBullet>(P("KB", "EnemyBullet", 0.3f, true, 0));
        kb.HP = 1;
        kb.Speed = 10;
        // The spark removes itself after 0.3 s. The last test checks that it is still there at 0.2
        // s and gone at 0.4 s.
        Level.Script<DestroySelf>(Level.Prefab("Spark")).time = 0.3f;
        GameObject spike = Level.Prefab("Spike", "EnemyBullet");
        spike.AddComponent<SpriteRenderer>();
        PolygonCollider2D poly = spike.AddComponent<PolygonCollider2D>();
        poly.isTrigger = true;
        // The spike's collider starts disabled, and IceGSpike is what switches it on. Until then
        // the spike cannot hurt the hero, as the spike test checks.
        poly.enabled = false;
        spike.AddComponent<IceGSpike>();
        Level.Script<ExplosionBUGBody>(P("BugBody", "Untagged", 1, false, 1)).Explosion = boom;

        ExplosionBUG bug = Foe<ExplosionBUG>("ExplosionBUG", null);
        bug.Body = Pf("BugBody");
        bug.Body2 = Pf("Enemy1Body");
        Foe<EnemyThrow>("EnemyThrow", "FB");
        Zone<Enemy4_Detect>(Foe<Enemy4>("Enemy4", "Boom"));
        Zone<Enemy5_Detect>(Foe<Enemy5>("Enemy5", "EB"));
        Zone<SniperDetect>(Foe<Sniper>("Sniper", "SB"));
        Zone<SakazDetect>(Foe<SakazMagic>("SakazMagic", "KB"));
        IceBlade ice = Foe<IceBlade>("IceBlade", null);
        ice.IceGSpike = spike;
        Zone<IceBladeDetect>(ice);
        RedSword red = Foe<RedSword>("RedSword", null);
        red.Slash = Pf("Spark");
        Zone<RedSwordDetect>(red);
        Foe<Wurenji>("Wurenji", "SB", 0);
        Foe<youjidui2>("youjidui2", null, 0);
        // The turret gun has no body (g is -1) and is parented under the Turret prefab, so
        // spawning a Turret brings the child "y3" with it.
        Foe<youjidui3>("y3", "PD", -1).transform.parent = Level.Prefab("Turret").transform;
        GameObject man = Level.Prefab("ShieldMan");
        Shield sh = Foe<Shield>("Shield", null);
        sh.transform.parent = man.transform;
        Zone<ShIeldDetect>(sh);
        // The Guard is a second child of ShieldMan, beside the Shield. Its ShieldFollow points at
        // the shield and makes the sparks when shots hit the guard.
        GameObject guard = Level.Make("Guard", 0, 0, "Untagged", man);
        Level.Box(guard, 1, 1, true);
        ShieldFollow follow = Level.Script<ShieldFollow>(guard);
        follow.man = sh.gameObject;
        follow.Spark = Pf("Spark");

        TNT tnt = Level.Script<TNT>(P("TNT", "Enemy", 1, true, 0));
        tnt.Bomb = Pf("PD");
        tnt.Explosion = boom;
        Level.Script<HpSpike>(P("HpSpike", "Enemy", 1, true, 0));
        Level.Script<FollowBullet>(P("Follow", "EnemyBullet", 0.5f, true, 0));
        Level.Script<AshSlash>(P("Ash", "Untagged", 0.5f, true, 0));
        BulletCantDes cant = Level.Script<BulletCantDes>(P("BCD", "EnemyBullet", 0.3f, true, 0));
        cant.Speed = 10;
        cant.Destory = 1;
        GameObject flash = Level.Prefab("Flash");
        // These colour channels come back with an alpha of 0.8 in
        // FlashSetsItsSpriteToFourFifthsOpacity.
        flash.AddComponent<SpriteRenderer>().color = new Color(0.2f, 0.4f, 0.6f);
        flash.AddComponent<Flash>();
    }

    static GameObject At(string name, float x, float y, float sx = 1, float rz = 0)
    {
        // The rz angle turns the copy about z. With 180, transform.up points down, which the shot
        // test uses to make a shot fly downward.
        GameObject go = GameObject.Instantiate(Pf(name), new Vector3(x, y, 0), Quaternion.Euler(0, 0, rz));
        // A negative x scale flips the copy so it faces left; the enemy tests read facing from
        // localScale.x.
        go.transform.localScale = new Vector3(sx, 1, 1);
        return go;
    }

    /// <summary>Puts a hit (a hero's shot, magic of the given damage or a big slash) beside the target and runs a step.</summary>
    static void Hit(string name, GameObject target, float dx, int damage = 2)
    {
        Vector3 p = target.transform.position;
        // A BigSlash is put one unit below the target, while a shot or magic sits level with it.
        // The Damage is set only when the spawned object carries a MagicExplode.
        MagicExplode m = At(name, p.x + dx, name == "BigSlash" ? p.y - 1 : p.y).GetComponent<MagicExplode>();
        if (m)
        {
            m.Damage = damage;
        }
        Host.Step();
    }

    /// <summary>Runs the seconds and counts the copies of a prefab that appeared, the present ones first.</summary>
    static int Count(string name, float seconds = 0)
    {
        int n = 0;
        // Converts seconds to steps at 50 per second, rounding to the nearest step. For example,
        // 1.4 s gives (int)70.5 = 70 steps, and 0.02 s gives 1 step. Pass i = 0 takes no step, so
        // copies already present are counted first.
        for (int i = 0; i <= (int)(seconds * 50 + 0.5f); i++)
        {
            if (i > 0)
            {
                Host.Step();
            }
            // Renaming each found clone to the bare name hides it from the next Find. Each copy is
            // therefore counted once, and the inner loop ends when none is left.
            for (GameObject g; (g = GameObject.Find(name + "(Clone)")) != null; n++)
            {
                g.name = name;
                Last = g;
                Seen = g.transform.position;
            }
        }
        return n;
    }

    [Fact]
    public void Enemy1WalksByItsFacingAndTurnsWhereItsSensorMeetsGround()
    {
        Go();
        Level.Solid("Wall", 2, 2, 1, 4);
        GameObject go = At("Enemy1", 6, 0.5f, -1);
        // It walks left at Speed 2, so after 0.5 s it has gone from 6 to about 5.
        Host.Run(0.5f);
        Assert.InRange(X(go), 4.9f, 5.1f);
        Host.Run(1.5f);
        // It has met the wall at x 2 and turned to face right, after which it covers about 1 unit
        // in 0.5 s.
        Assert.Equal(1, go.transform.localScale.x);
        float x = X(go);
        Host.Run(0.5f);
        Assert.InRange(X(go) - x, 0.9f, 1.1f);
    }

    [Theory]
    [InlineData("Enemy1", true)]
    [InlineData("ExplosionBUG", true)]
    [InlineData("EnemyThrow", true)]
    [InlineData("Enemy4", true)]
    [InlineData("Enemy5", true)]
    [InlineData("Sniper", true)]
    [InlineData("SakazMagic", true)]
    [InlineData("Wurenji", true)]
    [InlineData("IceBlade", false)]
    public void HitsTakeHpByTagWithKnockbackAwayAndARedFlash(string name, bool meleeKnocks)
    {
        Go();
        GameObject go = At(name, 6, 0.5f);
        dynamic e = go.GetComponent<MonoBehaviour>();
        Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        // One step runs before Hp is set to 10, so the losses below are counted from that set
        // value.
        Host.Step();
        e.Hp = 10;
        Hit("MyBullet", go, -0.4f);
        // A hero bullet takes 1 Hp, from 10 to 9. It came from the left (dx -0.4), so the
        // knockback pushes right.
        Assert.Equal(9, (int)e.Hp);
        Assert.True(rb.velocity.x > 0);
        Assert.Equal(Color.red, sr.color);
        Host.Run(0.2f);
        Assert.Equal(Color.white, sr.color);
        Hit("MagicExplode", go, 0.8f, 3);
        // The magic does its set damage of 3, from 9 to 6, and since it sits on the right the push
        // is to the left.
        Assert.Equal(6, (int)e.Hp);
        Assert.True(rb.velocity.x < 0);
        Hit("BigSlash", go, -0.8f);
        // The big slash takes 2, from 6 to 4. Only an enemy with meleeKnocks true is pushed right
        // by it, so for IceBlade the velocity is not rightward.
        Assert.Equal(4, (int)e.Hp);
        Assert.Equal(meleeKnocks, rb.velocity.x > 0);
    }

    [Theory]
    [InlineData("Enemy1")]
    [InlineData("EnemyThrow")]
    [InlineData("Enemy4")]
    [InlineData("Enemy5")]
    [InlineData("Sniper")]
    [InlineData("SakazMagic")]
    [InlineData("IceBlade")]
    [InlineData("RedSword")]
    [InlineData("youjidui2")]
    [InlineData("Wurenji")]
    public void AtNoHpTheCountDropsByOneAndTheBodyKeepsTheFacing(string name)
    {
        bool body = name != "Wurenji";
        Go();
        GameObject go = At(name, 6, 0.5f, -1);
        Rec.Amount = 2;
        ((dynamic)go.GetComponent<MonoBehaviour>()).Hp = 2;
        Hit("BigSlash", go, 0.2f);
        Assert.Equal(1, Rec.Amount);
        Assert.True(go == null);
        GameObject dead = GameObject.Find("Enemy1Body(Clone)");
        Assert.Equal(body, dead != null);
        // When no body is expected, the test compares -1 with -1, so only the body's presence is
        // checked.
        Assert.Equal(-1, body ? dead.transform.localScale.x : -1);
    }

    [Fact]
    public void Enemy1BodyIsFlungAgainstItsFacingAndGoneAfterAMinute()
    {
        Go();
        GameObject body = At("Enemy1Body", 6, 1, -1);
        Host.Step();
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        // The body faces left (scale -1) and is thrown to the right and upward, against that
        // facing.
        Assert.True(rb.velocity.x > 4 && rb.velocity.y > 2);
        Host.Run(59.8f);
        Assert.True(body != null);
        Host.Run(0.4f);
        Assert.True(body == null);
    }

    [Fact]
    public void ExplosionBugWalksAgainstItsFacingAndItsBodyBlinksThenExplodes()
    {
        Go();
        GameObject go = At("ExplosionBUG", 6, 0.5f, -1);
        Rec.Amount = 1;
        Host.Run(0.5f);
        // It faces left yet walks right at Speed 2, going from 6 to about 7 in 0.5 s.
        Assert.InRange(X(go), 6.9f, 7.1f);
        Hit("BigSlash", go, -0.4f);
        // Two slashes do 4 damage against the enemy's Hp of 3, so it dies and leaves its BugBody.
        Hit("BigSlash", go, -0.4f);
        Assert.Equal(0, Rec.Amount);
        GameObject body = GameObject.Find("BugBody(Clone)");
        Assert.Equal(-1, body.transform.localScale.x);
        Host.Step();
        Assert.True(body.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(Color.red, body.GetComponent<SpriteRenderer>().color);
        Host.Run(0.06f);
        Assert.Equal(Color.white, body.GetComponent<SpriteRenderer>().color);
        // With nothing exploding in the first 1.4 s and one Boom in the next 0.6 s, the blast
        // comes between 1.4 s and 2 s after death.
        Assert.Equal(0, Count("Boom", 1.4f));
        Assert.Equal(1, Count("Boom", 0.6f));
        Assert.Equal(0.5f, Last.GetComponent<SpriteRenderer>().color.a);
        Assert.True(body == null);
    }

    [Fact]
    public void ExplosionBugSilencedByLapplandsMagicOrMeleeLeavesItsOtherBody()
    {
        Go();
        // Holding E4 for a moment switches the hero to Lappland, which the next line checks.
        Play.Hold("E4", 0.02f);
        Assert.True(Hero.GetComponent<Lappland>());
        GameObject go = At("ExplosionBUG", 6, 0.5f, -1), shot = At("ExplosionBUG", -6, 0.5f, -1);
        shot.GetComponent<ExplosionBUG>().Hp = 1;
        Host.Step();
        Hit("MagicExplode", go, 0.5f, 3);
        Hit("MyBullet", shot, -0.4f);
        Assert.True(go == null && shot == null);
        // Count with no seconds counts only what is present: one plain body and one BugBody from
        // the two bugs.
        Assert.Equal(1, Count("Enemy1Body"));
        Assert.Equal(1, Count("BugBody"));
    }

    [Fact]
    public void EnemyThrowStopsEveryOneAndAHalfSecondsToLobTwoBullets()
    {
        Go();
        GameObject go = At("EnemyThrow", 2, 0.5f);
        EnemyThrow e = go.GetComponent<EnemyThrow>();
        // No bottle comes in the first 1.4 s while it walks right past x 4.6.
        Assert.Equal(0, Count("FB", 1.4f));
        Assert.True(X(go) > 4.6f);
        Host.Run(0.2f);
        float x = X(go);
        Assert.True(e.Attacking);
        Assert.Equal(2, Count("FB", 0.4f));
        // It stands still while throwing the two bottles.
        Assert.Equal(x, X(go));
        Host.Run(0.6f);
        Assert.False(e.Attacking);
        Assert.True(X(go) > x + 0.5f);
        // Another pair of bottles comes within the next 1.5 s of walking.
        Assert.Equal(2, Count("FB", 1.5f));
    }

    [Theory]
    [InlineData("Enemy4", "Boom", 1f, 1, 8f)]
    [InlineData("Enemy5", "EB", 1.5f, 1, 6f)]
    [InlineData("Sniper", "SB", 1f, 1, 6f)]
    [InlineData("SakazMagic", "KB", 1f, 6, 6.5f)]
    public void ShooterStopsAndFiresAtItsRateWhileTheHeroIsInItsZone(string name, string shot, float rate, int volley, float at)
    {
        Go();
        GameObject go = At(name, 6, 0.5f, -1);
        Put(8);
        // For the first rate minus 0.1 s the shooter only stops and does not fire. The next rate
        // seconds bring one volley: one shot, or six for SakazMagic.
        Assert.Equal(0, Count(shot, rate - 0.1f));
        Assert.InRange(X(go), 5.9f, 6f);
        Assert.Equal(volley, Count(shot, rate));
        // Seen holds where the last shot of the volley was found, checked against the expected x
        // within 0.3.
        Assert.InRange(Seen.x, at - 0.3f, at + 0.3f);
        Put(-8);
        // With the hero moved out of the zone, the shooter stops attacking and walks off more than
        // 0.8 from x 6.
        Host.Run(rate + 0.5f);
        Assert.False(go.GetComponent<Animator>().GetBool("Attacking"));
        Assert.True(System.Math.Abs(X(go) - 6) > 0.8f);
    }

    [Theory]
    [InlineData("EB")]
    [InlineData("SB")]
    [InlineData("KB")]
    public void EnemyShotFliesAlongItsUpHurtsTheHeroAndVanishesOnHeroGroundOrMelee(string shot)
    {
        Go();
        Host.Run(1.6f);
        // a and b are turned 180 degrees so they fly downward; c is left upright and is struck by
        // the big slash on the next line.
        GameObject a = At(shot, 0, 5, 1, 180), b = At(shot, 5, 3, 1, 180), c = At(shot, 10, 3);
        Host.Step();
        Assert.True(a.transform.position.y < 4.9f);
        Hit("BigSlash", c, 0);
        Host.Run(0.5f);
        // The hero goes from 10 to 9, so exactly one shot reached it. All three shots are gone
        // after 0.5 s.
        Assert.Equal(9, Hero.GetComponent<EXUSIAI_Move>().Hp);
        Assert.True(a == null && b == null && c == null);
    }

    [Fact]
    public void SakazBulletIsShotDownByTheHerosHits()
    {
        Go();
        GameObject go = At("KB", 6, 3);
        SakazBullet k = go.GetComponent<SakazBullet>();
        // Speed 0 keeps the shot in place so every hit below lands on it.
        k.Speed = 0;
        k.HP = 4;
        Hit("MyBullet", go, -0.3f);
        Assert.Equal(3, k.HP);
        Hit("MagicExplode", go, 0.3f, 2);
        // One bullet takes 1 from its HP of 4, and magic takes its damage of 2, leaving 1 before
        // the slash.
        Assert.Equal(1, k.HP);
        Hit("BigSlash", go, 0);
        Assert.True(go == null);
    }

    [Fact]
    public void IceBladeWindsUpThenLaysTwentySpikesTowardTheHeroEvenIfItLeft()
    {
        Go();
        GameObject go = At("IceBlade", 6, 0.5f, -1);
        Put(8);
        Assert.Equal(0, Count("Spike", 0.9f));
        // During the wind-up it has turned to face the hero at x 8 and has not moved.
        Assert.Equal(1, go.transform.localScale.x);
        Assert.InRange(X(go), 5.9f, 6f);
        Put(-8);
        // The hero has moved to -8, yet all 20 spikes still come within 0.6 s. The blade faces
        // left toward the hero's new side.
        Assert.Equal(20, Count("Spike", 0.6f));
        Assert.Equal(-1, go.transform.localScale.x);
        Assert.InRange(Seen.x, -13.1f, -13f);
        Assert.Equal(-1.5f, Seen.y, 2);
    }

    [Fact]
    public void IceSpikeHurtsOnlyAfterItsColliderSwitchesOnThenMelts()
    {
        Go();
        Host.Run(1.6f);
        GameObject s = At("Spike", 0, 1);
        // At 0.14 s the collider is still off and the hero keeps 10 Hp. By 0.2 s it has switched
        // on and taken 1.
        Host.Run(0.14f);
        Assert.False(s.GetComponent<PolygonCollider2D>().enabled);
        Assert.Equal(10, Hero.GetComponent<EXUSIAI_Move>().Hp);
        Host.Run(0.06f);
        Assert.Equal(9, Hero.GetComponent<EXUSIAI_Move>().Hp);
        Host.Run(0.3f);
        Assert.True(s == null);
    }

    [Fact]
    public void RedSwordWindsUpDashesPastTheHeroAndRests()
    {
        Go();
        GameObject go = At("RedSword", 6, 0.5f, -1);
        Put(8);
        Host.Run(0.9f);
        Assert.Equal(1, go.transform.localScale.x);
        Assert.InRange(X(go), 5.9f, 6f);
        Host.Run(0.4f);
        // After a 0.9 s wind-up, the dash carries it from 6 to somewhere between 10.9 and 11.7,
        // past the hero at 8, within 0.4 s.
        Assert.InRange(X(go), 10.9f, 11.7f);
        float x = X(go);
        Host.Run(0.5f);
        Assert.Equal(x, X(go));
    }

    [Fact]
    public void RedSwordBlocksShotsWithASparkUnlessDashingWhileMeleeAlwaysHurts()
    {
        Go();
        GameObject go = At("RedSword", 6, 0.5f, -1);
        RedSword r = go.GetComponent<RedSword>();
        Host.Step();
        r.Hp = 10;
        Hit("MyBullet", go, -0.4f);
        Assert.Equal(1, Count("Spark"));
        Assert.True(r.DefenseSound.isPlaying);
        Hit("MagicExplode", go, 0.5f, 3);
        // Count returns only new copies, so the 1 here is a second spark, made by the magic, while
        // Hp stays at 10.
        Assert.Equal(1, Count("Spark"));
        Assert.Equal(10, r.Hp);
        Hit("BigSlash", go, -0.4f);
        Assert.Equal(8, r.Hp);
        r.Attacking = true;
        Hit("MyBullet", go, -0.4f);
        // While Attacking is true, a hero bullet gets through and takes 1.
        Assert.Equal(7, r.Hp);
    }

    [Fact]
    public void ShieldStandsFourSecondsWhenTheHeroComesNear()
    {
        Go();
        // The shield is reached through its ShieldMan parent, where Build parented it.
        GameObject s = At("ShieldMan", 6, 0.5f, -1).transform.Find("Shield").gameObject;
        Host.Step();
        float x = X(s);
        Assert.InRange(x, 5.9f, 6f);
        Put(8);
        Host.Run(3.8f);
        // While the hero stays near for 3.8 s, the shield holds its place.
        Assert.InRange(X(s), x - 0.1f, x);
        Put(-8);
        Host.Run(1);
        Assert.True(X(s) < x - 1);
        Hit("MagicExplode", s, 0, 1);
        // Magic of damage 1 is enough to kill it. The body takes the left facing at a scale of
        // 1.4.
        Assert.Equal(-1.4f, GameObject.Find("Enemy1Body(Clone)").transform.localScale.x);
    }

    [Fact]
    public void ShieldGuardSparksOnBulletsMagicHitsFourfoldAndDeathRemovesTheParent()
    {
        Go();
        GameObject man = At("ShieldMan", 6, 0.5f);
        GameObject s = man.transform.Find("Shield").gameObject;
        Shield sh = s.GetComponent<Shield>();
        Rec.Amount = 1;
        Host.Step();
        sh.Hp = 10;
        Hit("MyBullet", s, -0.4f);
        Assert.Equal(9, sh.Hp);
        Assert.Equal(1, Count("Spark"));
        Assert.True(man.transform.Find("Guard").GetComponent<ShieldFollow>().DefenseSound.isPlaying);
        Hit("MagicExplode", s, 0.5f, 2);
        // Magic of damage 2 takes 8, four times its damage, leaving 1 of the 9.
        Assert.Equal(1, sh.Hp);
        Hit("MyBullet", s, -0.4f);
        // The last bullet kills the shield, and the whole ShieldMan parent goes with it.
        Assert.True(man == null);
        Assert.Equal(0, Rec.Amount);
        Assert.Equal(1.4f, GameObject.Find("Enemy1Body(Clone)").transform.localScale.x);
    }

    [Fact]
    public void WurenjiFliesAgainstItsFacingAndShootsAtTheHeroEveryTwoSeconds()
    {
        Go();
        GameObject go = At("Wurenji", 6, 4);
        Assert.Equal(0, Count("SB", 1.9f));
        // Built with gravity 0, it flies left at Speed 2, going from 6 to about 2.2 in 1.9 s.
        Assert.InRange(X(go), 2.1f, 2.3f);
        Assert.Equal(1, Count("SB", 0.2f));
        Vector3 up = Last.transform.up, d = Hero.transform.position - Seen;
        // The cosine between the shot's up direction and the line from the shot to the hero must
        // be above 0.95, so the shot is aimed at the hero.
        Assert.True((up.x * d.x + up.y * d.y) / d.magnitude > 0.95f);
        Assert.Equal(1, Count("SB", 2));
    }

    [Fact]
    public void Youjidui2FollowsTheHerosXDivesNearItAndClimbsBack()
    {
        Go();
        GameObject go = At("youjidui2", 6, 4);
        Host.Run(1.9f);
        Assert.Equal(-1, go.transform.localScale.x);
        Assert.InRange(X(go), 2.1f, 2.3f);
        Host.Run(0.6f);
        // The dive brings it down to about y 0.5 with Dropping set.
        Assert.InRange(go.transform.position.y, 0.45f, 0.55f);
        Assert.True(go.GetComponent<Animator>().GetBool("Dropping"));
        Host.Run(1.9f);
        Assert.True(go.transform.position.y > 3);
        Put(10);
        float x = X(go);
        Host.Run(1.3f);
        // After the hero has moved to x 10 it climbs to between 12 and 13, turns right and
        // follows.
        Assert.InRange(go.transform.position.y, 12, 13);
        Assert.Equal(1, go.transform.localScale.x);
        Assert.True(X(go) > x + 0.5f);
    }

    [Fact]
    public void Youjidui3CountsItselfLobsTwoBulletsEveryOneAndAHalfSecondsAndRemovesItsParent()
    {
        Go();
        GameObject t = At("Turret", 6, 1);
        // Spawning the turret raises the enemy count to 1 before any step.
        Assert.Equal(1, Rec.Amount);
        Assert.Equal(0, Count("PD", 0.7f));
        // The first pair of bullets falls between 0.7 s and 0.9 s, and another pair comes in the
        // next 1.5 s.
        Assert.Equal(2, Count("PD", 0.2f));
        Assert.Equal(2, Count("PD", 1.5f));
        GameObject y = t.transform.Find("y3").gameObject;
        y.GetComponent<youjidui3>().Hp = 1;
        Hit("MyBullet", y, -0.4f);
        Assert.True(t == null);
        Assert.Equal(0, Rec.Amount);
        // With the turret gone, no bullet comes even over a full 1.6 s cycle.
        Assert.Equal(0, Count("PD", 1.6f));
    }

    [Fact]
    public void JitanThrowsThreeBulletsEveryThreeSeconds()
    {
        Go();
        GameObject j = Level.Make("Jitan", 6, 1);
        j.AddComponent<jitan>().bullet = Pf("PD");
        // Three bullets come within 0.1 s, then none until about 3 s.
        Assert.Equal(3, Count("PD", 0.1f));
        Assert.Equal(0, Count("PD", 2.8f));
        Assert.Equal(3, Count("PD", 0.2f));
    }

    [Fact]
    public void TntExplodesAfterThreeSecondsIntoAnExplosionAndSevenBombsUnlessFifteenDamageBreaksIt()
    {
        Go();
        GameObject a = At("TNT", 6, 0.5f), b = At("TNT", -6, 0.5f);
        Host.Step();
        Hit("MagicExplode", b, 0, 14);
        // 14 damage leaves it standing, and the extra 1 from the bullet brings the total to 15,
        // which breaks it.
        Assert.True(b != null);
        Hit("MyBullet", b, -0.3f);
        Assert.True(b == null);
        Assert.Equal(0, Count("Boom", 2.8f));
        Assert.Equal(1, Count("Boom", 0.3f));
        // The untouched TNT goes off between 2.8 s and 3.1 s, leaving one Boom and seven PD bombs.
        Assert.Equal(7, Count("PD"));
        Assert.True(a == null);
    }

    [Fact]
    public void HpSpikeBreaksOnTheThirdBullet()
    {
        Go();
        GameObject s = At("HpSpike", 6, 0.5f);
        Hit("MyBullet", s, -0.4f);
        Hit("MyBullet", s, -0.4f);
        Assert.True(s != null);
        Assert.Equal(Color.red, s.GetComponent<SpriteRenderer>().color);
        Hit("MyBullet", s, -0.4f);
        Assert.True(s == null);
    }

    [Theory]
    [InlineData("FB")]
    [InlineData("PD")]
    public void BombExplodesOnTheHeroGroundOrAShotElseVanishesAfterFiveSeconds(string name)
    {
        Go();
        // The first two meet the hero and the ground. The third floats into the hero bullet at
        // 9.8, and the fourth floats free; neither of those two has gravity.
        GameObject[] b = { At(name, 0, 1), At(name, 5, 0), At(name, 10, 3), At(name, -5, 3) };
        b[2].GetComponent<Rigidbody2D>().gravityScale = 0;
        b[3].GetComponent<Rigidbody2D>().gravityScale = 0;
        At("MyBullet", 9.8f, 3);
        // 0.02 s is a single step: three bombs explode in it, and the floating fourth does not.
        Assert.Equal(3, Count("Boom", 0.02f));
        Assert.True(b[0] == null && b[1] == null && b[2] == null);
        Host.Run(4.9f);
        Assert.True(b[3] != null);
        // The free bomb disappears at about 5 s without leaving a Boom.
        Assert.Equal(0, Count("Boom", 0.2f));
        Assert.True(b[3] == null);
    }

    [Fact]
    public void FollowBulletHomesOnTheHeroAndBreaksOnTheSecondHit()
    {
        Go();
        GameObject f = At("Follow", 6, 1);
        Host.Run(0.5f);
        // It moves toward the hero, from 6 to about 3.5 in 0.5 s.
        Assert.InRange(X(f), 3.4f, 3.6f);
        Hit("MyBullet", f, -0.3f);
        Assert.True(f != null);
        Hit("MyBullet", f, -0.3f);
        Assert.True(f == null);
    }

    [Fact]
    public void AshSlashFliesAlongItsFacingThroughTheHeroAndBreaksOnGround()
    {
        Go();
        GameObject a = At("Ash", 0, 1, -1);
        Host.Run(0.2f);
        // Facing left, it covers about 7.2 units in 0.2 s and passes the hero untouched.
        Assert.InRange(X(a), -7.3f, -7.1f);
        Host.Run(0.2f);
        Assert.True(a == null);
    }

    [Fact]
    public void DankePlaysItsSoundWhenItLandsOnGround()
    {
        Go();
        AudioSource s = At("Danke", 3, 2).GetComponent<Danke>().DropSound;
        Host.Run(0.3f);
        Assert.False(s.isPlaying);
        Host.Run(0.5f);
        Assert.True(s.isPlaying);
    }

    [Fact]
    public void ShortLivedObjectsGoAfterTheirTimesAndTheUndestroyableShotPassesThrough()
    {
        Go();
        GameObject c = At("BCD", 0, 1), s = At("Spark", 3, 3), v = At("Boom", 6, 3);
        Host.Run(0.2f);
        // Speed 10 carries it from y 1 to about 3 in 0.2 s. It is still there after reaching
        // height 3, while the spark (0.3 s) and then the Boom go.
        Assert.InRange(c.transform.position.y, 2.9f, 3.1f);
        Assert.True(s != null);
        Host.Run(0.2f);
        Assert.True(s == null && v != null);
        Host.Run(0.2f);
        Assert.True(v == null && c != null);
        Host.Run(0.5f);
        // Its Destory time of 1 has passed by 1.1 s.
        Assert.True(c == null);
    }

    [Fact]
    public void FlashSetsItsSpriteToFourFifthsOpacity()
    {
        Go();
        SpriteRenderer r = At("Flash", 0, 3).GetComponent<SpriteRenderer>();
        Host.Step();
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.8f), r.color);
    }
}
