// The start: plays one side-on level through the game's own scripts, doing the host's part
// (the scene's objects and inspector fields, touches, frames).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static UnityEngine.Host; // Obj: an object as the scene holds it; Add: a script woken after its fields are set

public static class Program
{
    /// <summary>
    /// Creates an untagged object, placed under parent when one is given, and returns its EnergyBar
    /// so that a test can read valueCurrent.
    /// </summary>
    static EnergyBar Bar(string name, GameObject parent = null) => Add<EnergyBar>(Obj(name, "Untagged", parent));

    static T Box<T>(T c, Vector3 pos, Vector3 size, bool trigger = false) where T : Component
    {
        c.transform.position = pos;
        var box = c.gameObject.AddComponent<BoxCollider>();
        box.size = size; box.isTrigger = trigger;
        return c;
    }

    static JoystickCircle Stick(string name, Rect area) => Add<JoystickCircle>(Obj(name), j =>
    {
        j.guiThumbArea = Obj(name + "Area").AddComponent<GUITexture>();
        j.guiThumbFinger = Obj(name + "Finger").AddComponent<GUITexture>();
        j.areaAvailableRatio = area;
        j.radiusThumbAreaRatio = 0.1f;
    });

    static int failures;
    /// <summary>
    /// Every step is printed as ok or FAIL; a failure adds to failures, which makes Main return 1
    /// instead of 0.
    /// </summary>
    static void Say(string step, bool ok, string result)
    {
        Console.WriteLine((ok ? "ok   " : "FAIL ") + step + ": " + result);
        if (!ok) failures++;
    }

    public static int Main()
    {
        // A fresh save folder; scene 4 ("Level4") is the side-on level 2 (Menus loads level n as scene n + 2).
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Host.Scenes = new List<string> { "Start", "Levels" };
        // i runs from 2 to 20 after the two menu scenes, so each "LevelN" sits at index N.
        for (int i = 2; i <= 20; i++) Host.Scenes.Add("Level" + i);
        Host.SetLevel(4);

        // The scene.
        var save = Obj("SaveManager");
        // The object stays inactive while its components are added, so their Awake runs on
        // SetActive(true) only after ShieldButton.audios has been set.
        save.SetActive(false);
        var audio = save.AddComponent<AudioSource>();
        save.AddComponent<SaveManager>();
        save.AddComponent<ShieldButton>().audios = audio;
        save.AddComponent<DontDes>();
        save.SetActive(true);

        EnergyBar coins = Bar("Coins"), score = Bar("ScoreManager");
        Bar("Diamond"); Bar("HeroLevel");
        score.gameObject.AddComponent<ScoreManager>();
        Bar("Trans").valueCurrent = 1000;
        Bar("Ro").valueCurrent = 1000;

        var prefabs = new List<Transform>();
        foreach (string p in new[] { "ExplosionBig_Low", "DeadSound", "Coin", "BlueGem" })
            prefabs.Add(Obj(p, "Untagged", null, false).transform);
        Add<SpawnPool>(Obj("Lasers"), s => { s.poolName = "Lasers"; s.prefabList = prefabs; });

        Obj("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        JoystickCircle left = Stick("JoystickLeft", new Rect(0, 0, 0.5f, 1));
        JoystickCircle right = Stick("JoystickRight", new Rect(0.5f, 0, 0.5f, 1));

        var blue = Obj("Blue", "Player");
        // Y and Z positions and all rotation are frozen, so Blue can move only along x.
        Add<Rigidbody>(blue, r => { r.mass = 1; r.drag = 2; r.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation; });
        Box(Add<same>(blue, s => { s.joystickLeft = left; s.moveSpeed = 200; s.coinGem = blue; }), Vector3.zero, Vector3.one);
        blue.AddComponent<MultipleFire>(); // Blue's battle zone, receives Checker
        var shooter = Add<Shooter>(Obj("Shooter", "Untagged", blue), s => s.joystickRight = right);
        shooter.transform.localPosition = new Vector3(0, 0.5f, 0);
        var launcher = Add<WeaponLauncher>(Obj("Launcher", "Untagged", shooter.gameObject), w => w.Damage = 10);
        launcher.transform.localRotation = Quaternion.Euler(-90, 0, 0); // fires along the shooter's up

        // The enemy stands at (4, 5, 0), above and to the right of Blue, with 100 HP; its Effect
        // is the first prefab, ExplosionBig_Low.
        var enemy = Box(Add<DamageManagerForW>(Obj("Enemy", "Enemy"), d => { d.HP = 100; d.Effect = prefabs[0].gameObject; }),
            new Vector3(4, 5, 0), Vector3.one);
        var coin = Box(Add<CoinAnim>(Obj("Coin", "Coin"), c => c.HitSound = new[] { new AudioClip(), new AudioClip(), new AudioClip() }),
            new Vector3(5, 0, 0), Vector3.one);

        var canvas = Obj("Canvas");
        var endUI = Obj("EndUI", "Untagged", canvas, false);
        var store = Obj("Store", "Untagged", canvas, false);
        var slots = new GameObject[20];
        for (int i = 0; i < 20; i++) slots[i] = Obj("Slot" + i, "Untagged", store, false);
        EnergyBar rCoins = Bar("ResultCoins", endUI), rGems = Bar("ResultGems", endUI), rScore = Bar("ResultScore", endUI), rHero = Bar("ResultHero", endUI);
        Add<GUIManager>(canvas);
        // The level end is a trigger box 4 units tall and deep at x = 8, past the coin at x = 5,
        // so walking right reaches the coin first.
        Box(Add<TheEND>(Obj("TheEND"), t =>
        {
            t.endUI = endUI; t.enemyLeftUI = Obj("EnemyLeftUI", "Untagged", canvas, false); t.dead = Obj("DeadUI", "Untagged", canvas, false);
            t.blue = blue; t.coins = rCoins.gameObject; t.diamonds = rGems.gameObject; t.score = rScore.gameObject; t.heroXP = rHero.gameObject;
            t.store = store; t.storeSlots = slots; t.level = 3; // unlocks the next level's button
        }), new Vector3(8, 0, 0), new Vector3(1, 4, 4), true);
        Host.Step();

        // 1. Touch-drag the left stick right for a second.
        Host.Touch(0, new Vector2(200, 300)); Host.Step();
        Host.Touch(0, new Vector2(300, 300)); Host.Run(1);
        float angle = left.outputAngleRad;
        Host.Release(0); Host.Step(2);
        float x1 = blue.transform.position.x;
        // The walk passes only if the angle is within 0.01 of π/2 (about 1.5708) and Blue has
        // moved more than 0.5 to the right after the release.
        Say("walk", x1 > 0.5f && Math.Abs(angle - Mathf.PI / 2) < 0.01f, $"stick angle {angle:F2} rad, Blue moved right to x = {x1:F2}");

        // 2. Aim the right stick at the enemy until it falls.
        Vector2 pad = new Vector2(800, 300);
        Host.Touch(1, pad); Host.Step();
        var hps = new List<int>();
        // The loop stops once the enemy is destroyed or after 100 frames. Each frame it records
        // the HP and steers the stick 80 px from the pad toward the enemy, measured from the
        // shooter, which sits 0.5 above Blue.
        while (enemy != null && hps.Count < 100)
        {
            hps.Add(enemy.HP);
            Vector3 d = (enemy.transform.position - shooter.transform.position).normalized;
            Host.Touch(1, pad + new Vector2(d.x, d.y) * 80); Host.Step();
        }
        Host.Release(1); Host.Step(2);
        // The shoot passes only if the enemy is gone and the score is exactly 100.
        Say("shoot", enemy == null && score.valueCurrent == 100, $"enemy HP {string.Join(" ", hps)}, then {(enemy == null ? "fell" : "still standing")}; score {score.valueCurrent}");

        // 3. Walk into the coin, 4. walk on to the level end (the stick held right).
        Host.Touch(0, new Vector2(200, 300)); Host.Step();
        Host.Touch(0, new Vector2(300, 300));
        // Each loop is capped at 300 frames: the first ends when Coins changes and the second when
        // the end UI turns active.
        for (int i = 0; i < 300 && coins.valueCurrent == 0; i++) Host.Step();
        Say("coin", coins.valueCurrent == 1, $"Coins {coins.valueCurrent}, Blue at x = {blue.transform.position.x:F2}, coin {(coin == null ? "gone" : "still there")}");
        for (int i = 0; i < 300 && !endUI.activeSelf; i++) Host.Step();
        Host.Release(0); Host.Run(0.2f);
        // The Hero tag is taken as the sign that anything was saved; without it the line reads
        // "nothing" and the end check fails.
        string saved = !ES2.Exists("file.txt?tag=Hero") ? "nothing" : $"Levels[3] {ES2.LoadArray<bool>("file.txt?tag=Levels")[3]}, " +
            $"Coins {ES2.Load<int>("file.txt?tag=Coins")}, Diamonds {ES2.Load<int>("file.txt?tag=Diamonds")}, Score {ES2.Load<int>("file.txt?tag=Score")}, " +
            $"Hero {ES2.Load<int>("file.txt?tag=Hero")}, Store {ES2.LoadArray<bool>("file.txt?tag=Store").Length} slots";
        Say("end", endUI.activeSelf && saved == "Levels[3] True, Coins 1, Diamonds 0, Score 100, Hero 3, Store 20 slots",
            $"Blue at x = {blue.transform.position.x:F2}, results shown {endUI.activeSelf} (coins {rCoins.valueCurrent}, gems {rGems.valueCurrent}, " +
            $"score {rScore.valueCurrent}, hero {rHero.valueCurrent}); saved by ES2: {saved}");

        foreach (string e in Host.Errors) Console.WriteLine("error: " + e);
        Say("no script errors", Host.Errors.Count == 0, Host.Errors.Count + " logged");
        // The exit code is 0 only when every Say passed, the script-error check included.
        return failures == 0 ? 0 : 1;
    }
}
