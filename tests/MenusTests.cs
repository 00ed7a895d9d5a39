// Menus, story and level select (J01-J11).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Records each SaveEnablers and WorldLevelsActivate message as S or W followed by its argument, in
/// arrival order; true then false gives STrue, SFalse.
/// </summary>
public class MenusProbe : MonoBehaviour
{
    public List<string> got = new List<string>();
    void SaveEnablers(bool b) => got.Add("S" + b);
    void WorldLevelsActivate(int j) => got.Add("W" + j);
}

public class MenusTests
{
    /// <summary>
    /// Holds the objects Build creates so tests can assert on them or tap them.
    /// </summary>
    class Map
    {
        public GameObject sm, walker, cam, blue, camPath, playHome, enterHome, blocker, enter, locked;
        public GameObject[] homes, enemy, windows, levels, pose;
        public FollowDecoy fd;
        public PutOnPathExample path;
        public Stories stories;
    }

    /// <summary>
    /// Names are n followed by the index: Objs("Home", 8) gives Home0 to Home7.
    /// </summary>
    static GameObject[] Objs(string n, int count, bool active = true) =>
        Enumerable.Range(0, count).Select(i => World.Obj(n + i, active: active)).ToArray();

    /// <summary>
    /// Places the camera, tagged MainCamera, at z = -10 in front of the z = 0 line where At puts
    /// the markers.
    /// </summary>
    static void Cam() => World.Obj("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

    /// <summary>
    /// Puts a tagged marker at (x, 0, 0) with a 3D box collider, or a 2D one when twoD is set, so a
    /// click or tap at Scr(x) lands on it.
    /// </summary>
    static GameObject At(string name, string tag, float x, bool twoD = false)
    {
        var g = World.Obj(name, tag);
        g.transform.position = new Vector3(x, 0, 0);
        if (twoD) g.AddComponent<BoxCollider2D>(); else g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>
    /// Turns a marker's x into a screen point: Scr(-2) is (358.4, 384), Scr(0) is (512, 384) and
    /// Scr(4) is (819.2, 384).
    /// </summary>
    static Vector2 Scr(float x) => new Vector2(512 + x * 76.8f, 384);

    /// <summary>
    /// Two-point path: A at (0, y, 0) and B at (10, y, 0); Build uses y = 2 for the player path and
    /// y = -3 for the decoy path.
    /// </summary>
    static Transform[] Line(float y) => new[] { World.Obj("A").transform, World.Obj("B").transform }
        .Select((t, i) => { t.position = new Vector3(10 * i, y, 0); return t; }).ToArray();

    static Button[] Btns(int n) => Enumerable.Range(0, n).Select(i => World.Btn("Lv" + i, false)).ToArray();

    /// <summary>The "Levels" scene: SaveManager, map markers, the decoy, the player path, RayTest, Stories, a lock; 1.1 s run.</summary>
    static Map Build(Action save = null)
    {
        World.New(1);
        save?.Invoke();
        var m = new Map();
        m.sm = World.Obj("SaveManager");
        World.Add<SaveManager>(m.sm);
        Cam();
        // Markers along y = 0: Quad4 at -6, Quad2 at -4, YellowW at -2, BlueGem at 0, Place at 2
        // and Start at 4; the map tests tap these x values.
        At("Quad2", "Quad2", -4); At("Quad4", "Quad4", -6); At("YellowW", "Untagged", -2);
        At("BlueGem", "Blue", 0); At("Place", "Untagged", 2); At("Start", "Player", 4);
        // Eight homes start active, while the eight enemy homes and nine scroll windows start
        // inactive; the 33 level buttons follow.
        m.homes = Objs("Home", 8); m.enemy = Objs("EHome", 8, false); m.windows = Objs("Scroll", 9, false);
        m.levels = Btns(33).Select(b => b.gameObject).ToArray();
        m.walker = World.Obj("PlayerPath");
        m.path = World.Add<PutOnPathExample>(m.walker, p => p.path = Line(2));
        m.cam = World.Make<CamFollow>("Cam").gameObject;
        m.blue = World.Obj("Blue");
        m.fd = World.Make<FollowDecoy>("CamPathdecoy", f =>
        {
            f.pathLess = Line(-3); f.levels = m.levels; f.homes = m.homes; f.enemyHomes = m.enemy;
            f.scrollWindows = m.windows; f.camPath = m.camPath = World.Obj("CamPath"); f.PlayerPath = m.walker;
            f.cam = m.cam; f.blue = m.blue; f.blockerUI = m.blocker = World.Obj("Blocker", active: false);
            f.playHome = m.playHome = World.Obj("PlayHome", active: false); f.enterHome = m.enterHome = World.Obj("EnterHome", active: false);
        });
        m.pose = Objs("Pose", 30);
        // Pose i sits at (i, 4, 0), and poses 12 to 19 start inactive; entries 10 and 11 are then
        // swapped for the decoy and the walker.
        for (int i = 0; i < 30; i++) { m.pose[i].transform.position = new Vector3(i, 4, 0); if (i >= 12 && i < 20) m.pose[i].SetActive(false); }
        m.pose[10] = m.fd.gameObject; m.pose[11] = m.walker;
        World.Make<RayTest>("PerDecoyBlue", r => r.pose = m.pose);
        m.stories = World.Make<Stories>("Stories", s => s.som = Btns(3).Select(b => b.gameObject).ToArray());
        World.Make<LockedLv>("Lock3", l => { l.level = m.levels[3]; l.enter = m.enter = World.Obj("Enter", active: false); l.locked = m.locked = World.Obj("Locked"); });
        // Build ends after 1.1 s of simulated time, so every test that uses it starts from that
        // point.
        World.Seconds(1.1f);
        return m;
    }

    [Fact]
    public void J01_SplashHidesAndStartButtonLoadsLevels()
    {
        World.New(0);
        Cam();
        var sm = World.Obj("SaveManager");
        var sb = World.Add<ShieldButton>(sm, s => s.audios = sm.AddComponent<AudioSource>());
        var splash = World.Obj("Splash"); var loading = World.Obj("Loading", active: false);
        World.Make<BoxControl>("Box", b => { b.start = At("StartB", "Finish", 2, true); b.splash = splash; b.loadingImage = loading; b.saveManager = sm; });
        // The splash must still show at 2.9 s and be hidden by 3.1 s.
        World.Seconds(2.9f);
        Assert.True(splash.activeSelf);
        World.Seconds(0.2f);
        Assert.False(splash.activeSelf);
        // A click at x = -2 misses StartB, so the scene stays Start and the loading image stays
        // off.
        World.Click(Scr(-2));
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.False(loading.activeSelf);
        // The press lands on a frame without a physics step and must still register.
        Host.FrameTime = 0.01f; // a rendered frame that runs no physics step
        Host.Mouse(Scr(2), true); World.Frames();
        // The press is expected to set resourc, show the loading image and load Levels.
        Assert.True(loading.activeSelf && sb.resourc);
        Assert.Equal("Levels", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J02_SaveManagerSurvivesLoadsAndCopiesDestroyThemselves()
    {
        World.New(0);
        // The first DontDes survives the load to Levels; a copy made afterwards destroys itself,
        // leaving exactly one.
        var a = World.Make<DontDes>("SaveManager");
        Application.LoadLevel("Levels"); World.Frames();
        Assert.True(a != null);
        var b = World.Make<DontDes>("SaveManager");
        World.Frames();
        Assert.True(b == null && a != null);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DontDes>());
    }

    [Fact]
    public void J03_LevelSelectRestoresSavedProgress()
    {
        // Saved data: level 3 unlocked and entry 10 of the BluePeople counts set to 4.
        var lv = new bool[33]; lv[3] = true;
        var people = new int[34]; people[10] = 4;
        var m = Build(() => { ES2.Save(lv, "file.txt?tag=Levels"); ES2.Save(0.22f, "file.txt?tag=perDecoy"); ES2.Save(120, "file.txt?tag=Hero"); ES2.Save(people, "file.txt?tag=BluePeople"); });
        Assert.True(m.levels[3].GetComponent<Button>().interactable);
        Assert.False(m.levels[4].GetComponent<Button>().interactable);
        Assert.True(m.enter.activeSelf && !m.locked.activeSelf);
        // pose[9] is expected to be moved onto pose[2]'s position.
        Assert.Equal(m.pose[2].transform.position, m.pose[9].transform.position);
        Assert.Equal(0.22f, m.fd.perDecoy);
        // With perDecoy saved as 0.22, the path percentage expected is 0.23.
        Assert.Equal(0.23f, m.path.percentage);
        Assert.True(m.pose[13].activeSelf && !m.pose[21].activeSelf);
        // The saved Hero value 120 shows up as stories.i, and resetting it to 0 must survive two
        // frames.
        Assert.Equal(120, m.stories.i);
        m.stories.i = 0; World.Frames(2);
        Assert.Equal(0, m.stories.i);
        World.Send(m.sm, "PeopleCount", new[] { 11, 2 }); // a later wave after the restart keeps the earlier count
        // Entry 10 of BluePeople keeps the restored 4.
        Assert.Equal(4, ES2.LoadArray<int>("file.txt?tag=BluePeople")[10]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J04_MapTapsMoveMarkerOpenScrollsAndStartPath()
    {
        var m = Build();
        Time.timeScale = 0; World.Tap(Scr(-4)); // paused, as with a menu panel open: the marker behind takes no tap
        Assert.True(m.homes.All(h => h.activeSelf) && m.fd.percentage == 0);
        // A tap on Quad2 at x = -4 lifts the walker to y = 4, hides the homes, shows the enemy
        // homes and moves the decoy to x = 2.
        Time.timeScale = 1; World.Tap(Scr(-4));
        Assert.Equal(4f, m.walker.transform.position.y);
        Assert.True(m.homes.All(h => !h.activeSelf) && m.enemy.All(e => e.activeSelf));
        Assert.Equal(2f, m.fd.transform.position.x, 3);
        // YellowW opens scroll window 1 and the blocker, and the blocker is gone 1.2 s later.
        World.Tap(Scr(-2));
        Assert.True(m.windows[1].activeSelf && m.blocker.activeSelf);
        World.Seconds(1.2f);
        Assert.False(m.blocker.activeSelf);
        World.Tap(Scr(0));
        Assert.True(m.windows[0].activeSelf);
        // Tapping Place makes the camera follow blue, hides camPath and, after a second, leaves
        // the walker at x = 2.2 with home 1 and enterHome shown.
        World.Tap(Scr(2));
        Assert.Same(m.blue, m.cam.GetComponent<CamFollow>().target);
        Assert.False(m.camPath.activeSelf);
        World.Seconds(1);
        Assert.Equal(2.2f, m.walker.transform.position.x, 3);
        Assert.True(m.homes[1].activeSelf && !m.enemy[1].activeSelf && m.enterHome.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J04_HeldTouchOpensScrollOnce()
    {
        var m = Build();
        // A touch held for 1.3 s opens the scroll once, and by then the blocker is already hidden.
        Host.Touch(0, Scr(-2)); World.Seconds(1.3f);
        Assert.True(m.windows[1].activeSelf && !m.blocker.activeSelf);
        Host.Release(0); World.Frames(); m.windows[1].SetActive(false);
        // After the release the window is closed by hand, so the following tap has to open it
        // again.
        Host.FrameTime = 0.01f; World.Tap(Scr(-2)); // the tap begins on a frame that runs no physics step
        Assert.True(m.windows[1].activeSelf);
    }

    [Fact]
    public void J05_PlayerPathWalksToPlaceThenShowsHome()
    {
        var m = Build();
        // BluePath is sent first, and the tap on Start at x = 4 then shows playHome instead of
        // enterHome.
        World.Send(m.walker, "BluePath", true);
        World.Tap(Scr(4));
        Assert.True(m.playHome.activeSelf && !m.enterHome.activeSelf);
        // After the tap on Quad4 the walker is between x = 2 and 3.5 at 0.5 s and at 4.6 at 1 s,
        // and only then does home 3 show.
        World.Tap(Scr(-6));
        World.Seconds(0.5f);
        Assert.InRange(m.walker.transform.position.x, 2f, 3.5f);
        Assert.False(m.homes[3].activeSelf);
        World.Seconds(0.5f);
        Assert.Equal(4.6f, m.walker.transform.position.x, 3);
        Assert.True(m.homes[3].activeSelf && !m.enemy[3].activeSelf);
        Assert.True(m.enterHome.activeSelf && !m.playHome.activeSelf);
    }

    [Fact]
    public void J06_HeroLevelSavedFromFurthestLevel()
    {
        // Levels 2 and 10 are unlocked; Hero must not be saved 1.9 s after PlayerLevel appears,
        // and by 2.1 s it must hold 33.
        var lv = new bool[33]; lv[2] = lv[10] = true;
        var m = Build(() => ES2.Save(lv, "file.txt?tag=Levels"));
        World.Make<PlayerLevel>("PlayerLevel", p => p.levels = m.levels);
        World.Seconds(1.9f);
        Assert.False(ES2.Exists("file.txt?tag=Hero"));
        World.Seconds(0.2f);
        Assert.Equal(33, ES2.Load<int>("file.txt?tag=Hero"));
    }

    [Fact]
    public void J07_StoriesUnlockAfterFirstAndThirdAtHundred()
    {
        // Runs with i = 99 and 100: story 1 unlocks once story 0 is interactable, and story 2 only
        // when i is at least 100.
        foreach (int i in new[] { 99, 100 })
        {
            World.New(1);
            var som = Btns(3);
            World.Make<Stories>("Stories", s => { s.som = som.Select(b => b.gameObject).ToArray(); s.i = i; });
            World.Frames(3);
            Assert.False(som[1].interactable);
            som[0].interactable = true; World.Seconds(0.2f);
            Assert.True(som[1].interactable);
            Assert.Equal(i >= 100, som[2].interactable);
        }
    }

    [Fact]
    public void J08_LevelsLoadingSavesDecoyAndLoadsLevel()
    {
        var m = Build();
        // The Quad4 tap moves the decoy first, so the perDecoy saved by LevelsLoading is 0.46.
        World.Tap(Scr(-6));
        var loading = World.Obj("Loading", active: false);
        var menus = World.Make<Menus>("Menus", x => { x.loadingImage = loading; x.perDecoy = m.fd.gameObject; });
        Time.timeScale = 0;
        // LevelsLoading(3) is expected to load scene 5 even with time stopped and to set timeScale
        // back to 1.
        menus.LevelsLoading(3); World.Frames();
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(0.46f, ES2.Load<float>("file.txt?tag=perDecoy"));
        Assert.True(loading.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void J08_LevelSpriteClickLoadsScene()
    {
        World.New(1);
        Cam();
        At("Level0", "Untagged", -2, true); At("Level3", "Untagged", 2, true);
        var loading = World.Obj("Loading", active: false); var saver = World.Obj("Saver", active: false);
        World.Make<LoadOnClick>("Loader", l => { l.loadingImage = loading; l.saver = saver; });
        // Level0 leaves scene 1 with loading off, while Level3 loads scene 4 and shows loading and
        // saver.
        World.Click(Scr(-2));
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(loading.activeSelf);
        World.Click(Scr(2));
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(loading.activeSelf && saver.activeSelf);
    }

    [Fact]
    public void J09_MenuPanelsPauseAndExitPrompt()
    {
        World.New(5);
        var sm = World.Obj("SaveManager");
        World.Add<ShieldButton>(sm, s => s.audios = sm.AddComponent<AudioSource>()); World.Add<SaveManager>(sm);
        var ends = new[] { World.Obj("End1", "ENDW1"), World.Obj("End2", "ENDW2"), World.Obj("End3", "ENDW3") };
        var probe = World.Add<MenusProbe>(ends[1]);
        var p = Objs("P", 6, false); var windows = Objs("W", 2);
        var menus = World.Make<Menus>("Menus", x => { x.panel = p[0]; x.setting = p[1]; x.control = p[2]; x.achieve = p[3]; x.levels = p[4]; x.exit = p[5]; x.scrollWindows = windows; });
        // Each open shows the shared panel p[0] and its own panel with time stopped, and each back
        // hides both and restores time.
        var pairs = new (Action open, Action back)[] { (menus.settingButton, menus.backsettingButton), (menus.controlButton, menus.backcontrolButton), (menus.achieveButton, menus.backachieveButton), (menus.levelsButton, menus.backlevelsButton) };
        for (int i = 0; i < 4; i++)
        {
            pairs[i].open();
            Assert.True(p[0].activeSelf && p[i + 1].activeSelf && Time.timeScale == 0);
            pairs[i].back();
            Assert.True(!p[0].activeSelf && !p[i + 1].activeSelf && Time.timeScale == 1);
        }
        // scrollWindow closes every scroll window and sets timeScale back to 1.
        Time.timeScale = 0; menus.scrollWindow();
        Assert.True(windows.All(w => !w.activeSelf) && Time.timeScale == 1);
        // WorldLevels(2) plus SaveEnablers true is expected to hide End1 and End3 and to send
        // WorldLevelsActivate 2 to End2's probe.
        menus.WorldLevels(2); World.Send(sm, "SaveEnablers", true); World.Frames();
        Assert.True(!ends[0].activeSelf && !ends[2].activeSelf && probe.got.Contains("W2"));
        // Escape is held, but the exit panel stays hidden until the platform reports Android.
        Host.Key(KeyCode.Escape, true); World.Frames();
        Assert.False(p[5].activeSelf);
        Host.SetPlatform(RuntimePlatform.Android); World.Frames();
        Assert.True(p[5].activeSelf && Time.timeScale == 0);
        Host.Key(KeyCode.Escape, false);
        // No hides the exit panel and restores time, and yes requests a quit.
        menus.noExitButton();
        Assert.True(!p[5].activeSelf && Time.timeScale == 1);
        menus.yesExitButton();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void J10_StoryIntroNarratesStepsAndContinues()
    {
        World.New(2);
        World.Add<SaveManager>(World.Obj("SaveManager"));
        // Eleven story objects, of which only 0, 1, 4 and 5 carry Text; T reads the text of one of
        // them.
        var st = Objs("Story", 11, false);
        foreach (int k in new[] { 0, 1, 4, 5 }) st[k].AddComponent<Text>();
        Func<int, string> T = k => st[k].GetComponent<Text>().text;
        var s = World.Make<StoryStart>("Story", x => x.story = st);
        s.Stories();
        Assert.Equal("we've spent years decoding those books,", T(1));
        World.Seconds(3.1f);
        Assert.Equal("to learn how to use TransRoScale powers.", T(1));
        World.Seconds(15);
        Assert.True(T(0) == "i will." && st[4].activeSelf && st[5].activeSelf);
        s.Next();
        Assert.Equal("Where were you?", T(4));
        var ends = new[] { "", "Took away everthing from us.", "I'm wounded,luckily i escaped.", "our things.", "to retrieve remaining things.", "only you can save our people.", "and take control of our land.", "Good luck." };
        // Each Next followed by 16 s ends on the listed line; st[6] stays active except after the
        // last step.
        for (int k = 0; k < 8; k++)
        {
            if (k > 0) s.Next();
            World.Seconds(16);
            Assert.Equal(ends[k], T(4));
            Assert.Equal(k < 7, st[6].activeSelf);
        }
        Assert.True(st[8].activeSelf && st[9].activeSelf);
        // Continue shows st[10], saves Levels[1] as true and loads scene 1.
        s.Continue(); World.Frames();
        Assert.True(st[10].activeSelf && ES2.LoadArray<bool>("file.txt?tag=Levels")[1]);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void J11_StoryEndShowsImagesThenLoads()
    {
        World.New(20);
        var probe = World.Make<MenusProbe>("SaveManager");
        var img = Objs("Img", 21, false);
        img[19].SetActive(true); img[20].SetActive(true);
        // There are 21 images, and only 19 and 20 start active; tt is set to 1.
        var e = World.Make<StoryEnd>("End", x => { x.image = img; x.tt = 1; });
        World.Frames();
        // SaveEnablers true reaches the probe on the first frame, and false follows 0.2 s later.
        Assert.Equal(new[] { "STrue" }, probe.got);
        World.Seconds(0.2f);
        Assert.Equal(new[] { "STrue", "SFalse" }, probe.got);
        World.Seconds(16.3f);
        // At 16.5 s images 1 to 16 are on while 17 and 0 are off; a second later 17, 0 and 18 show
        // and 19 and 20 are hidden.
        Assert.True(img.Skip(1).Take(16).All(g => g.activeSelf) && !img[17].activeSelf && !img[0].activeSelf);
        World.Seconds(1);
        Assert.True(img[17].activeSelf && img[0].activeSelf && img[18].activeSelf && !img[19].activeSelf && !img[20].activeSelf);
        // SaveEnable(7) loads scene 7 on the next frame.
        e.SaveEnable(7); World.Frames();
        Assert.Equal(7, Application.loadedLevel);
    }
}
