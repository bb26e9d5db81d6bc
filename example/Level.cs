using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level in code, as the engine would load it from a scene: ground, the five heroes,
/// the on-screen buttons, the camera, the music, a wave of walkers, a save point and the menus.
/// Prefabs sit under an inactive holder, so only their copies run.
/// </summary>
public static class Level
{
    /// <summary>
    /// Build is registered under this name, and Program loads the level by the same constant.
    /// </summary>
    public const string Scene = "Level";
    /// <summary>
    /// Solid puts every wall on this layer, and Moves turns it into the heroes' ground mask.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>Scene objects by the field names that the scripts give them.</summary>
    public static readonly Dictionary<string, UnityEngine.Object> Named = new Dictionary<string, UnityEngine.Object>();
    public static GameObject Prefabs;

    /// <summary>
    /// These are the object names that Program finds by typed word, such as "Right 1.5".
    /// </summary>
    public static readonly string[] ButtonNames = { "Left", "Right", "Jump", "Jump2", "Fire", "Reload", "Skill1", "Skill2", "E1", "E2", "E3", "E4", "Ska" };
    /// <summary>
    /// This array runs in step with ButtonNames, index for index, and must be at least as long.
    /// Each entry is the field name a script gets that button by.
    /// </summary>
    static readonly string[] ButtonFields = { "LeftB", "RightB", "JumpB", "JumpB2", "FireB", "ReloadB", "Skill1B", "Skill2B", "E1B", "E2B", "E3B", "E4B", "Ska" };

    public static void Register()
    {
        Host.Register(Scene, Build);
    }

    public static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A moving thing: body, sprite and animator.</summary>
    public static Rigidbody2D Body(GameObject go, float gravityScale = 1f)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = gravityScale;
        return rb;
    }

    public static GameObject Prefab(string name, string tag = "Untagged")
    {
        return Make(name, 0, 0, tag, Prefabs);
    }

    public static GameObject Solid(string name, float x, float y, float width, float height, GameObject parent = null)
    {
        GameObject go = Make(name, x, y, "Ground", parent);
        go.layer = GroundLayer;
        Box(go, width, height);
        return go;
    }

    /// <summary>
    /// Adds a script, links its public fields to the named scene objects and gives each sound,
    /// slider, text and image it writes to a blank placeholder.
    /// </summary>
    public static T Script<T>(GameObject go) where T : MonoBehaviour, new()
    {
        T script = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields that are already set are kept. Value-type fields box to a non-null object, so
            // only reference fields are ever filled.
            if (field.GetValue(script) != null)
            {
                continue;
            }
            // The type check keeps a name from linking to the wrong kind of object, for example a
            // GameObject into a Button field.
            if (Named.TryGetValue(field.Name, out UnityEngine.Object value) && field.FieldType.IsInstanceOfType(value))
            {
                field.SetValue(script, value);
            }
            else if (field.FieldType == typeof(AudioSource) || field.FieldType == typeof(Slider) || field.FieldType == typeof(Text) || field.FieldType == typeof(Image))
            {
                // Each placeholder is a child of the scripted object and takes the field's name.
                GameObject blank = Make(field.Name, 0, 0, "Untagged", go);
                // The field type is only known at run time, so AddComponent is made generic by
                // reflection. The component added has exactly the field's type.
                field.SetValue(script, blank.GetType().GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(blank, null));
            }
        }
        return script;
    }

    static Button Button(string name, GameObject parent)
    {
        GameObject go = Make(name, 0, 0, "Untagged", parent);
        go.AddComponent<ButtonExtension>();
        return go.AddComponent<Button>();
    }

    public static void Build()
    {
        // Clearing the names first keeps a rebuild from linking scripts to the previous build's
        // objects.
        Named.Clear();
        Prefabs = Make("Prefabs", 0, 0);
        // Children of an inactive object never run their scripts, so Prefab copies stay idle until
        // instantiated elsewhere.
        Prefabs.SetActive(false);
        GameObject canvas = Make("Canvas", 0, 0);
        for (int i = 0; i < ButtonNames.Length; i++)
        {
            Named[ButtonFields[i]] = Button(ButtonNames[i], canvas);
        }
        // This extra button starts hidden and is linked as "EB".
        Button eb = Button("E", canvas);
        eb.gameObject.SetActive(false);
        Named["EB"] = eb;

        // The ground is centred at x 30 and is 120 wide, so it runs from x -30 to 90. Its top sits
        // at y 0.
        Solid("Ground", 30, -0.5f, 120, 1);
        // The end walls at x -10 and 70 stand 4 high on the ground, from y 0 to 4.
        Solid("LeftEnd", -10, 2, 1, 4);
        Solid("RightEnd", 70, 2, 1, 4);
        Make("Zidong0", 0, 1);
        Make("Zidong1", 45, 1);

        // One object is registered under three names because scripts refer to it by different
        // field names.
        GameObject record = Make("EnemyAmountRecord", 0, 0);
        Named["EnemyRecord"] = record;
        Named["EnemyRecorde"] = record;
        Named["EnemyAmount"] = record;
        GameObject walls = Make("WallGroup", 0, 0);
        Solid("WallLeft", 11, 2, 1, 4, walls);
        Solid("WallRight", 39, 2, 1, 4, walls);
        Named["WallGroup"] = walls;
        // Script links fields when it is called, so WallGroup and the record names must be
        // registered before this line.
        Script<EnemyAmount>(record);

        GameObject music = Make("BGM", 0, 0);
        Named["BGMcontroll"] = music;
        Named["BGM"] = music;
        Named["BGMControll"] = music;
        Script<BGMControll>(music);

        GameObject camera = Make("Main Camera", 0, 4);
        Named["Camera"] = camera;

        // BuildHeroes registers "EXUSIAI" before the camera script reads it.
        BuildHeroes();
        Script<CameraFollow>(camera).Player = (GameObject)Named["EXUSIAI"];

        // The body prefab is built first so it can be handed to the walker below.
        GameObject body = Prefab("Enemy1Body");
        Body(body);
        Box(body, 1, 1);
        Script<Enemy1Body>(body);
        GameObject enemy = Prefab("Enemy1", "Enemy");
        Body(enemy);
        Box(enemy, 1, 1);
        Enemy1 walker = Script<Enemy1>(enemy);
        walker.Hp = 3;
        walker.Speed = 2;
        walker.Body = body;
        // This small trigger sits 0.6 ahead of the walker's centre, at its front.
        GameObject turn = Make("Turn", 0.6f, 0.2f, "Trigger", enemy);
        Box(turn, 0.2f, 0.2f, true);
        Script<Enemy1Turn>(turn);
        // The trigger is 20 wide around x 25, so it covers x 15 to 35, between the group walls at
        // 11 and 39.
        GameObject spawn = Make("SpawnPoint", 25, 0.5f, "Trigger");
        Box(spawn, 20, 10, true);
        SpawnPoint wave = Script<SpawnPoint>(spawn);
        wave.Enemy = enemy;
        wave.MaxAmount = 2;
        wave.MaxTimer = 2;
        wave.ScaleX = -1;

        GameObject tele = Make("TeleMenu", 0, 0, "Untagged", canvas);
        // The menu buttons are created after Script has run, so they are set by hand.
        TeleMenu menu = Script<TeleMenu>(tele);
        menu.StartButton = Make("StartButton", 0, 0, "Untagged", tele);
        menu.ShijunButton = Make("ShijunButton", 0, 0, "Untagged", tele);
        menu.WButton = Make("WButton", 0, 0, "Untagged", tele);
        menu.FrostButton = Make("FrostButton", 0, 0, "Untagged", tele);
        menu.AiButton = Make("AiButton", 0, 0, "Untagged", tele);
        menu.MeButton = Make("MeButton", 0, 0, "Untagged", tele);
        foreach (GameObject b in new[] { menu.StartButton, menu.ShijunButton, menu.WButton, menu.FrostButton, menu.AiButton, menu.MeButton })
        {
            b.SetActive(false);
        }
        // The menu and all its buttons start hidden.
        tele.SetActive(false);
        // "Ebutton" and "Menu" are registered only after this line, so only scripts added later
        // can link them.
        Script<Ebutton>(eb.gameObject).menu = tele;
        Named["Ebutton"] = eb.gameObject;
        Named["Menu"] = tele;
        GameObject save = Make("SavePoint", 45, 1, "Trigger");
        Box(save, 2, 2, true);
        Script<SavePoint>(save).Order = 1;

        // PauseMenu and Help are registered before Buttons and HelpButton are scripted, so those
        // scripts pick them up.
        GameObject pause = Make("PauseMenu", 0, 0, "Untagged", canvas);
        pause.SetActive(false);
        Named["PauseMenu"] = pause;
        Script<Buttons>(Make("Buttons", 0, 0, "Untagged", canvas));
        GameObject help = Make("Help", 0, 0, "Untagged", canvas);
        help.SetActive(false);
        Named["Help"] = help;
        Script<HelpButton>(Make("HelpButton", 0, 0, "Untagged", canvas));
    }

    static GameObject Hero(string name)
    {
        // A 1 by 2 box centred at y 1 puts the feet on the ground top at y 0. GroundCheck at -1
        // marks that point.
        GameObject hero = Make(name, 0, 1, "Player");
        Body(hero, 2);
        Box(hero, 1, 2);
        Make("GroundCheck", 0, -1, "Untagged", hero);
        Named[name] = hero;
        return hero;
    }

    static T Moves<T>(T hero, int hp) where T : MonoBehaviour
    {
        // The hero classes share these field names but no common type, so the fields are set
        // through dynamic.
        dynamic h = hero;
        h.Hp = hp;
        h.Speed = 5f;
        h.JumpForce = 10f;
        h.HoldForce = 20f;
        h.HoldTimer = 0.3f;
        h.GroundCheck = hero.transform.Find("GroundCheck");
        // This is the mask bit of GroundLayer: 1 << 8 is 256.
        h.groud = 1 << GroundLayer;
        return hero;
    }

    /// <summary>A hero's hitbox that follows it in the scene, or a slash prefab that flies.</summary>
    static GameObject Slash(string name, bool follows, int damage, Action<NSlash> kind)
    {
        // A following slash is a scene object that is later turned inactive. A flying slash is a
        // prefab kept active, so its copies start active.
        GameObject go = follows ? Make(name, 0, 0, "Melee") : Prefab(name, "Melee");
        Box(go, 2, 2, true);
        NSlash slash = Script<NSlash>(go);
        slash.Damage = damage;
        kind(slash);
        go.SetActive(!follows);
        return go;
    }

    static void BuildHeroes()
    {
        // All five heroes exist before any hero script is added, so each script can link the other
        // four by name.
        GameObject gunner = Hero("EXUSIAI");
        GameObject mostima = Hero("Mostima");
        GameObject texas = Hero("Texas");
        GameObject lappland = Hero("Lappland");
        GameObject skadi = Hero("Skadi");

        GameObject bullet = Prefab("MyBullet", "Bullet");
        // Gravity 0 keeps the bullet on a straight line.
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(bullet, 0.3f, 0.1f, true);
        bullet.AddComponent<MyBullet>();
        GameObject danke = Prefab("Danke");
        Body(danke);
        Box(danke, 0.1f, 0.1f);
        Script<Danke>(danke);
        EXUSIAI_Move gun = Moves(Script<EXUSIAI_Move>(gunner), 10);
        gun.FirePoint = Make("FirePoint", 0.8f, -0.3f, "Untagged", gunner).transform;
        gun.DankeExit = Make("DankeExit", 0.2f, 0.2f, "Untagged", gunner).transform;
        gun.Bullet = bullet;
        gun.Danke = danke;

        GameObject explode = Prefab("MagicExplode", "Magic");
        explode.AddComponent<SpriteRenderer>();
        Box(explode, 1, 1, true);
        explode.AddComponent<MagicExplode>();
        GameObject magic = Prefab("MagicTrigger");
        magic.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(magic, 0.3f, 0.3f, true);
        magic.AddComponent<MagicTrigger>().Explode = explode;
        GameObject ring = Prefab("MagicRing", "Magic");
        Box(ring, 1, 1, true);
        MagicExplode skill = ring.AddComponent<MagicExplode>();
        skill.IsSkill = true;
        skill.Damage = 2;
        Mostima mage = Moves(Script<Mostima>(mostima), 10);
        mage.FirePoint = Make("FirePoint", 0.8f, -0.3f, "Untagged", mostima).transform;
        mage.Bullet = magic;
        mage.SkillBullet = ring;
        mage.Flash = Make("Flash", 0.8f, 0.3f, "Untagged", mostima);
        mage.Flash.AddComponent<SpriteRenderer>();
        mage.Flash.AddComponent<Flash>();
        mage.Flash.SetActive(false);

        Texsas tex = Moves(Script<Texsas>(texas), 6);
        tex.Slash = Slash("TexasSlash", true, 1, slash => { });
        tex.BigSlash = Slash("BigSlash", false, 2, slash => slash.Big = true);
        GameObject sword = Prefab("SkillSword", "Magic");
        Body(sword);
        Box(sword, 0.5f, 1, true);
        MagicExplode swordHit = sword.AddComponent<MagicExplode>();
        swordHit.IsSword = true;
        swordHit.Damage = 2;
        tex.SkillSword = sword;

        Lappland lap = Moves(Script<Lappland>(lappland), 8);
        lap.Slash = Slash("LapplandSlash", true, 2, slash => slash.Lap = true);
        lap.AshSlash = Slash("AshSlash", false, 2, slash => slash.Ash = true);
        lap.SkillSlash = Slash("LapplandSkillSlash", false, 3, slash => slash.Ash = true);

        // An Hp of 1000 matches the "/1000" that Skadi shows and restores.
        Skadi ska = Moves(Script<Skadi>(skadi), 1000);
        ska.Slash = Slash("SkadiSlash", true, 3, slash => slash.Ska = true);
        ska.SkillSlash = Slash("SkadiSkillSlash", false, 3, slash => slash.Big = true);

        // Only "EXUSIAI" is left active at start.
        foreach (GameObject hero in new[] { mostima, texas, lappland, skadi })
        {
            hero.SetActive(false);
        }
    }
}
