/*
 * Play-mode tests of level flow check enemy waves that lock the arena, save points, the teleport
 * menu, music choice, pause and menu buttons, and the camera. Tests run either the plain level
 * through Play.Level or Build's extended scene through Play.Scene. Build adds named spots and save
 * points with chosen orders, a two-kind wave, a boss room, an endless spawner and an IceWarn, each
 * at a fixed x. Host.Load("Test") reloads the scene to check what PlayerPrefs carry across a
 * reload. The small helpers read state from objects found by name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Zidong marks use all seven orders at x = 50 + 3i, for example Zidong13 at x 62; indices 1 to
    /// 4 (8, 9, 12, 13) also become save points.
    /// </summary>
    static readonly int[] Points = { 5, 8, 9, 12, 13, 17, 18 };

    /// <summary>The level plus Zidong points, save points 8, 9, 12 and 13 left of the level, a
    /// two-kind wave, a boss room, an endless spawner and a coroutine (IceWarn).</summary>
    static void Build()
    {
        Level.Build();
        for (int i = 0; i < Points.Length; i++)
        {
            Level.Make("Zidong" + Points[i], 50 + 3 * i, 1);
        }
        for (int i = 1; i < 5; i++)
        {
            // For i from 1 to 4, points 8, 9, 12 and 13 stand at x -27, -24, -21 and -18, which
            // the MoveHero calls in the save tests use.
            Level.Script<SavePoint>(Zone("Save" + Points[i], -30 + 3 * i)).Order = Points[i];
        }
        TwoTypesSpawn two = Level.Script<TwoTypesSpawn>(Zone("Two", -6));
        two.Enemy = Level.Prefab("Sniper");
        two.Enemy2 = Level.Prefab("Walker");
        // One of each kind, facing -1; the test expects the sniper at once and the walker about 1
        // s later.
        two.MaxAmount1 = two.MaxAmount2 = 1;
        two.MaxTimer = 1;
        two.ScaleX = -1;
        GameObject boss = Level.Make("Boss", -13, 1);
        // The boss starts inactive, and the boss room turns it on.
        boss.SetActive(false);
        Level.Script<BossRoom>(Zone("BossRoom", -13)).BOSS = boss;
        Level.Script<EnemySpawn>(Level.Make("EnemySpawn", 80, 1)).Enemy1 = Level.Prefabs.transform.Find("Enemy1").gameObject;
        Level.Script<IceWarn>(Level.Make("IceWarn", 0, 8)).IceSpike = Level.Prefab("Spike");
    }

    static GameObject Zone(string name, float x)
    {
        GameObject go = Level.Make(name, x, 1);
        Level.Box(go, 2, 2, true);
        return go;
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static GameObject Hero
    {
        get { return Find("EXUSIAI"); }
    }

    static void MoveHero(float x)
    {
        Hero.transform.position = new Vector3(x, 1, 0);
        Host.Step();
    }

    static int Enemies
    {
        get { return Play.Named<EnemyAmount>("EnemyAmountRecord").Amount; }
    }

    static BGMControll Bgm
    {
        get { return Play.Named<BGMControll>("BGM"); }
    }

    static Buttons Menu
    {
        get { return Play.Named<Buttons>("Buttons"); }
    }

    /// <summary>The numbers of the tracks playing.</summary>
    static string Playing()
    {
        BGMControll b = Bgm;
        AudioSource[] tracks = { b.chasing, b.shijunzhe, b.W, b.xueguai, b.shuangxing, b.youjidui, b.RedSowrd, b.AiGuoZhe };
        // Joins the 1-based indices of the tracks that are playing: only xueguai gives "4", none
        // gives "".
        return string.Concat(tracks.Select((t, i) => t.isPlaying ? (i + 1).ToString() : ""));
    }

    /// <summary>Checks the facing of the enemy last released and renames it out of the way.</summary>
    static Enemy1 Spawned(float facing)
    {
        GameObject enemy = Find("Enemy1(Clone)");
        Assert.Equal(facing, enemy.transform.localScale.x);
        // The rename keeps the next Find from returning this enemy again, so successive calls pick
        // up newer spawns.
        enemy.name = "Out";
        return enemy.GetComponent<Enemy1>();
    }

    static void Saved(int point, int max)
    {
        Assert.Equal(point, PlayerPrefs.GetInt("SavePoint"));
        Assert.Equal(max, PlayerPrefs.GetInt("MaxSavePoint"));
    }

    [Fact]
    public void WaveLocksTheArenaUntilItsEnemiesDie()
    {
        Play.Level();
        Host.Press(Find("Right"));
        // Holds Right for at most 500 steps until the wave registers its enemies.
        for (int i = 0; i < 500 && Enemies == 0; i++)
        {
            Host.Step();
        }
        Host.Release(Find("Right"));
        Assert.Equal(2, Enemies);
        Enemy1 first = Spawned(-1);
        Host.Run(1.9f);
        // Enemies appear about 2 s apart: none at 1.9 s, the second at 2.1 s, and no third after
        // the spawn point is gone.
        Assert.Null(Find("Enemy1(Clone)"));
        Assert.NotNull(Find("WallGroup"));
        // The camera's text must show the 2 enemies left in the room.
        Assert.Equal("当前房间剩余敌人：2", Play.Named<CameraFollow>("Main Camera").amount.text);
        Host.Run(0.2f);
        Enemy1 second = Spawned(-1);
        Host.Run(2.1f);
        Assert.Null(Find("SpawnPoint"));
        Assert.Null(Find("Enemy1(Clone)"));
        // The walls stay while one enemy lives and go away when the count reaches 0.
        first.Hp = 0;
        Host.Run(0.1f);
        Assert.Equal(1, Enemies);
        Assert.NotNull(Find("WallGroup"));
        second.Hp = 0;
        Host.Run(0.1f);
        Assert.Equal(0, Enemies);
        Assert.Null(Find("WallGroup"));
    }

    [Fact]
    public void TwoKindWaveBossRoomAndEndlessSpawner()
    {
        Play.Scene(Build);
        Host.Run(4.9f);
        // Nothing from the spawners appears before the hero moves.
        Assert.Null(Find("Enemy1(Clone)"));
        MoveHero(-6);
        Assert.Equal(2, Enemies);
        // Entering the zone counts both enemies, and the sniper spawns facing -1 while the walker
        // is not there yet.
        Assert.Equal(-1, Find("Sniper(Clone)").transform.localScale.x);
        Assert.Null(Find("Walker(Clone)"));
        Host.Run(0.2f);
        Spawned(1);
        Assert.NotNull(Find("Two"));
        Assert.NotNull(Find("WallGroup"));
        Host.Run(0.9f);
        Assert.Equal(-1, Find("Walker(Clone)").transform.localScale.x);
        Host.Run(1);
        // The zone removes itself once its enemies have spawned.
        Assert.Null(Find("Two"));
        MoveHero(-13);
        Assert.NotNull(Find("Boss"));
        // Entering the boss room turns the boss on and raises the count to 3; the room object
        // removes itself, and an Enemy1 appears within 3 s.
        Assert.Equal(3, Enemies);
        Assert.Null(Find("BossRoom"));
        Assert.Null(Find("Enemy1(Clone)"));
        Host.Run(3);
        Assert.NotNull(Find("Enemy1(Clone)"));
    }

    [Fact]
    public void SavePointSavesAndItsEButtonTogglesTheTeleportMenu()
    {
        Play.Level();
        Host.Step();
        MoveHero(45);
        Assert.True(Play.Named<SavePoint>("SavePoint").Save.isPlaying);
        Saved(1, 1);
        for (int i = 0; i < 3; i++)
        {
            Play.Hold("E", 0.04f);
            // Three holds of E leave TeleMenu open, closed and open again; walking away to x 41
            // removes both the E button and the menu.
            Assert.Equal(i != 1, Find("TeleMenu") != null);
        }
        MoveHero(41);
        Assert.Null(Find("E"));
        Assert.Null(Find("TeleMenu"));
    }

    [Fact]
    public void SavePointKeepsTheFurthestAndPicksMusicByOrder()
    {
        Play.Scene(Build);
        Host.Step();
        MoveHero(-24);
        Saved(9, 9);
        // Save 9 starts track 4. After that track is stopped, save 12 starts nothing.
        Assert.Equal("4", Playing());
        Bgm.xueguai.Stop();
        MoveHero(-21);
        Saved(12, 12);
        Assert.Equal("", Playing());
        MoveHero(-18);
        Saved(13, 13);
        Assert.Equal("6", Playing());
        MoveHero(-27);
        // Walking back to save 8 sets SavePoint to 8, while MaxSavePoint stays at 13 and track 1
        // starts.
        Saved(8, 13);
        Assert.Equal("1", Playing());
    }

    [Fact]
    public void EnemiesLeftBlockSavingOnlyUntilTheWaveIsDead()
    {
        Play.Level();
        Play.Hold("Right", 3.5f);
        Assert.Equal(2, Enemies);
        MoveHero(45);
        // With enemies alive the save point saves nothing, shows no E button and plays no sound.
        Saved(0, 0);
        Assert.Null(Find("E"));
        Assert.False(Play.Named<SavePoint>("SavePoint").Save.isPlaying);
        Host.Run(2);
        Spawned(-1).Hp = 0;
        Spawned(-1).Hp = 0;
        // Moving away and back after the kills lets the save point take the hero's touch again
        // once the count is 0.
        MoveHero(30);
        Host.Step();
        Assert.Equal(0, Enemies);
        MoveHero(45);
        Saved(1, 1);
        Assert.NotNull(Find("E"));
    }

    [Fact]
    public void TeleportMenuShowsReachedPointsAndMovesTheHero()
    {
        Play.Scene(Build);
        Host.Step();
        GameObject open = (GameObject)Level.Named["Menu"];
        TeleMenu menu = open.GetComponent<TeleMenu>();
        GameObject[] buttons = { menu.StartButton, menu.ShijunButton, menu.WButton, menu.FrostButton, menu.AiButton, menu.MeButton };
        // The minimum MaxSavePoint for each button; the max values tested sit on and one below
        // each threshold.
        int[] needs = { 1, 5, 9, 13, 17, 17 };
        foreach (int max in new[] { 0, 1, 4, 5, 8, 9, 12, 13, 16, 17 })
        {
            PlayerPrefs.SetInt("MaxSavePoint", max);
            open.SetActive(true);
            for (int i = 0; i < buttons.Length; i++)
            {
                Assert.Equal(max >= needs[i], buttons[i].activeSelf);
            }
            open.SetActive(false);
        }
        PlayerPrefs.SetInt("MaxSavePoint", 12);
        // With MaxSavePoint 12, each teleport moves the hero onto the Zidong mark of its point,
        // and TeleFarest uses the furthest point, 12.
        var moves = new (Action, int)[] { (menu.TeleStart, 1), (menu.TeleShijun, 5), (menu.TeleW, 9), (menu.TeleFrost, 13), (menu.TeleAi, 17), (menu.TeleMe, 18), (menu.TeleFarest, 12) };
        foreach ((Action tele, int point) in moves)
        {
            tele();
            Assert.Equal(Find("Zidong" + point).transform.position, Hero.transform.position);
        }
    }

    [Fact]
    public void MusicStartsByTheSavedPointUnlessSwitchedOff()
    {
        Play.Scene(Build);
        foreach ((int point, string track) in new[] { (8, "1"), (9, "4"), (12, "4"), (13, "6") })
        {
            PlayerPrefs.SetInt("SavePoint", point);
            Host.Load("Test");
            Host.Step();
            // After a reload the saved point picks the track: 8 gives 1, 9 and 12 give 4, and 13
            // gives 6.
            Assert.Equal(track, Playing());
        }
        PlayerPrefs.SetInt("BGMOff", 1);
        Host.Load("Test");
        Host.Step();
        Assert.Equal("", Playing());
        // With BGMOff set nothing plays, but BGMNumber still holds 6, chosen by the last saved
        // point, 13.
        Assert.Equal(6, Bgm.BGMNumber);
    }

    [Fact]
    public void BGMchangePlaysExactlyOneTrack()
    {
        Play.Level();
        Host.Step();
        // Counting down from 8 means each change must stop the track chosen before it.
        for (int track = 8; track > 0; track--)
        {
            Bgm.BGMchange(track);
            Assert.Equal(track.ToString(), Playing());
        }
    }

    [Fact]
    public void MusicButtonMutesAcrossReloadAndResumesTheLastTrack()
    {
        Play.Level();
        Host.Step();
        Bgm.BGMchange(7);
        // BGMOn works as a toggle: the first call mutes, the mute survives a reload, and
        // BGMchange(3) while muted is remembered and starts only when BGMOn is called again.
        Menu.BGMOn();
        Assert.Equal("", Playing());
        Host.Load("Test");
        Host.Step();
        Assert.Equal("", Playing());
        Bgm.BGMchange(3);
        Assert.Equal("", Playing());
        Menu.BGMOn();
        Assert.Equal("3", Playing());
        Assert.Equal(0, PlayerPrefs.GetInt("BGMOff"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Play.Scene(Build);
        Menu.PauseGame();
        Assert.NotNull(Find("PauseMenu"));
        Play.Hold("Right", 2);
        // While paused, a 2 s hold moves nothing and IceWarn is still there.
        Assert.Equal(0, Hero.transform.position.x);
        Assert.NotNull(Find("IceWarn"));
        Menu.ResumeGame();
        Assert.Null(Find("PauseMenu"));
        Play.Hold("Right", 1.1f);
        Assert.True(Hero.transform.position.x > 4);
        Assert.Null(Find("IceWarn"));
        // After Resume the hero moves more than 4 units in 1.1 s, IceWarn is gone, and a spike has
        // fallen, so its timing carries on from the pause.
        Assert.NotNull(Find("Spike(Clone)"));
    }

    [Fact]
    public void ClearSaveDataRestartsFromTheFirstPoint()
    {
        Play.Scene(Build);
        foreach (string key in new[] { "SavePoint", "MaxSavePoint", "Dead" })
        {
            PlayerPrefs.SetInt(key, 5);
        }
        GameObject old = Hero;
        Menu.PauseGame();
        Menu.ClearSaveData();
        // Clearing from the pause menu restores the time scale, sets both save keys and Dead to 0,
        // and reloads so that a new hero stands at x 0.
        Assert.Equal(1, Time.timeScale);
        Saved(0, 0);
        Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
        Host.Run(0.04f);
        Assert.True(old == null);
        Assert.Equal(0, Hero.transform.position.x);
    }

    [Fact]
    public void FullScreenExitAndHelpButtons()
    {
        Play.Level();
        Screen.fullScreen = false;
        Menu.Full();
        // Full switches between 1920x1080 full screen and 960x540 windowed.
        Assert.True(Screen.fullScreen && Screen.width == 1920 && Screen.height == 1080);
        Menu.Full();
        Assert.True(!Screen.fullScreen && Screen.width == 960 && Screen.height == 540);
        HelpButton help = Play.Named<HelpButton>("HelpButton");
        help.Show();
        Assert.NotNull(Find("Help"));
        help.Hide();
        Assert.Null(Find("Help"));
        Menu.ExitGame();
        Assert.True(Host.Quit);
    }

    [Fact]
    public void CameraFollowsItsPlayerAndShakesSlightly()
    {
        Play.Level();
        Host.Step();
        CameraFollow cam = Play.Named<CameraFollow>("Main Camera");
        // The camera sits 4 above the hero and 10 back.
        Vector3 above = Hero.transform.position + new Vector3(0, 4, -10);
        Assert.Equal(above, cam.transform.position);
        cam.Shaking = true;
        float moved = 0;
        for (int i = 0; i < 10; i++)
        {
            Host.Step();
            Vector3 d = cam.transform.position - Hero.transform.position - new Vector3(0, 4, -10);
            // While shaking, each step stays within 0.05 of that offset in x and y with z exact,
            // and the summed x movement shows it really moved.
            Assert.True(Math.Abs(d.x) <= 0.05f && Math.Abs(d.y) <= 0.05f && d.z == 0);
            moved += Math.Abs(d.x);
        }
        Assert.True(moved > 0);
        cam.Shaking = false;
        cam.Player = (GameObject)Level.Named["Texas"];
        cam.Player.transform.position = new Vector3(7, 3, 0);
        Host.Step();
        // Pointing the camera at another hero moves it at once: a hero at (7, 3) puts the camera
        // at (7, 7, -10).
        Assert.Equal(new Vector3(7, 7, -10), cam.transform.position);
    }

    [Fact]
    public void ButtonEventTargetsSetTheirFlags()
    {
        Play.Level();
        ButtonEvent e = new GameObject("Events").AddComponent<ButtonEvent>();
        e.shoot();
        e.Ju();
        e.Skill1Active();
        e.Skill2Active();
        e.Relo();
        // Each handler sets only its own flag, and GoLeft and GoRight stay false.
        Assert.True(e.Fire && e.Jump && e.Skill1 && e.Skill2 && e.Reload);
        Assert.False(e.GoLeft || e.GoRight);
    }
}
