// Pickups, health and fights (J34-J43).
using System.Linq;
using AIBehavior;
using UnityEngine;
using Xunit;
using static World;

/// <summary>The weapon system of a unit: hits its target in Update (test stand-in).</summary>
public class FightsShot : MonoBehaviour
{
    public GameObject at;
    /// <summary>
    /// Sends 1000 damage every frame while the target exists; once it is destroyed, the Unity null
    /// check stops the messages.
    /// </summary>
    void Update() { if (at) at.SendMessage("ApplyDamageSpecific", 1000); }
}

/// <summary>A script beside MFT that takes the lists it hands on.</summary>
public class FightsLists : MonoBehaviour
{
    /// <summary>
    /// -1 marks a list that never arrived.
    /// </summary>
    public int players = -1, enemies = -1;
    void Playerin(GameObject[] p) => players = p.Length;
    void Enemyin(GameObject[] e) => enemies = e.Length;
}

public class FightsTests
{
    /// <summary>
    /// Every body sits on z 0, so positions need only x and sometimes y.
    /// </summary>
    static Vector3 X(float x, float y = 0) => new Vector3(x, y, 0);
    /// <summary>
    /// Finds the named bar object and reads its EnergyBar value; a missing name fails the test.
    /// </summary>
    static int V(string bar) => GameObject.Find(bar).GetComponent<EnergyBar>().valueCurrent;
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    /// <summary>
    /// Spawns the named prefab from the pool at x on the axis.
    /// </summary>
    static Transform Spawn(SpawnPool p, string n, float x) => p.Spawn(p.prefabs[n], X(x), Quaternion.identity);

    /// <summary>A level: SaveManager (sounds on), main camera, Diamond/Coins/ScoreManager bars, the "Lasers" pool.</summary>
    static SpawnPool Level(bool music = false)
    {
        New(12);
        // The music flag is written to both resourc and musicE[0].
        Make<ShieldButton>("SaveManager", s => { s.audios = Make<AudioSource>("Audio"); s.resourc = s.musicE[0] = music; });
        Make<Camera>("Cam", tag: "MainCamera");
        Bar("Diamond"); Bar("Coins");
        // The ScoreManager bar also gets a ScoreManager script.
        Add<ScoreManager>(Bar("ScoreManager").gameObject);
        return Make<SpawnPool>("Pool", p =>
        {
            p.poolName = "Lasers";
            // Prefabs are added inactive. Count later counts the "Gems" and "Coin" tags; the
            // explosion and the dead sound have no tag.
            foreach (var (n, t) in new[] { ("BlueGem", "Gems"), ("Coin", "Coin"), ("ExplosionBig_Low", ""), ("DeadSound", "") })
                p.prefabList.Add(Obj(n, t, active: false).transform);
        });
    }

    static GameObject Body(string name, string tag, float x, bool rb = false, float size = 1, bool trigger = false)
    {
        var go = Obj(name, tag);
        go.transform.position = X(x);
        var c = go.AddComponent<BoxCollider>();
        c.isTrigger = trigger; c.size = Vector3.one * size;
        // An optional rigidbody with gravity off, so bodies stay where they are placed.
        if (rb) go.AddComponent<Rigidbody>().useGravity = false;
        return go;
    }

    /// <summary>Blue, the hero, with the MultipleFire that takes Checker.</summary>
    static GameObject Blue(float x = 0)
    {
        var b = Body("Blue", "Player", x, true);
        b.AddComponent<MultipleFire>();
        return b;
    }

    /// <summary>Gem and coin prefabs get a pickup script T and a collider.</summary>
    static void Pickups<T>(SpawnPool pool, bool trigger, System.Action<T> set = null) where T : Component
    {
        // Take(2) picks BlueGem and Coin, the first two prefabs added in Level.
        foreach (Transform p in pool.prefabList.Take(2))
        {
            T c = p.gameObject.AddComponent<T>();
            set?.Invoke(c);
            p.gameObject.AddComponent<BoxCollider>().isTrigger = trigger;
        }
    }

    [Fact]
    public void J34_PlayerTakesGemAndCoinBackToPool()
    {
        var pool = Level();
        Make<SpawnCall>("Diamonds", s => s.HitSound = new AudioClip[2]);
        Pickups<GemsCollector>(pool, true);
        var gem = Spawn(pool, "BlueGem", 5);
        var coin = Spawn(pool, "Coin", 5);
        Blue(5);
        Frames();
        Assert.Equal(1, V("Diamond"));
        Assert.Equal(1, V("Coins"));
        // The pickups are deactivated, not destroyed.
        Assert.False(gem.gameObject.activeSelf || coin.gameObject.activeSelf);
        // The next BlueGem spawn returns the same transform, which shows the gem went back to the
        // pool.
        Assert.Same(gem, Spawn(pool, "BlueGem", 0));
        // Host.Errors must stay empty: no logged errors or exceptions during the scene.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J34_EnemyOnlyRemovesGemsAndCoins_KeyAndItemForPlayer()
    {
        var pool = Level();
        Make<SpawnCall>("Diamonds", s => s.HitSound = new AudioClip[2]);
        // The AntiG activator's bar is read later as "AGBar".
        Make<AntiG>("AGActivator", a => { a.aG = Obj("AG", active: false); a.UiagChild = Bar("AGBar").gameObject; });
        Pickups<GemsCollector>(pool, true);
        var gem = Spawn(pool, "BlueGem", 5);
        var coin = Spawn(pool, "Coin", 5);
        var key = Body("Key", "Key", 5, trigger: true);
        key.AddComponent<GemsCollector>();
        var chest = Obj("Chest");
        Body("Item", "Item", 5, trigger: true).transform.SetParent(chest.transform);
        chest.GetComponentInChildren<BoxCollider>().gameObject.AddComponent<GemsCollector>();
        // The orc stands at 5, touching every pickup before Blue exists.
        Body("Orc", "Enemy", 5, true);
        Frames();
        // The enemy removes the gem and the coin but leaves the key and the chest.
        Assert.False(gem.gameObject.activeSelf || coin.gameObject.activeSelf);
        Assert.True(key && chest);
        Blue(5);
        Frames(2);
        // When Blue arrives, the key and the chest (the item's parent) are expected to be
        // destroyed.
        Assert.False(key || chest);
        Assert.Equal(0, V("Diamond") + V("Coins"));
        // Diamond and Coins stay 0 because the enemy took those pickups; AGBar reads 1100 after
        // Blue's pickups.
        Assert.Equal(1100, V("AGBar"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J35_ContactPickupsCountAndScore_EnemyOnlyRemoves()
    {
        var pool = Level();
        // Non-trigger colliders, so these pickups react on contact, not on trigger entry.
        Pickups<CoinAnim>(pool, false, c => c.HitSound = new AudioClip[3]);
        Blue(5);
        Body("Orc", "Enemy", 20, true);
        var gem = Spawn(pool, "BlueGem", 5);
        var coin = Spawn(pool, "Coin", 5);
        // The second gem and coin sit at 20 with the orc, away from Blue.
        var gem2 = Spawn(pool, "BlueGem", 20);
        var coin2 = Spawn(pool, "Coin", 20);
        // An untagged "Book" with the same pickup script.
        var book = Body("Book", "", 5);
        book.AddComponent<CoinAnim>().HitSound = new AudioClip[3];
        Frames();
        Assert.Equal(1, V("Diamond"));
        Assert.Equal(1, V("Coins"));
        // Blue's pickups put 1000 on the score.
        Assert.Equal(1000, V("ScoreManager"));
        // The coin and the book are destroyed, while the gems and the enemy-taken coin are only
        // deactivated.
        Assert.False(coin || book);
        Assert.False(gem.gameObject.activeSelf || gem2.gameObject.activeSelf || coin2.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J36_HolyHealsOnceAndPowerPickupsFillBars()
    {
        Level();
        Blue();
        Add<PlayerHealth>(Bar("PlayerHealth", 100).gameObject, h => h.HitSound = new AudioClip[1]);
        Add<TransHInc>(Bar("Trans").gameObject, h => h.HitSound = new AudioClip[1]);
        Add<RoHInc>(Bar("Ro").gameObject, h => h.HitSound = new AudioClip[1]);
        Add<ScaleHInc>(Bar("Scale").gameObject, h => h.HitSound = new AudioClip[1]);
        // Each round adds one trigger pickup per tag at Blue's spot and runs three frames.
        void Round<T>() where T : Component
        {
            foreach (string t in new[] { "Holy", "Trans", "Ro", "Scale" })
                Body(t + "Up", t, 0, trigger: true).AddComponent<T>();
            Frames(3);
        }
        Round<IncreaseHealth>();
        // Health goes 100 to 120, and each power bar gets 1000.
        Assert.Equal(120, V("PlayerHealth"));
        Assert.Equal(new[] { 1000, 1000, 1000 }, new[] { V("Trans"), V("Ro"), V("Scale") });
        // HolyUp stays after healing, while the three power pickups are removed.
        Assert.NotNull(GameObject.Find("HolyUp"));
        Assert.Null(GameObject.Find("TransUp") ?? GameObject.Find("RoUp") ?? GameObject.Find("ScaleUp"));
        Round<IHealthL3>();
        // In round two, health rises only 20 more (to 140) even though the first HolyUp is still
        // present; the power bars reach 2000.
        Assert.Equal(140, V("PlayerHealth"));
        Assert.Equal(new[] { 2000, 2000, 2000 }, new[] { V("Trans"), V("Ro"), V("Scale") });
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J37_DamageLowersBarAndKillsPlayerAtZero()
    {
        Level();
        // The companion is tagged Player and created first, so a tag search finds it before Blue;
        // only Blue may die.
        var mate = Obj("Mate", "Player"); // a companion, found first by a tag search
        var blue = Blue();
        var ph = Bar("PlayerHealth", 100).gameObject;
        Add<PlayerHealth>(ph, p => p.HitSound = new AudioClip[1]);
        // 19 hits leave 5: 100 − 19 × 5, so each ApplyDamages of 7 takes 5 off.
        for (int i = 0; i < 19; i++) Send(ph, "ApplyDamages", 7);
        Frames();
        Assert.Equal(5, V("PlayerHealth"));
        Assert.True(blue);
        Send(ph, "ApplyDamages", 7);
        Frames();
        Assert.Equal(0, V("PlayerHealth"));
        // The hit that reaches 0 destroys Blue, and the companion survives.
        Assert.False(blue);
        Assert.True(mate);
        blue = Blue();
        Send(ph, "ApplyHealth", 2); Send(ph, "ApplyDamages", 7); // 2 - 5 steps past 0
        Frames();
        Assert.False(blue);

        blue = Blue();
        var w = Bar("HealthW", 10).gameObject;
        // The "W" health component on a bar starting at 10.
        Add<PlayerHealthForW>(w);
        Frames();
        Send(w, "ApplyDamages", 7); Send(w, "ApplyDamages", 7); // 10 - 14 steps past 0
        Frames();
        // At -4, one step below zero, Blue is still alive.
        Assert.True(blue);
        Send(w, "ApplyDamages", 7);
        Frames();
        // The next hit reaches -11 and removes Blue; the bar keeps -11 rather than stopping at 0.
        Assert.False(blue);
        Assert.Equal(-11, V("HealthW"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J38_ShotEnemyExplodesScoresAndIsRemoved()
    {
        Level();
        Blue(-10);
        var gun = Make<WeaponLauncher>("Gun", w => w.Damage = 60);
        // Yaw 90 points the launcher along +x at the orc, 15 away.
        gun.transform.rotation = Quaternion.Euler(0, 90, 0);
        var orc = Body("Orc", "Enemy", 5);
        var dm = Add<DamageManagerForW>(orc, d => d.Effect = orc);
        gun.Shoot();
        Frames();
        // One 60-point shot leaves 40, so HP starts at 100.
        Assert.Equal(40, dm.HP);
        Assert.True(orc);
        gun.Shoot();
        Frames();
        Assert.False(orc);
        Assert.Equal(100, V("ScoreManager"));
        // The explosion clone appears at the orc's position.
        Assert.Equal(X(5), GameObject.Find("ExplosionBig_Low(Clone)").transform.position);
        Assert.NotNull(GameObject.Find("DeadSound(Clone)"));
        // Within a second, both clones are gone.
        Seconds(1);
        Assert.Null(GameObject.Find("ExplosionBig_Low(Clone)") ?? GameObject.Find("DeadSound(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J38_CrateScoresFifty_SphereStaysAndDiesOnce()
    {
        Level();
        Blue();
        var crate = Obj("Crate", "Crate");
        Add<DamageManagerForW>(crate);
        var sphere = Obj("Sphere", "Enemy");
        Add<DamageManagerForW>(sphere, d => d.HP = 20); // the first hit lands on exactly 0
        Send(crate, "ApplyDamageSpecific", 100);
        Frames();
        // A crate is destroyed for 50 points with no explosion.
        Assert.False(crate);
        Assert.Equal(50, V("ScoreManager"));
        Assert.Null(GameObject.Find("ExplosionBig_Low(Clone)"));
        // HP 20 reaches exactly 0 on the first hit.
        Send(sphere, "ApplyDamageSpecific", 20);
        Send(sphere, "ApplyDamageSpecific", 20);
        Frames();
        // The sphere is not destroyed, and the second hit adds no score: 50 + 100 = 150.
        Assert.True(sphere);
        Assert.Equal(150, V("ScoreManager"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J39_ShieldFollowsBlueMirrorsHpAndResetsWhenBroken()
    {
        Level();
        var blue = Blue(3);
        var gui = Add<GUIManager>(Obj("Canvas"), g => { g.on = true; g.off = false; });
        var ui = Bar("ShieldUI").gameObject;
        var button = Obj("SButton");
        // Btn makes the buy buttons, starting non-interactable.
        var coins = Btn("ShieldCoins", false);
        var gems = Btn("ShieldGems", false);
        var sphere = Obj("Sphere");
        var dm = Add<DamageManagerForW>(sphere, d => d.HP = 300);
        Add<ShieldOfPeople>(sphere, s =>
        {
            s.blue = blue; s.canvasUI = gui.gameObject; s.shieldUI = ui; s.shieldButton = button;
            s.shieldCoins = coins.gameObject; s.shieldGems = gems.gameObject;
        });
        Frames();
        // The shield sphere moves onto Blue at x 3.
        Assert.Equal(X(3), sphere.transform.position);
        // ShieldUI mirrors the sphere's 300 HP.
        Assert.Equal(300, V("ShieldUI"));
        Send(sphere, "ApplyDamageSpecific", 300);
        Frames();
        // Breaking the shield resets its HP to 1000, makes both buy buttons interactable, flips
        // the GUI flags, and hides the sphere, its UI and its button.
        Assert.Equal(1000, dm.HP);
        Assert.True(coins.interactable && gems.interactable && gui.off);
        Assert.False(sphere.activeSelf || ui.activeSelf || button.activeSelf || gui.on);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J40_SphereKillsEnemyIn2s_EdgeSortsWhatTouchesIt()
    {
        var pool = Level();
        var blue = Blue(-20);
        // A 4-unit trigger at the origin covers the orc at x 1.
        Body("Sphere", "", 0, size: 4, trigger: true).AddComponent<DamageOfSphere>();
        var orc = Body("Orc", "Enemy", 1, true);
        Add<DamageManagerForW>(orc);
        Seconds(1.9f);
        Assert.True(orc);
        // The orc survives 1.9 s and is gone by 2.1 s, scoring 100.
        Seconds(0.2f);
        Assert.False(orc);
        Assert.Equal(100, V("ScoreManager"));

        var dead = Obj("DeadUI", active: false);
        // The edge is a solid 10-unit box at x 50.
        Add<BordersManager>(Body("Edge", "", 50, size: 10), b => b.deadUi = dead);
        // Rigidbodies on the gem and coin prefabs let them register with the edge.
        Pickups<Rigidbody>(pool, false, r => r.useGravity = false);
        var gem = Spawn(pool, "BlueGem", 50);
        var coin = Spawn(pool, "Coin", 50);
        var ally = Body("Ally", "Player", 50, true);
        var orc2 = Body("Orc2", "Enemy", 50, true);
        blue.transform.position = X(50);
        Frames();
        // Blue touching the edge shows the dead UI but is not destroyed; the ally and orc2 are
        // destroyed, and the pickups are deactivated.
        Assert.True(dead.activeSelf && blue);
        Assert.False(ally || orc2);
        Assert.False(gem.gameObject.activeSelf || coin.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J41_PlayerUnderSpawnerGetsTenGemsFourteenCoinsOnce_CoinGemBurst()
    {
        Level();
        Blue(0);
        Body("Ally", "Player", 10);
        // A roof at (10, 5) lies between the second spawner and the ally under it.
        Body("Roof", "", 10).transform.position = X(10, 5);
        foreach (float x in new[] { 0f, 10f })
        {
            var sp = Obj("Spawner");
            sp.transform.position = X(x, 10);
            // Each spawner uses itself as both gem and coin spawner.
            Add<SpawnCall>(sp, s => s.gemSpawner = s.coinSpawner = sp);
        }
        Seconds(1.5f);
        // The counts are totals across both spawners: 10 gems and 14 coins.
        Assert.Equal(10, Count("Gems"));
        Assert.Equal(14, Count("Coin"));
        Seconds(2);
        // Two more seconds add nothing, so the spawn happens once.
        Assert.Equal(24, Count("Gems") + Count("Coin"));

        var hero = Obj("Hero");
        // The controller needs a stick, so an inactive one is supplied.
        Add<same>(hero, s => { s.coinGem = hero; s.joystickLeft = Obj("Stick", active: false).AddComponent<JoystickCircle>(); });
        Send(hero, "CoinGem", true);
        Seconds(1);
        // A CoinGem burst adds 3 gems and 5 coins within a second.
        Assert.Equal(13, Count("Gems"));
        Assert.Equal(19, Count("Coin"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J41_BossBarsFollowBossAndDeathDropsFifteenEach()
    {
        Level();
        var blue = Blue(-10);
        var boss = Obj("Boss", "Enemy");
        Add<DamageManagerForW>(boss, d => d.HP = 500);
        var bar = Bar("BossBar").gameObject;
        var ui = Bar("SectorBar").gameObject;
        // Both bars start hidden and must stay hidden until the boss fight starts.
        bar.SetActive(false); ui.SetActive(false);
        var l2 = Add<BossL2>(Obj("BossL2"), b => { b.boss = boss; b.bossSpawner = Obj("Drop"); b.bossCanvas = bar; });
        Add<EnemySector>(Body("Sector", "", 0, size: 4, trigger: true), e => { e.boss = boss; e.bossUI = ui; });
        Frames();
        Assert.False(bar.activeSelf || ui.activeSelf);
        // The Boss message starts the fight, and Blue moves into the 4-unit sector at the origin.
        Send(l2.gameObject, "Boss", true);
        blue.transform.position = X(0);
        Send(boss, "ApplyDamageSpecific", 200);
        Frames(2);
        Assert.True(bar.activeSelf && ui.activeSelf);
        // Both bars show 500 − 200 = 300.
        Assert.Equal(new[] { 300, 300 }, new[] { V("BossBar"), V("SectorBar") });
        Send(boss, "ApplyDamageSpecific", 300);
        // Killing the boss hides the bars within 3.3 s and drops 15 gems and 15 coins.
        Seconds(3.3f);
        Assert.False(bar.activeSelf || ui.activeSelf);
        Assert.Equal(15, Count("Gems"));
        Assert.Equal(15, Count("Coin"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J42_ESpawnWakesOptimizationWakesDisablerHides()
    {
        Level();
        var blue = Blue();
        var trig = Obj("Trig");
        var a = Obj("A", active: false);
        Add<ESpawn>(Obj("ESpawn"), e => { e.Trig = trig; e.es = new[] { a }; });
        var g1 = Obj("G1", active: false);
        var g2 = Obj("G2");
        var opt = Body("Opt", "", 0, true, trigger: true);
        opt.GetComponent<Rigidbody>().isKinematic = true;
        Add<Optimization>(opt, o => { o.blue = blue; o.Egroup1 = new[] { g1 }; });
        Body("Egroup1", "Quad1", 30);
        Add<Disabler>(Body("Disabler2", "", 60, trigger: true), d => d.group2 = new[] { g2 });
        Frames();
        // Destroying Trig is expected to start the ESpawn timer; A wakes between 2.9 s and 3.1 s
        // after it.
        Object.Destroy(trig);
        Seconds(2.9f);
        Assert.False(a.activeSelf);
        Seconds(0.2f);
        Assert.True(a.activeSelf);
        // Blue moving to the "Quad1" body at 30 wakes group 1.
        blue.transform.position = X(30);
        Frames(2);
        Assert.True(g1.activeSelf);
        // At the disabler, 60 away, group 2 hides and the disabler destroys itself.
        blue.transform.position = X(60);
        Frames(2);
        Assert.False(g2.activeSelf);
        Assert.Null(GameObject.Find("Disabler2"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>A unit: collider on the root, Body (Animation) with Look (LookAtPlayer), Gun and Aim.</summary>
    static GameObject Unit(string name, string tag, float x, bool zone = false)
    {
        // Zone units get a 20-unit trigger and a rigidbody; others get a plain 1-unit box.
        var u = Body(name, tag, x, zone, zone ? 20 : 1, zone);
        var body = Obj("Body", parent: u);
        body.AddComponent<Animation>().enabled = false;
        Add<LookAtPlayer>(Obj("Look", parent: body), l => { l.rootP = u.transform; l.enabled = false; });
        Obj("Gun", parent: body); Obj("Aim", parent: body);
        u.AddComponent<AIBehaviors>();
        return u;
    }
    /// <summary>
    /// Body is child 0 of the unit, and its children are Look (0), Gun (1) and Aim (2).
    /// </summary>
    static Transform Aim(GameObject u) => u.transform.GetChild(0).GetChild(2);
    static LookAtPlayer Look(GameObject u) => u.GetComponentInChildren<LookAtPlayer>();
    static string State(GameObject u) => u.GetComponent<AIBehaviors>().ActiveStateName;

    [Fact]
    public void J43_ZoneUnitsAttackAndMusicSwitchesToAttackAndBack()
    {
        Level(music: true);
        var audio = GameObject.Find("Audio").GetComponent<AudioSource>();
        var blue = Unit("Blue", "Player", 0, true);
        blue.AddComponent<MultipleFire>();
        var ally = Unit("Ally", "Player", 3);
        var orc = Unit("Orc", "Enemy", 50);
        Add<DamageManagerForW>(orc);
        Send(blue, "Mus", true); // as ShieldButton sends when a level track starts
        Frames(2);
        // Before the enemy comes near, the level track "music" plays.
        Assert.Equal("music", audio.clip.name);
        // Moving the orc to 5 puts it inside Blue's 20-unit zone.
        orc.transform.position = X(5);
        Frames(3);
        Assert.Equal("Attack", State(orc));
        Assert.Equal("Attack", State(ally));
        // Blue has AIBehaviors but is expected to have no active state.
        Assert.Null(State(blue));
        // The ally aims at the orc's Aim, and the orc aims at one of the players' Aims.
        Assert.Same(Aim(orc), Look(ally).player);
        Assert.Contains(Look(orc).player, new[] { Aim(blue), Aim(ally) });
        Assert.True(Look(orc).enabled && orc.GetComponentInChildren<Animation>().enabled);
        Assert.Equal("attack", audio.clip.name);
        // FightsShot kills the orc in its first Update.
        ally.AddComponent<FightsShot>().at = orc;
        Frames(3);
        Assert.False(orc);
        // The ally returns to Idle, and the music switches back from "attack".
        Assert.Equal("Idle", State(ally));
        Assert.Equal("music", audio.clip.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J43_JailersFreeTheJailed_MftHandsOnLists()
    {
        Level();
        var cage = Obj("Cage");
        var ally = Obj("Jailed", parent: cage);
        // The jailed ally starts with its collider off, a kinematic body and its animation and gun
        // disabled.
        ally.AddComponent<SphereCollider>().enabled = false;
        ally.AddComponent<Rigidbody>().isKinematic = true;
        var model = Obj("Model", parent: ally);
        model.AddComponent<Animation>().enabled = false;
        var gun = Obj("Gun", parent: model).AddComponent<WeaponLauncher>();
        gun.enabled = false;
        var lockObj = Obj("Lock", parent: cage);
        Add<Jailers>(Obj("Jailers"), j => { j.jailer = new[] { model }; j.child = lockObj.transform; });
        Frames();
        // While the lock exists, the jailed ally stays untagged.
        Assert.Equal("Untagged", ally.tag);
        // Removing the lock is expected to free the ally: retag it Player, enable its parts and
        // unparent it from the cage.
        Object.Destroy(lockObj);
        Frames(2);
        Assert.Equal("Player", ally.tag);
        Assert.True(model.GetComponent<Animation>().enabled && gun.enabled && ally.GetComponent<SphereCollider>().enabled);
        Assert.False(ally.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(ally.transform.parent);
        // The Jailers object removes itself afterwards.
        Assert.Null(GameObject.Find("Jailers"));

        // The MFT trigger sits at 20, where Blue is placed.
        var mft = Body("MFT", "", 20, trigger: true);
        mft.AddComponent<MFT>();
        var lists = mft.AddComponent<FightsLists>();
        Obj("Orc", "Enemy");
        Blue(20);
        Frames();
        // Two players and one enemy are handed to the sibling script through the Playerin and
        // Enemyin messages.
        Assert.Equal((2, 1), (lists.players, lists.enemies));
        Assert.Empty(Host.Errors);
    }
}
