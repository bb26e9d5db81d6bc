/*
 * Boss fight tests, each built as an arena scene and driven frame by frame through Host. Arena
 * builds the level, a floor, a switched-off boss object with body, box and a disabled
 * PolygonCollider2D, then lets a per-test wire callback set fields before Fill gives every
 * remaining null GameObject or Transform field a placeholder. Tests then step or run Host and
 * watch the boss's Animator "State", the live copies of named prefabs, the music, the EnemyAmount
 * counter and the dialogue text. Until, Click and Hits are the shared drivers: waiting with a
 * frame limit, clicking through dialogue, and measuring Hp lost per kind of hit.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests
{
    /// <summary>
    /// GameObject.Find skips objects that are not active in the hierarchy, so Hero is null while
    /// the hero is switched off.
    /// </summary>
    static GameObject Hero => GameObject.Find("EXUSIAI");
    static BGMControll Bgm => Play.Named<BGMControll>("BGM");
    static EnemyAmount Count => Play.Named<EnemyAmount>("EnemyAmountRecord");
    /// <summary>
    /// Reads the "State" integer of the Animator on the same object; the tests follow the boss's
    /// attack phases through this number.
    /// </summary>
    static int Anim(Component c) => c.GetComponent<Animator>().GetInteger("State");

    // Live copies of a prefab, in the order they were made.
    static List<GameObject> All(string name) => Play.All(name);

    // Gives every unset GameObject field a blank prefab (or a hidden scene object) and every unset Transform a point at x.
    static void Fill(MonoBehaviour s, float x, bool hidden = false)
    {
        // GetFields with no flags returns only public fields; only null ones are touched, so
        // anything set earlier, e.g. by an Arena wire callback, survives.
        foreach (FieldInfo f in s.GetType().GetFields())
        {
            if (f.GetValue(s) == null && f.FieldType == typeof(GameObject))
            {
                // A hidden field gets a new object that is then switched off, while the others get
                // a blank prefab named after the field, switched on.
                GameObject g = hidden ? Level.Make(f.Name, 0, 0) : Level.Prefab(f.Name);
                g.SetActive(!hidden);
                f.SetValue(s, g);
            }
            else if (f.GetValue(s) == null && f.FieldType == typeof(Transform))
            {
                // Each Transform field gets its own new object named after the field, made at x
                // and height 1.
                f.SetValue(s, Level.Make(f.Name, x, 1).transform);
            }
        }
    }

    static T Add<T>(GameObject go, bool hidden = false) where T : MonoBehaviour, new()
    {
        T s = Level.Script<T>(go);
        Fill(s, 0, hidden);
        return s;
    }

    // An inactive scene object with its script, as a boss's Body or a dialogue.
    static T Hidden<T>(string name) where T : MonoBehaviour, new()
    {
        // Switched off before the script is attached, and Add passes hidden on, so this script's
        // own blank GameObject fields are switched-off objects too.
        GameObject g = Level.Make(name, 0, 0);
        g.SetActive(false);
        g.AddComponent<Animator>();
        return Add<T>(g, true);
    }

    // Level plus a floor around the hero at hx and an inactive boss at bx; wire runs before the blanks fill in.
    static T Arena<T>(float hx, float bx, Action<GameObject, T> wire = null, string tag = "Boss") where T : MonoBehaviour, new()
    {
        // b is only assigned inside the builder, so it is non-null on return only if Play.Scene
        // runs the builder before returning.
        T b = null;
        Play.Scene(() =>
        {
            Level.Build();
            GameObject.Find("Zidong0").transform.position = new Vector3(hx, 1, 0);
            // Every hero Hp the tests expect counts down from this 999; the Red test's 994 is 999
            // less one hit of 5.
            Hero.GetComponent<EXUSIAI_Move>().Hp = 999;
            Level.Solid("Floor", hx, -0.5f, 240, 1);
            GameObject go = Level.Make(typeof(T).Name, bx, 1, tag);
            Level.Body(go, 3);
            Level.Box(go, 2, 2);
            // The polygon collider starts disabled; the Shijunzhe test waits for it to turn on and
            // off again as a sign of its close attack.
            go.AddComponent<PolygonCollider2D>().enabled = false;
            // The object is switched off before the script is added, so the script only starts
            // when a room or the test switches the object on.
            go.SetActive(false);
            b = Level.Script<T>(go);
            // Running wire before Fill means fields set by wire are non-null and Fill skips them,
            // while any Transform fields still unset are placed at bx.
            wire?.Invoke(go, b);
            Fill(b, bx);
        });
        return b;
    }

    static GameObject Zone(GameObject boss, float x)
    {
        // A 2x2 trigger room whose BossRoom is given the boss; the Shijunzhe test checks that
        // after the first frame no active object named "Room" remains.
        GameObject z = Level.Make("Room", x, 1);
        Level.Box(z, 2, 2, true);
        Level.Script<BossRoom>(z).BOSS = boss;
        return z;
    }

    static void Until(Func<bool> done)
    {
        // Steps at most 2000 frames, then asserts, so a condition that never comes true fails the
        // test instead of hanging it.
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Host.Step();
        }
        Assert.True(done());
    }

    static void Click(int n)
    {
        // Each click is a press, a release and one frame, so every dialogue line is handled in its
        // own frame.
        GameObject e = ((Button)Level.Named["EB"]).gameObject;
        for (int i = 0; i < n; i++)
        {
            Host.Press(e);
            Host.Release(e);
            Host.Step();
        }
    }

    // Hp lost to a Bullet, a Magic of 3, a skill Magic of 3 and a Melee of 2 touching the boss.
    static int[] Hits(dynamic b)
    {
        // For each kind of hit, a 3x3 trigger box with that tag is placed on the boss for one
        // frame, destroyed, and a second frame passes before the next, so only one hit touches at
        // a time.
        var lost = new int[4];
        for (int i = 0; i < 4; i++)
        {
            int hp = b.Hp;
            // Index 0 is Bullet, 1 and 2 are Magic (2 with IsSkill set), 3 is Melee, matching the
            // components added below.
            GameObject h = Level.Make("Hit", 0, 0, new[] { "Bullet", "Magic", "Magic", "Melee" }[i]);
            h.transform.position = ((Component)b).transform.position;
            h.AddComponent<SpriteRenderer>();
            Level.Box(h, 3, 3, true);
            if (i == 1 || i == 2)
            {
                MagicExplode m = h.AddComponent<MagicExplode>();
                m.Damage = 3;
                m.IsSkill = i == 2;
            }
            if (i == 3)
            {
                NSlash n = h.AddComponent<NSlash>();
                n.Damage = 2;
                n.Texas = h;
            }
            Host.Step();
            UnityEngine.Object.Destroy(h);
            Host.Step();
            // Loss is measured from the boss's Hp read before this hit, e.g. 100 before and 97
            // after gives 3.
            lost[i] = hp - b.Hp;
        }
        return lost;
    }

    [Fact]
    public void ShijunzheWakesInItsRoomCyclesItsAttacksAndLeavesItsBody()
    {
        // Hero and room both at x 630, so the hero stands in the room at the start; the boss
        // starts 10 to the right at 640.
        Shijunzhe b = Arena<Shijunzhe>(630, 640, (go, s) => Zone(go, 630));
        b.Hp = 100;
        Host.Step();
        Assert.True(Bgm.shijunzhe.isPlaying);
        Assert.Equal(1, Count.Amount);
        // The room no longer exists or is switched off once it has woken the boss.
        Assert.Null(GameObject.Find("Room"));
        Host.Run(1);
        // Scale x -1 means the boss faces left, toward the hero at 630, and 942 checks it has
        // moved from 640 to within 5 of the hero.
        Assert.Equal((1, -1f), (Anim(b), b.transform.localScale.x));
        Assert.InRange(b.transform.position.x, 630, 635);
        Until(() => All("Bullet").Count == 9);
        Assert.Equal(4, Anim(b));
        GameObject knife = All("Bullet")[1];
        Vector3 aim = Hero.transform.position - knife.transform.position;
        // The knife's up vector stretched to the distance to the hero must land within 0.01 of the
        // hero, i.e. the knife points at the hero.
        Assert.InRange(Vector3.Distance(knife.transform.up * aim.magnitude, aim), 0, 0.01f);
        Until(() => Anim(b) == 2);
        Assert.Equal(27, All("Bullet").Count);
        Until(() => b.FlashSound.isPlaying);
        float gap = Hero.transform.position.x - b.transform.position.x;
        // At the flash the boss stands 4 units from the hero, and its scale x has the sign of the
        // gap, so it faces the hero.
        Assert.InRange(Math.Abs(gap), 3.99f, 4.01f);
        Assert.Equal(Math.Sign(gap), b.transform.localScale.x);
        PolygonCollider2D poly = b.GetComponent<PolygonCollider2D>();
        Until(() => poly.enabled);
        Assert.Equal(3, Anim(b));
        Until(() => !poly.enabled);
        // A Bullet and a skill Magic cost 1 each, while a plain Magic of 3 and a Melee of 2 cost
        // their Damage.
        Assert.Equal(new[] { 1, 3, 1, 2 }, Hits(b));
        b.Hp = 0;
        Vector3 at = b.transform.position;
        Host.Step();
        // The destroyed boss compares equal to null, so the implicit bool is false.
        Assert.False(b);
        Assert.Equal((0, 1), (Count.Amount, Bgm.BGMNumber));
        // The body appears where the boss stood in the frame it died.
        Assert.Equal(at, All("Body")[0].transform.position);
    }

    [Fact]
    public void WWakesWithItsSoundCyclesWalkShotsGrenadesAndTntThenLeavesItsBodyFacingAsItDid()
    {
        W b = Arena<W>(200, 208, (go, s) =>
        {
            Zone(go, 200);
            s.FirePoint = Level.Make("FirePoint", 1, 0, "Untagged", go).transform;
            s.Grenade = Level.Prefab("Grenade");
            s.Grenade.AddComponent<Rigidbody2D>();
        });
        b.Hp = 100;
        Host.Step();
        Assert.True(Bgm.W.isPlaying && b.StartS.isPlaying);
        Assert.Equal(1, Count.Amount);
        Host.Run(1);
        Assert.Equal((1, -1f), (Anim(b), b.transform.localScale.x));
        // Below 206 means the boss has moved at least 2 to the left of its start at 208.
        Assert.True(b.transform.position.x < 206);
        Until(() => All("Bullet").Count == 9);
        Assert.Equal(2, Anim(b));
        Until(() => Anim(b) == 6);
        Assert.Equal((24, 27), (All("Grenade").Count, All("Bullet").Count));
        Until(() => Anim(b) == 5);
        Assert.Equal(74, All("Grenade").Count);
        Until(() => Anim(b) == 7);
        List<GameObject> tnt = All("TNT");
        // The first five TNT copies lie 16 apart in x starting at 1320, all at the same height.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(new Vector3(1320 + 16 * i, 7.96f, 0), tnt[i].transform.position);
        }
        Until(() => Anim(b) == 10);
        Until(() => Anim(b) == 1);
        // The hero is moved to x 150, left of the boss, just before the boss dies, and the body's
        // scale x of -1 is then checked.
        Hero.transform.position = new Vector3(150, 1, 0);
        Host.Run(0.5f);
        b.Hp = 0;
        Host.Step();
        Assert.False(b);
        Assert.Equal((0, 4), (Count.Amount, Bgm.BGMNumber));
        Assert.Equal(-1, All("Body")[0].transform.localScale.x);
    }

    static FrostStart Frost()
    {
        return Arena<FrostStart>(200, 205, (go, s) =>
        {
            Zone(go, 200);
            // Left (202) and Right (212) are at floor height, Mid (207, 6) above it; the first
            // phase test expects the boss at these three x values in turn.
            s.Mid = Level.Make("Mid", 207, 6).transform;
            s.Left = Level.Make("Left", 202, 1).transform;
            s.Right = Level.Make("Right", 212, 1).transform;
            s.IceSpawn = Level.Prefab("IceSpawn");
            // The IceSpawn prefab gets a body and a small trigger box, so its copies can fall and
            // touch things.
            Level.Body(s.IceSpawn);
            Level.Box(s.IceSpawn, 0.5f, 0.5f, true);
            Add<IceSpawn>(s.IceSpawn);
            s.IceWarn = Level.Prefab("IceWarn");
            Add<IceWarn>(s.IceWarn);
            s.IceLight = Level.Prefab("IceLight");
            Add<FrostLight>(s.IceLight);
            s.Body = Hidden<FrostStarDefeat>("Body").gameObject;
        });
    }

    [Fact]
    public void FrostStartFirstPhaseFiresRingsFromLeftRightAndMidAndDropsIceThatLeavesSpikes()
    {
        FrostStart b = Frost();
        b.Hp = 100;
        Host.Step();
        Assert.True(Bgm.shuangxing.isPlaying);
        Until(() => All("NoHpBullet").Count == 9);
        Assert.InRange(All("NoHpBullet")[8].transform.eulerAngles.z, 89.9f, 90.1f);
        for (int i = 0; i < 3; i++)
        {
            // Counts 21, 33 and 45 go with positions 202, 212 and 207, i.e. Left, Right, then Mid.
            Until(() => All("NoHpBullet").Count == 21 + 12 * i);
            Assert.Equal(new[] { 202f, 212, 207 }[i], b.transform.position.x);
        }
        Until(() => All("HpSpike").Count == 9);
        GameObject spike = All("HpSpike")[0];
        // By the time nine spikes exist no IceSpawn copy is left.
        Assert.Equal(0, All("IceSpawn").Count);
        Assert.Equal(-98.1f, spike.transform.position.y);
        Assert.InRange(spike.transform.position.x, 202, 212);
        Until(() => All("IceExplode").Count == 10);
        Assert.Equal(Hero.transform.position, All("IceExplode")[9].transform.position);
        Until(() => All("IceBullet").Count == 10);
    }

    [Fact]
    public void FrostStartComesBackOnceForTheSecondPhaseThenItsBodyTalksWithTheDoctor()
    {
        FrostStart b = Frost();
        // Hp 0 on the first pass does not kill it: one frame later the Hp is back to 500 for the
        // second phase.
        b.Hp = 0;
        Host.Step();
        Assert.Equal(500, b.Hp);
        Assert.True(b.BackThing.activeSelf && b.SnowSpark.activeSelf);
        Until(() => All("Snow").Count == 240);
        Assert.Equal((4, b.Mid.position), (Anim(b), b.transform.position));
        // The scale is forced to face right so 1064 can see it turn to -1, toward the hero at 200,
        // left of Mid at 207.
        b.transform.localScale = new Vector3(1, 1, 1);
        Until(() => Anim(b) == 3);
        Host.Run(0.5f);
        Assert.Equal(-1, b.transform.localScale.x);
        Until(() => All("IceGSpike").Count == 200);
        Until(() => All("IceWarn").Count == 16);
        Host.Run(1.5f);
        // After 1.5 seconds all 16 warnings are gone and 64 spikes exist.
        Assert.Equal((0, 64), (All("IceWarn").Count, All("IceSpike").Count));
        Until(() => All("Light").Count == 40);
        Assert.Equal(0, All("IceLight").Count);
        b.Hp = 0;
        Vector3 at = b.transform.position;
        Host.Step();
        Assert.False(b);
        FrostStarDefeat body = Play.Named<FrostStarDefeat>("Body");
        Assert.Equal((4, at), (Bgm.BGMNumber, body.transform.position));
        // The Doctor appears between 0.9 and 1.1 seconds after death, 15 above the body and 3 in
        // the direction its scale x faces.
        Host.Run(0.9f);
        Assert.False(body.Doctor.activeSelf);
        Host.Run(0.2f);
        Assert.True(body.Doctor.activeSelf);
        Assert.Equal(at + new Vector3(3 * body.transform.localScale.x, 15, 0), body.Doctor.transform.position);
        Click(1);
        Assert.True(body.NengHead.activeSelf);
        Assert.Equal("Leader！你是从哪里冒出来的?!", body.Dialog.text);
        // After 1 + 12 clicks the last line is shown while the enemy count is still 1; one more
        // click ends the talk, drops the count to 0 and removes both body and Doctor.
        Click(12);
        Assert.False(body.NengHead.activeSelf);
        Assert.True(body.TexasHead.activeSelf);
        Assert.Equal((1, "哼。"), (Count.Amount, body.Dialog.text));
        Click(1);
        Assert.Equal(0, Count.Amount);
        Assert.False(body.Doctor || body);
    }

    static AIguozhe Ai()
    {
        return Arena<AIguozhe>(200, 208, (go, s) =>
        {
            // The room wakes the first talk instead of the boss: Zone returns the room, its
            // BossRoom.BOSS is the Talk1 object, and that talk is given the boss object.
            Zone(Hidden<AiguozheTalk1>("Talk1").gameObject, 200).GetComponent<BossRoom>().BOSS.GetComponent<AiguozheTalk1>().AiguozheBOSS = go;
            s.Body = Hidden<AiguozheTalk2>("Body").gameObject;
            s.Warn = Level.Prefab("Warn");
            // Explode1 is a blank prefab that Fill made inside Add, so it already exists to
            // receive ExplodeVanish; 1107 does the same for the Spear's wave.
            Add<Warn1>(s.Warn).Explode1.AddComponent<ExplodeVanish>();
            s.ABbullet = Level.Prefab("ABbullet");
            s.ABbullet.AddComponent<Rigidbody2D>();
            s.Spear = Level.Prefab("Spear");
            Level.Body(s.Spear);
            Level.Box(s.Spear, 0.5f, 0.5f, true);
            Add<Spear>(s.Spear).wave.AddComponent<Wave>();
        });
    }

    [Fact]
    public void AiguozheTalksThenFightsInTwoCyclesAndItsBodyTalksAgain()
    {
        AIguozhe b = Ai();
        b.Hp = 5000;
        Host.Step();
        AiguozheTalk1 talk = Play.Named<AiguozheTalk1>("Talk1");
        Click(1);
        Assert.True(talk.AHead.activeSelf);
        Assert.Equal("我听说，我的女儿，加入了，罗德岛。", talk.Dialog.text);
        Click(3);
        // Four clicks in, the boss object is still switched off; the next click ends the talk and
        // the fight music starts.
        Assert.True(talk.NengHead.activeSelf && !talk.AHead.activeSelf && !b.gameObject.activeSelf);
        Click(1);
        Assert.False(talk);
        Assert.True(Bgm.AiGuoZhe.isPlaying);
        Until(() => All("Warn").Count == 1);
        Assert.Equal(Hero.transform.position, All("Warn")[0].transform.position);
        Until(() => All("ABbullet").Count == 5);
        Assert.Equal(-158.7f, All("ABbullet")[0].transform.position.y);
        Until(() => All("Explode1").Count == 1);
        Assert.Empty(All("Warn"));
        Until(() => All("Explode1").Count == 0);
        // At 3001 the boss reaches state 3; dropping to 3000 then sends it to state 7 rather than
        // back to 1.
        b.Hp = 3001;
        Until(() => Anim(b) == 3);
        b.Hp = 3000;
        // Waiting for either state and asserting one makes a wrong branch fail at once instead of
        // after 2000 frames; 1145 does the same.
        Until(() => Anim(b) == 7 || Anim(b) == 1);
        Assert.Equal(7, Anim(b));
        Until(() => All("ALbullet").Count == 96);
        Until(() => All("wave").Count == 6);
        List<GameObject> waves = All("wave");
        float x0 = waves[0].transform.position.x, x1 = waves[1].transform.position.x;
        Host.Run(0.5f);
        // Over the half-second run the first two waves move 15 in opposite directions, the first
        // to the left.
        Assert.Equal((-15, 15), ((int)Math.Round(waves[0].transform.position.x - x0), (int)Math.Round(waves[1].transform.position.x - x1)));
        Until(() => Anim(b) == 6);
        Until(() => Anim(b) == 9 || Anim(b) == 7);
        Assert.Equal(9, Anim(b));
        // This boss loses 24 to the plain Magic of 3 and 5 to the skill Magic, unlike the others.
        Assert.Equal(new[] { 1, 24, 5, 2 }, Hits(b));
        b.Hp = 0;
        Host.Step();
        Assert.Equal((0, 6), (Count.Amount, Bgm.BGMNumber));
        AiguozheTalk2 end = Play.Named<AiguozheTalk2>("Body");
        Click(1);
        Assert.Equal("但是，我还是，有些不放心。", end.Dialog.text);
        Click(9);
        Assert.True(end.TexasHead.activeSelf && !end.LapplandHead.activeSelf);
        Click(1);
        Assert.False(end);
    }

    // In a fight the boss wakes in its room and has a trigger box that touches the hero.
    static RedBOSS Red(bool fight)
    {
        return Arena<RedBOSS>(200, 220, (go, s) =>
        {
            if (fight)
            {
                Zone(go, 200);
                Level.Box(go, 2, 2, true);
            }
            s.Fire = Level.Make("Fire", 0, 0);
            s.Fire.SetActive(false);
            // The swing box is a switched-off child of the boss, 1.5 to its side, with a 3x2
            // trigger and RedAttack.
            s.myattack = Level.Make("Swing", 1.5f, 0, "Untagged", go);
            Level.Box(s.myattack, 3, 2, true).gameObject.AddComponent<RedAttack>();
            s.myattack.SetActive(false);
            s.redwind = Level.Prefab("redwind");
            s.redwind.AddComponent<RedWind>();
            s.redwarn = Level.Prefab("redwarn");
            // RedSlash is a blank prefab made by Fill inside Add, given its trigger box and script
            // here.
            GameObject slash = Add<RedWarn>(s.redwarn).RedSlash;
            Level.Box(slash, 1, 1, true);
            slash.AddComponent<RedSlash>();
        }, "Untagged");
    }

    [Fact]
    public void RedBossDashesFansWindSwingsDivesThenFightsOnInFireAndLeavesItsBody()
    {
        RedBOSS b = Red(true);
        b.Hp = 1000;
        EXUSIAI_Move hero = Hero.GetComponent<EXUSIAI_Move>();
        Host.Step();
        Assert.True(Bgm.RedSowrd.isPlaying);
        Assert.Equal(1, Count.Amount);
        Until(() => Anim(b) == 1);
        Until(() => Anim(b) == 0);
        Assert.True(b.transform.position.x < 200);
        Assert.Equal(994, hero.Hp);
        Until(() => All("redwind").Count == 63);
        // None of the first 63 winds are second-phase winds.
        Assert.DoesNotContain(All("redwind"), w => w.GetComponent<RedWind>().second);
        Until(() => b.myattack.activeSelf);
        float gap = Hero.transform.position.x - b.transform.position.x;
        // When the swing is on, the boss stands about 4 from the hero and faces it.
        Assert.Equal((4, Math.Sign(gap)), ((int)Math.Round(Math.Abs(gap)), (int)b.transform.localScale.x));
        Until(() => Anim(b) == 3);
        Assert.True(b.transform.position.y > 10);
        b.Hp = 501;
        Host.Step();
        // At 501 the fire stays off; at 500 it turns on, so the second phase starts at 500 or
        // less.
        Assert.False(b.Fire.activeSelf);
        b.Hp = 500;
        Host.Step();
        Assert.True(b.Fire.activeSelf);
        Until(() => All("redwind").Count == 88);
        Assert.Equal(b.Mid.position.x, b.transform.position.x);
        // 88 - 63 = 25: every wind made after the first 63 is a second-phase one.
        Assert.Equal(25, All("redwind").FindAll(w => w.GetComponent<RedWind>().second).Count);
        int hp = hero.Hp;
        Until(() => All("RedSlash").Count == 1);
        Host.Step();
        // One slash in the second phase costs the hero 10.
        Assert.Equal(hp - 10, hero.Hp);
        b.Hp = 0;
        Host.Step();
        Assert.Equal((0, 4), (Count.Amount, Bgm.BGMNumber));
        Assert.Single(All("Body"));
    }

    static Me MeArena()
    {
        return Arena<Me>(200, 206, (go, s) =>
        {
            GameObject z = Level.Make("Detect", 200, 1);
            Level.Box(z, 2, 2, true);
            Level.Script<detect3>(z).me = go;
            s.LeftUp = Level.Make("LeftUp", 196, 8).transform;
            s.RightDown = Level.Make("RightDown", 212, 1).transform;
            s.MeBigB = Level.Prefab("MeBigB");
            // The orb's blank Bullet prefab is renamed "Burst" so its copies are counted apart
            // from other Bullet copies.
            Add<MeBigB>(s.MeBigB).Bullet.name = "Burst";
            s.Body = Hidden<MeTalk>("Body").gameObject;
        });
    }

    [Fact]
    public void MeWakesInItsZoneSendsBurstingOrbsRunsItsRandomAttacksAndItsBodyTalks()
    {
        Me b = MeArena();
        b.Hp = 100;
        // A fixed seed makes the random attack choices repeat on every run.
        UnityEngine.Random.InitState(17);
        Host.Step();
        Count.Amount = 1;
        Assert.True(b.gameObject.activeSelf && Bgm.W.isPlaying);
        GameObject orb = All("MeBigB")[0];
        Host.Run(1.9f);
        Assert.Empty(All("Burst"));
        // Just before bursting, the orb is 5.6 to 5.9 from the boss's start at (206, 1).
        Assert.InRange(Vector3.Distance(orb.transform.position, new Vector3(206, 1, 0)), 5.6f, 5.9f);
        Host.Run(0.2f);
        Assert.False(orb);
        // Bursts come in whole groups of 12, from 3 to 8 groups.
        Assert.Equal(0, All("Burst").Count % 12);
        Assert.InRange(All("Burst").Count, 36, 96);
        bool fan = false;
        // fan keeps true once any orb has been seen near 45 degrees, even if that orb is gone by
        // the time the other counts are reached.
        Until(() => (fan |= All("MeBigB").Exists(o => Math.Abs(o.transform.eulerAngles.z - 45) < 1)) && All("IceSpawn").Count >= 20 && All("MeWarn").Count >= 20 && All("Bullet").Count > 0);
        // Both remainders are non-negative, so a zero sum means both counts are multiples of 20.
        Assert.Equal(0, All("IceSpawn").Count % 20 + All("MeWarn").Count % 20);
        GameObject shot = All("Bullet")[1];
        Vector3 aim = Hero.transform.position - shot.transform.position;
        // The aimed shot starts at height 8, the same as LeftUp.
        Assert.Equal(8, shot.transform.position.y);
        Assert.InRange(Vector3.Distance(shot.transform.up * aim.magnitude, aim), 0, 0.01f);
        b.Hp = 0;
        Vector3 at = b.transform.position;
        Host.Step();
        Assert.Equal((0, 4), (Count.Amount, Bgm.BGMNumber));
        MeTalk talk = Play.Named<MeTalk>("Body");
        Assert.Equal(at, talk.transform.position);
        Click(1);
        Assert.True(talk.DoctorHead.activeSelf);
        Assert.Equal("你们是怎么进到这个空间来的....", talk.Dialog.text);
        Click(7);
        Assert.Equal("我还就内个突然闪现逃走！", talk.Dialog.text);
        Click(1);
        Assert.False(talk);
    }

    [Fact]
    public void WFrostRedAndMeLoseOneToBulletsAndSkillsAndTheDamageOfMagicAndMelee()
    {
        foreach (Func<MonoBehaviour> make in new Func<MonoBehaviour>[] { () => Arena<W>(200, 208), Frost, () => Red(false), MeArena })
        {
            // dynamic lets one loop read and write Hp on four script types that share no declared
            // Hp member.
            dynamic b = make();
            b.Hp = 100;
            // The boss is switched on directly, since these arenas have no room to wake it.
            b.gameObject.SetActive(true);
            Host.Step();
            Assert.Equal(new[] { 1, 3, 1, 2 }, Hits(b));
        }
    }

    [Fact]
    public void RedWindSwingAndSlashHurtTheGunnerAndSkadiByFiveOrTenInTheSecondPhase()
    {
        // Hazards 0 to 3 are a first wind, a second wind, a swing and a slash, costing 5, 10, 5
        // and 10.
        int[] lost = { 5, 10, 5, 10 };
        foreach (string swap in new[] { null, "Ska" })
        {
            Red(false);
            if (swap != null)
            {
                Play.Hold(swap, 0.02f);
            }
            dynamic hero = swap == null ? Hero.GetComponent<EXUSIAI_Move>() : Hero.GetComponent<Skadi>();
            for (int i = 0; i < 4; i++)
            {
                Host.Run(1.6f);
                GameObject h = Level.Make("Hazard", 0, 0);
                h.transform.position = Hero.transform.position;
                Level.Box(h, 1, 1, true);
                if (i < 2)
                {
                    h.AddComponent<RedWind>().second = i == 1;
                }
                if (i == 2)
                {
                    h.AddComponent<RedAttack>();
                }
                if (i == 3)
                {
                    h.AddComponent<RedSlash>();
                }
                int hp = hero.Hp;
                Host.Step();
                // hero is dynamic, so Hp is cast to int before comparing with the expected value.
                Assert.Equal(hp - lost[i], (int)hero.Hp);
                UnityEngine.Object.Destroy(h);
            }
        }
    }
}
