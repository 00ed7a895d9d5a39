/*
 * Drives the in-game GUI, the ShieldButton's music and sound handling, and the SaveManager
 * messages through the World and Host helpers, then checks the results. Sb builds a scene holding
 * one SaveManager object that carries an AudioSource and a configured ShieldButton. Gui adds a
 * SaveManager component to that object and a Canvas whose GUIManager has every GameObject field
 * filled by reflection. Each test then calls panel methods or sends messages and advances
 * simulated time with World.Frames or World.Seconds. It asserts active flags, Time.timeScale,
 * label alpha, ES2 values and the loaded scene, and Pulse supplies the true-then-false
 * SaveEnablers pair.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuiTests
{
    /// <summary>A fresh scene with the kept SaveManager object: its audio source and ShieldButton (clips to load).</summary>
    static ShieldButton Sb(int level, bool[] musicE = null)
    {
        // World.New runs before any object is made, so everything below belongs to the scene of
        // that index; J12 calls Gui again after a load and gets a complete new set.
        World.New(level);
        var sm = World.Obj("SaveManager");
        var a = sm.AddComponent<AudioSource>();
        // Without explicit flags the ShieldButton gets true, false, true, false; J17 passes the
        // opposite pattern and expects the onOff labels to mirror it.
        return World.Add<ShieldButton>(sm, s => { s.audios = a; s.resourc = true; s.musicE = musicE ?? new[] { true, false, true, false }; });
    }

    /// <summary>Sb plus SaveManager and the level's Canvas with GUIManager, every panel an object of its field's name.</summary>
    static GUIManager Gui(int level, bool[] musicE = null)
    {
        // The SaveManager component shares the ShieldButton's object, which tests later look up by
        // the name SaveManager.
        Sb(level, musicE).gameObject.AddComponent<SaveManager>();
        return World.Make<GUIManager>("Canvas", g =>
        {
            // Only fields typed exactly GameObject match, and each gets a new object named after
            // the field, so tests can compare g.pause, g.store and the rest by reference; the
            // GameObject[] onOff field does not match and is filled below.
            foreach (var f in typeof(GUIManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                var o = World.Obj(f.Name);
                // Names ending in coins or gems, such as storecoins, get an EnergyBar so Val can
                // read them; without it Val's GetComponent returns null and reading valueCurrent
                // throws.
                if (f.Name.EndsWith("coins") || f.Name.EndsWith("gems")) o.AddComponent<EnergyBar>();
                f.SetValue(g, o);
            }
            // Label order is MOn, MOff, SOn, SOff, and the alpha assertions follow it: {255, 0, 0,
            // 255} means MOn and SOff are visible.
            g.onOff = new[] { "MOn", "MOff", "SOn", "SOff" }.Select(n => World.Label(n).gameObject).ToArray();
        });
    }

    /// <summary>
    /// Compares activeSelf, the object's own flag, so the state of a parent does not change the
    /// result.
    /// </summary>
    static void On(bool want, params GameObject[] gs) => Assert.All(gs, g => Assert.Equal(want, g.activeSelf));

    /// <summary>A level's start as TheEND sends it: SaveEnablers true, false 0.1 s later.</summary>
    static void Pulse(ShieldButton sb, float s = 0.1f)
    {
        // The delay s separates the two sends; J16 passes 1 for its first pulse and the default
        // 0.1 elsewhere.
        World.Send(sb.gameObject, "SaveEnablers", true); World.Seconds(s);
        World.Send(sb.gameObject, "SaveEnablers", false);
    }

    static int Val(GameObject o) => o.GetComponent<EnergyBar>().valueCurrent;

    [Fact]
    public void J12_PausePanelsConfirmAndLoad()
    {
        // Steps through every open, cancel and confirm pair of the pause, dead and enemy-lost
        // panels, then both load paths: retry reloads scene 3 and home loads Levels.
        var g = Gui(3);
        // PeopleMoveS is present so the test can see pausing clear its movement flag and resuming
        // set it again.
        var people = World.Make<PeopleMoveS>("PeopleMoveS");
        World.Frames();
        g.PauseButton();
        On(true, g.pause); Assert.Equal(0f, Time.timeScale); Assert.False(people.movement);
        g.ResumeConfirm();
        On(false, g.pause); Assert.Equal(1f, Time.timeScale); Assert.True(people.movement);
        // Retry opens ReloadCon over pause, and noConfirm returns to pause with ReloadCon hidden.
        g.PauseButton(); g.RetryConfirm();
        On(true, g.ReloadCon); On(false, g.pause);
        g.noConfirm();
        On(false, g.ReloadCon); On(true, g.pause);
        // Each confirm on the dead and enemy-lost panels hides its parent panel, and each matching
        // no restores that parent.
        g.HomeDeadConfirm(); On(true, g.HDead); On(false, g.Dead);
        g.noHomeDeadConfirm(); On(false, g.HDead); On(true, g.Dead);
        g.ReloadDeadConfirm(); On(true, g.RDead); On(false, g.Dead);
        g.HomeEnemyLConfirm(); On(true, g.HEnemyL); On(false, g.EnemyL);
        g.noHomeEnemyLConfirm(); On(false, g.HEnemyL); On(true, g.EnemyL);
        g.ReloadEnemyLConfirm(); On(true, g.REnemyL); On(false, g.EnemyL);
        g.ResumeEnemyLConfirm(); On(false, g.EnemyL);
        // Right after yes the decoy image is shown and time runs again, but the load only shows
        // after further frames, when g has been destroyed; Unity's == null is true for destroyed
        // objects.
        g.yesReloadConfirm();
        On(true, g.decoyImage); Assert.Equal(1f, Time.timeScale);
        World.Frames();
        Assert.True(g == null); Assert.Equal(3, Application.loadedLevel);

        // A new GUI is needed because the reload destroyed the previous one together with its
        // panels.
        g = Gui(3);
        World.Frames();
        g.PauseButton(); g.HomeConfirm();
        On(true, g.HomeCon); On(false, g.pause);
        g.noConfirm(); On(false, g.HomeCon); On(true, g.pause);
        // Unlike retry, yes on the home prompt goes to the scene named Levels.
        g.HomeConfirm(); g.yesHomeConfirm();
        On(true, g.decoyImage); Assert.Equal(1f, Time.timeScale);
        World.Frames();
        Assert.True(g == null); Assert.Equal("Levels", Application.loadedLevelName);
        // No error may be logged across both loads.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J13_StoreCopiesCoinsAndGems()
    {
        var g = Gui(3);
        // The values are set before the store opens; storeConfirm is expected to copy them into
        // storecoins and storegems.
        g.coins.GetComponent<EnergyBar>().valueCurrent = 120;
        g.gems.GetComponent<EnergyBar>().valueCurrent = 7;
        World.Frames();
        g.PauseButton(); g.storeConfirm();
        Assert.Equal(120, Val(g.storecoins)); Assert.Equal(7, Val(g.storegems));
        On(true, g.store); On(false, g.pause);
        g.backToPauseConfirm();
        On(false, g.store); On(true, g.pause);
    }

    [Fact]
    public void J14_ShieldToggleHidesThenShowsAfterOneSecond()
    {
        var g = Gui(3);
        World.Frames();
        // The first press hides SButton and Sphere; the second press comes 1.1 s later, just past
        // one second, and is expected to show them again.
        g.ShieldButton();
        On(false, g.SButton, g.Sphere);
        World.Seconds(1.1f);
        g.ShieldButton();
        On(true, g.SButton, g.Sphere);
    }

    [Fact]
    public void J15_SwitchesSwapLabelsSaveAndReload()
    {
        var g = Gui(5);
        // This ShieldButton is the one Sb placed on the SaveManager object.
        var sb = GameObject.Find("SaveManager").GetComponent<ShieldButton>();
        World.Frames();
        // After MusicOff and soundOff the labels read 0, 255, 0, 255 (MOff and SOff shown), and
        // the Music tag holds false, true, false, true.
        g.MusicOff(); g.soundOff(); World.Frames();
        Assert.Equal(new[] { 0f, 255f, 0f, 255f }, g.onOff.Select(o => o.GetComponent<Text>().color.a));
        Assert.Equal(new[] { false, true, false, true }, ES2.LoadArray<bool>("file.txt?tag=Music"));
        // laserfire follows the sound switch: false after soundOff and true again after soundOn.
        Assert.False(sb.laserfire);
        g.soundOn(); World.Frames();
        Assert.True(sb.laserfire);
        // No frame runs between these calls and the check, so the labels are expected to change in
        // the same call.
        g.MusicOn(); g.soundOff();
        Assert.Equal(new[] { 255f, 0f, 0f, 255f }, g.onOff.Select(o => o.GetComponent<Text>().color.a));
        // A ShieldButton made after the switches reads the saved flags as true, false, false,
        // true, with laserfire false to match sound off.
        var next = World.Add<ShieldButton>(World.Obj("Next"), s => s.audios = s.gameObject.AddComponent<AudioSource>());
        Assert.Equal(new[] { true, false, false, true }, next.musicE);
        Assert.False(next.laserfire);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J16_MusicFadesToTheSceneTrack()
    {
        var sb = Sb(1);
        var a = sb.audios;
        // The first pulse holds SaveEnablers true for 1 s, and the nine seconds that follow give
        // the fade time to finish before the clip is checked.
        Pulse(sb, 1);
        World.Seconds(9);
        Assert.Equal("level", a.clip.name);
        Assert.True(a.volume == 1 && a.loop && a.isPlaying);

        // The same sb and AudioSource are reused after Host.SetLevel; scene 3 expects the attack
        // clip at full volume without looping.
        Host.SetLevel(3); Pulse(sb); World.Seconds(9);
        Assert.Equal("attack", a.clip.name);
        Assert.True(a.volume == 1 && !a.loop && a.isPlaying);

        // Scene 11 has a MultipleFire on an object named Blue tagged Player, and the clip expected
        // there is music.
        Host.SetLevel(11); World.Make<MultipleFire>("Blue", null, "Player");
        Pulse(sb); World.Seconds(9);
        Assert.Equal("music", a.clip.name);
        Assert.True(a.isPlaying); // Blue's MultipleFire got Mus and asks for music again
        // The attackMusic and Music messages are each checked after one frame, with no fade wait.
        World.Send(sb.gameObject, "attackMusic", true); World.Frames();
        Assert.Equal("attack", a.clip.name);
        World.Send(sb.gameObject, "Music", true); World.Frames();
        Assert.Equal("music", a.clip.name);
        // With the first MusicEnabler flag false, OnlyMusic stops playback; with it true,
        // OnlyMusic brings the music clip back.
        World.Send(sb.gameObject, "MusicEnabler", new[] { false, true, true, false });
        World.Send(sb.gameObject, "OnlyMusic", true); World.Frames();
        Assert.False(a.isPlaying);
        World.Send(sb.gameObject, "MusicEnabler", new[] { true, false, true, false });
        World.Send(sb.gameObject, "OnlyMusic", true); World.Seconds(9); // on again: one fade-out, then the track
        Assert.True(a.isPlaying && a.clip.name == "music");
        Assert.Empty(Host.Errors);

        // Sb(2) builds a new scene, and its second ShieldButton is expected at volume 1 after
        // OnlyMusic.
        var sb2 = Sb(2); // music switched on in scene 2: its own track fades back in
        World.Send(sb2.gameObject, "OnlyMusic", true); World.Seconds(9);
        Assert.Equal(1, sb2.audios.volume);
    }

    [Fact]
    public void J16_Scenes10And20PlayAttackTracks()
    {
        foreach (int level in new[] { 10, 20 })
        {
            // Each pass builds a fresh scene of that index, so nothing carries over from scene 10
            // to scene 20.
            var sb = Sb(level);
            Pulse(sb); World.Seconds(9);
            Assert.Equal("attack", sb.audios.clip.name);
        }
    }

    [Fact]
    public void J17_SavedProgressComesBackInWorldLevel()
    {
        var g = Gui(12, new[] { false, true, false, true });
        var sm = GameObject.Find("SaveManager");
        // Each pair is a message name and its argument; the ES2 tags can differ from the message
        // names, as PerDecoy is stored under perDecoy.
        foreach (var (m, v) in new (string, object)[] { ("CoinsNumber", 40), ("DiamonsNumber", 5), ("ScoreNumber", 900),
            ("HeroNumber", 7), ("LevelsUnlockNumber", 4), ("LightBlues", 6), ("PerDecoy", 0.5f),
            ("StoreSlots", new bool[20]), ("PeopleCount", new[] { 9, 3 }), ("WorldLevels", 2) })
            World.Send(sm, m, v);
        // LevelsUnlockNumber 4 is expected to set index 4 of the saved Levels array.
        Assert.True(ES2.LoadArray<bool>("file.txt?tag=Levels")[4]);
        Assert.Equal(6, ES2.Load<int>("file.txt?tag=LightBlues"));
        Assert.Equal(0.5f, ES2.Load<float>("file.txt?tag=perDecoy"));

        // The four bars are made after the messages, and within 0.2 s they must show 40, 5, 900
        // and 7 in that order.
        var bars = new[] { "Coins", "Diamond", "ScoreManager", "HeroLevel" }.Select(n => World.Bar(n).gameObject).ToArray();
        var end1 = World.Obj("End1", "ENDW1");
        var end3 = World.Obj("End3", "ENDW3");
        // All the wave objects start inactive; after PeopleCount {9, 3}, W2 and two of the three
        // W1 objects are expected on.
        var wave1 = Enumerable.Range(0, 3).Select(i => World.Obj("W1", active: false)).ToArray();
        var wave2 = World.Obj("W2", active: false);
        var slots = Enumerable.Range(0, 20).Select(i => World.Obj("Slot" + i)).ToArray();
        World.Add<TheENDW>(World.Obj("End2", "ENDW2"), e =>
        {
            e.level = 10; e.blue = World.Obj("Blue", "Player");
            e.enemyS1 = wave1; e.enemyS2 = new[] { wave2 }; e.storeSlots = slots;
        });
        World.Seconds(0.2f);
        Assert.Equal(new[] { 40, 5, 900, 7 }, bars.Select(Val));
        Assert.Equal(new[] { 0f, 255f, 0f, 255f }, g.onOff.Select(o => o.GetComponent<Text>().color.a));
        On(false, end1, end3);
        On(true, wave2, wave1[0], wave1[1]); On(false, wave1[2]); // wave 2 and 3 - 1 rescued people
        // StoreSlots was sent as new bool[20], all false, and every one of the twenty slots is
        // expected inactive.
        On(false, slots);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J17_RestoresOnlyWhileEnabledAndNotInScene20()
    {
        // In scene 20 the sent coins stay unrestored, even once SaveEnablers is true.
        Gui(20);
        var sm = GameObject.Find("SaveManager");
        World.Send(sm, "CoinsNumber", 40);
        var coins = World.Bar("Coins");
        World.Frames();
        Assert.Equal(0, coins.valueCurrent);
        World.Send(sm, "SaveEnablers", true); World.Frames();
        Assert.Equal(0, coins.valueCurrent);
        // With saving still enabled, changing the scene to 5 lets the value 40 arrive.
        Host.SetLevel(5); World.Frames();
        Assert.Equal(40, coins.valueCurrent);
        // Once SaveEnablers is false, a value set by hand is no longer overwritten.
        World.Send(sm, "SaveEnablers", false); coins.valueCurrent = 1; World.Frames();
        Assert.Equal(1, coins.valueCurrent);
    }
}
