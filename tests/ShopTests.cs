// J18-J22: shop refills and tiers, store restore, level ends.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each method builds a fresh scene, buys or ends a level, and checks bar values, button states,
/// labels and what ES2 has saved.
/// </summary>
public class ShopTests
{
    // PurchaseManager.obj indices: bars, buy buttons, labels, and the refill receivers.
    static readonly int[] Bars = { 0, 3, 11, 14, 24, 34, 42, 43, 49 }, Btns = { 2, 13, 23, 33, 44, 46, 47, 48, 50, 51 },
        Texts = { 5, 10, 20, 21, 30, 31, 40, 41, 45 }, Receivers = { 3, 14, 24, 34 };

    // buy, price bar (0 coins, 42 diamonds), price, panel shown, the two buttons locked
    static readonly (string buy, int cur, int price, int panel, int b1, int b2)[] Refills = {
        ("PlayerHealth", 0, 50, 1, 2, 44), ("PlayerHealthDiamond", 42, 10, 1, 2, 44),
        ("TransHealth", 0, 30, 12, 13, 46), ("TransHealthDiamond", 42, 15, 12, 13, 46),
        ("RoHealth", 0, 30, 22, 23, 47), ("RoHealthDiamond", 42, 15, 22, 23, 47),
        ("ScaleHealth", 0, 30, 32, 33, 48), ("ScaleHealthDiamond", 42, 15, 32, 33, 48),
        ("ShieldHealth", 0, 50, 49, 50, 51), ("ShieldHealthDiamond", 42, 20, 49, 50, 51) };

    /// <summary>
    /// Read the bar value, button state and label text the purchase and end code are expected to
    /// set.
    /// </summary>
    static int Val(GameObject g) => g.GetComponent<EnergyBar>().valueCurrent;
    static bool On(GameObject g) => g.GetComponent<Button>().interactable;
    static string Txt(GameObject g) => g.GetComponent<Text>().text;

    /// <summary>The level's save manager, music and sounds off.</summary>
    static void Saver()
    {
        var go = World.Obj("SaveManager");
        var src = World.Add<AudioSource>(go);
        World.Add<ShieldButton>(go, s => { s.audios = src; s.laserfire = false; });
        World.Add<SaveManager>(go);
    }

    /// <summary>
    /// Builds the 54-slot obj array the PurchaseManager indexes into; each slot gets only the
    /// components its index lists name.
    /// </summary>
    static PurchaseManager Shop(int coins, int diamonds)
    {
        World.New(5);
        Saver();
        var o = new GameObject[54];
        for (int i = 0; i < o.Length; i++)
        {
            // Only the refill receivers start active; every panel or tier object starts hidden so
            // a test can see it appear.
            o[i] = World.Obj("o" + i, active: Receivers.Contains(i));
            // Coins go on bars 0 and 11 and diamonds on 42 and 43, the pairs the buy tests expect
            // to change together; other bars start at 0.
            if (Bars.Contains(i)) World.Add<EnergyBar>(o[i], b => b.valueCurrent = i is 0 or 11 ? coins : i is 42 or 43 ? diamonds : 0);
            if (Btns.Contains(i)) World.Add<Button>(o[i]);
            if (Texts.Contains(i)) World.Add<Text>(o[i]);
        }
        // The receiver components sit on the same indices the apply messages are checked against.
        World.Add<PlayerHealth>(o[3]); World.Add<TransHInc>(o[14]); World.Add<RoHInc>(o[24]); World.Add<ScaleHInc>(o[34]);
        var pm = World.Make<PurchaseManager>("Shop", p => p.obj = o);
        World.Frames();
        return pm;
    }

    [Fact]
    public void J18_RefillPaysShowsLocksThenApplyingSendsAndUnlocks()
    {
        var pm = Shop(190, 75);
        var o = pm.obj;
        pm.healthAdd = 10; pm.TransHealthAdd = 100; pm.RoHealthAdd = 300; pm.ScaleHealthAdd = 500;
        var apply = new (string m, int to, int gives)[] { ("HeartHealth", 3, 30), ("TransPowerHealth", 14, 300),
            ("RoPowerHealth", 24, 500), ("ScalePowerHealth", 34, 700) };
        // Walks all ten refills in order, so each buy spends from the balance the earlier ones
        // left.
        for (int k = 0; k < Refills.Length; k++)
        {
            var r = Refills[k];
            int had = Val(o[r.cur]);
            pm.SendMessage(r.buy);
            Assert.Equal(had - r.price, Val(o[r.cur]));
            // The mirror bar, 11 for coins and 43 for diamonds, must drop by the same price.
            Assert.Equal(had - r.price, Val(o[r.cur == 0 ? 11 : 43]));
            Assert.True(o[r.panel].activeSelf, r.buy);
            Assert.False(On(o[r.b1]) || On(o[r.b2]), r.buy);
            // The two shield refills have no apply step: they fill bar 49 to 1000 and show 52 and
            // 53 at once; hiding 49 again lets the diamond shield buy show it afresh.
            if (k >= 8) { Assert.Equal(1000, Val(o[49])); Assert.True(o[52].activeSelf && o[53].activeSelf); o[49].SetActive(false); continue; }
            // Refills come in coin and diamond pairs, so k / 2 picks the shared apply message: k 4
            // and 5 both use RoPowerHealth.
            var a = apply[k / 2];
            int before = Val(o[a.to]);
            pm.SendMessage(a.m);
            // Applying adds to the receiver's bar, hides the panel and unlocks both buttons.
            Assert.Equal(before + a.gives, Val(o[a.to]));
            Assert.False(o[r.panel].activeSelf, a.m);
            Assert.True(On(o[r.b1]) && On(o[r.b2]), a.m);
        }
        // The start balances match the ten prices exactly: 50 + 30 + 30 + 30 + 50 = 190 coins and
        // 10 + 15 + 15 + 15 + 20 = 75 diamonds, so both end at 0.
        Assert.Equal(0, Val(o[0]) + Val(o[42]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J18_RefillBelowItsPriceDoesNothing()
    {
        var pm = Shop(0, 0);
        var o = pm.obj;
        foreach (var r in Refills)
        {
            // One below the price, so each buy falls short by exactly one.
            o[r.cur].GetComponent<EnergyBar>().valueCurrent = r.price - 1;
            pm.SendMessage(r.buy);
            Assert.Equal(r.price - 1, Val(o[r.cur]));
            Assert.False(o[r.panel].activeSelf, r.buy);
            Assert.True(On(o[r.b1]) && On(o[r.b2]), r.buy);
        }
        // The shield bar stays empty as neither shield buy went through.
        Assert.Equal(0, Val(o[49]));
    }

    [Fact]
    public void J19_TierAdvancesAndChargesOnlyWhenBought()
    {
        var pm = Shop(0, 0);
        var o = pm.obj;
        // These three ladders start at tier 1; the health ladders start from the tier Shop left.
        pm.TransSlot = pm.RoSlot = pm.ScaleSlot = 1;
        // ladder, price bar, price, next price, tier object shown, description, text, price label, text
        var ladders = new (string m, int cur, int pay, int next, int shown, int desc, string text, int label, string price, Func<int> tier, Func<int> bonus)[] {
            ("Slots", 0, 50, 100, 4, 5, "Increase health by 30%", 45, "50", () => pm.slot, () => pm.healthAdd),
            ("SlotsDiamond", 42, 50, 100, 6, 5, "Increase health by 50%", 10, "150", () => pm.slot, () => pm.healthAdd),
            ("TransSlots", 0, 100, 150, 16, 20, "Increase TRANS power by 50%", 21, "150", () => pm.TransSlot, () => pm.TransHealthAdd),
            ("RoSlots", 0, 100, 150, 26, 30, "Increase RO power by 50%", 31, "150", () => pm.RoSlot, () => pm.RoHealthAdd),
            ("ScaleSlots", 0, 100, 150, 36, 40, "Increase SCALE power by 50%", 41, "150", () => pm.ScaleSlot, () => pm.ScaleHealthAdd) };
        foreach (var l in ladders)
        {
            // The bonus expected after buying: a ladder at tier 0 gives 0, the diamond health
            // ladder at tier 1 gives 10, any other 100; since Slots runs first, SlotsDiamond
            // starts at tier 1.
            int tier = l.tier(), bonus = tier == 0 ? 0 : tier == 1 && l.cur == 42 ? 10 : 100;
            // Enough for this tier and one short of the next: Slots starts at 50 + 100 - 1 = 149
            // and is left with 99 after paying 50.
            o[l.cur].GetComponent<EnergyBar>().valueCurrent = l.pay + l.next - 1;
            pm.SendMessage(l.m);
            Assert.Equal(l.next - 1, Val(o[l.cur]));
            Assert.Equal(l.next - 1, Val(o[l.cur == 0 ? 11 : 43]));
            Assert.Equal(tier + 1, l.tier());
            Assert.Equal(bonus, l.bonus());
            Assert.True(o[l.shown].activeSelf, l.m);
            Assert.Equal(l.text, Txt(o[l.desc]));
            Assert.Equal(l.price, Txt(o[l.label]));
            // Too few for the next tier: tier, price bar, texts and bonus stay.
            pm.SendMessage(l.m);
            Assert.Equal(l.next - 1, Val(o[l.cur]));
            Assert.Equal(tier + 1, l.tier());
            Assert.Equal(bonus, l.bonus());
            // The next tier's object must stay hidden; for the coin health ladder that is two
            // indices up, as index 5 is its description.
            Assert.False(o[l.shown + (l.shown == 4 ? 2 : 1)].activeSelf, l.m);
            Assert.Equal(l.text, Txt(o[l.desc]));
            Assert.Equal(l.price, Txt(o[l.label]));
        }
    }

    [Fact]
    public void J19_TopTierIsFullThenNothingMoreIsCharged()
    {
        var pm = Shop(2000, 0);
        var o = pm.obj;
        pm.slot = 4;
        // At tier 4, Slots charges 500 of 2000, reaches tier 5 with bonus 80, and switches the
        // three labels to their full texts.
        pm.Slots();
        Assert.Equal(1500, Val(o[0]));
        Assert.Equal((5, 80), (pm.slot, pm.healthAdd));
        Assert.True(o[9].activeSelf);
        Assert.Equal(new[] { "Health is full", "Full", "Full" }, new[] { Txt(o[5]), Txt(o[10]), Txt(o[45]) });
        // A further call at tier 5 charges nothing and keeps the tier.
        pm.Slots();
        Assert.Equal(1500, Val(o[0]));
        Assert.Equal(5, pm.slot);
    }

    /// <summary>A level's end objects: Blue, panels, result bars, the store with 20 slots and the store labels.</summary>
    class End
    {
        public GameObject blue, endUI, left, dead, store, coins, dia, score, hero;
        public GameObject[] slots, crack;
        public PurchaseManager pm;
    }

    static End Level(int level, int coins, int diamonds, int score, int hero)
    {
        World.New(level);
        Saver();
        // The four named bars hold the level's totals; the end tests expect the R bars to show
        // them when the level ends.
        World.Bar("Coins", coins); World.Bar("Diamond", diamonds); World.Bar("ScoreManager", score); World.Bar("HeroLevel", hero);
        var e = new End
        {
            blue = World.Obj("Blue", "Player"), endUI = World.Obj("EndUI", active: false),
            left = World.Obj("EnemyLeft", active: false), dead = World.Obj("Dead", active: false),
            store = World.Obj("Store", active: false), coins = World.Bar("RCoins").gameObject,
            dia = World.Bar("RDiamond").gameObject, score = World.Bar("RScore").gameObject, hero = World.Bar("RHero").gameObject,
            pm = World.Make<PurchaseManager>("Shop"),
        };
        // A kinematic Rigidbody and a collider let Blue raise trigger events when moved onto the
        // end zone, without physics moving it.
        World.Add<Rigidbody>(e.blue, r => r.isKinematic = true);
        World.Add<BoxCollider>(e.blue);
        // Twenty inactive store slots under the store object; their active states are what gets
        // saved and loaded.
        e.slots = Enumerable.Range(0, 20).Select(i => World.Obj("Slot" + i, parent: e.store, active: false)).ToArray();
        // crack[0] is the shop object, followed by nine labels that start as "-", so a label
        // nobody sets still reads "-".
        e.crack = new[] { e.pm.gameObject }.Concat(Enumerable.Range(1, 9).Select(i => World.Label("Crack" + i, "-").gameObject)).ToArray();
        return e;
    }

    /// <summary>
    /// The end zone is a trigger at (10, 0, 0); tests move Blue there to finish the level.
    /// </summary>
    static TheEND AddEnd(End e, int level) => World.Add<TheEND>(Zone("TheEND", new Vector3(10, 0, 0), true), t =>
    {
        t.endUI = e.endUI; t.enemyLeftUI = e.left; t.dead = e.dead; t.blue = e.blue; t.coins = e.coins; t.diamonds = e.dia;
        t.score = e.score; t.heroXP = e.hero; t.store = e.store; t.storeSlots = e.slots; t.crack = e.crack; t.level = level;
    });

    static TheENDW AddEndW(End e) => World.Add<TheENDW>(World.Obj("TheENDW", "ENDW1"), t =>
    {
        t.endUI = e.endUI; t.enemyLeftUI = e.left; t.dead = e.dead; t.blue = e.blue; t.coins = e.coins; t.diamonds = e.dia;
        t.score = e.score; t.heroXP = e.hero; t.store = e.store; t.storeSlots = e.slots; t.crack = e.crack;
        t.lightBlues = World.Bar("LightBlues").gameObject; t.bluesAdd = 2;
        // Empty enemy wave arrays, so waking a wave has nothing to activate unless a test fills
        // them.
        t.enemyS1 = t.enemyS2 = t.enemyS3 = new GameObject[0];
    });

    [Fact]
    public void J20_SavedSlotsShowAndHighestTierSetsTextsAndValues()
    {
        // Runs once for the plain end piece and once for the world end piece; both must restore
        // the same store.
        foreach (bool world in new[] { false, true })
        {
            var e = Level(12, 0, 0, 0, 0);
            // Owned: health tiers 1-2, TRANS tier 1, every RO tier, no SCALE tier.
            var saved = new bool[20];
            foreach (int i in new[] { 0, 1, 5, 10, 11, 12, 13, 14 }) saved[i] = true;
            // Written before the end piece exists, so the store the test checks comes from
            // loading.
            ES2.Save(saved, "file.txt?tag=Store");
            // The world end piece is driven by a WorldLevels message to the save manager.
            if (world) { AddEndW(e); World.Send(GameObject.Find("SaveManager"), "WorldLevels", 1); }
            else AddEnd(e, 12);
            // A short wait lets the loading happen before the checks.
            World.Seconds(0.2f);
            Assert.Equal(saved, e.slots.Select(s => s.activeSelf));
            // Skips crack[0], the shop, and reads the nine labels; the last two stay "-".
            Assert.Equal(new[] { "Increase health by 50%", "150", "100", "Increase TRANS power by 30%", "100",
                "RO power is FULL", "Full", "-", "-" }, e.crack.Skip(1).Select(Txt));
            Assert.Equal((2, 10, 1, 0, 5, 800, 0, 0), (e.pm.slot, e.pm.healthAdd, e.pm.TransSlot, e.pm.TransHealthAdd,
                e.pm.RoSlot, e.pm.RoHealthAdd, e.pm.ScaleSlot, e.pm.ScaleHealthAdd));
            Assert.Empty(Host.Errors);
        }
    }

    /// <summary>
    /// An untagged box at a point; trigger decides whether Blue enters it or collides with it.
    /// </summary>
    static GameObject Zone(string name, Vector3 at, bool trigger)
    {
        var z = World.Obj(name);
        z.transform.position = at;
        World.Add<BoxCollider>(z, c => c.isTrigger = trigger);
        return z;
    }

    [Fact]
    public void J21_PlayerAtEndShowsResultsAndSavesProgressAndStore()
    {
        var e = Level(4, 120, 7, 900, 40);
        AddEnd(e, 4);
        // Two store slots are owned before the end so the saved store can be checked.
        e.slots[0].SetActive(true); e.slots[5].SetActive(true);
        World.Seconds(0.2f);
        e.blue.transform.position = new Vector3(10, 0, 0);
        World.Frames();
        Assert.True(e.endUI.activeSelf);
        Assert.False(e.left.activeSelf);
        // Coins, diamonds and score carry over unchanged, while hero goes from 40 to 43.
        Assert.Equal(new[] { 120, 7, 900, 43 }, new[] { e.coins, e.dia, e.score, e.hero }.Select(Val));
        Assert.True(ES2.LoadArray<bool>("file.txt?tag=Levels")[4]);
        Assert.Equal(new[] { 120, 7, 900, 43 }, new[] { "Coins", "Diamonds", "Score", "Hero" }.Select(t => ES2.Load<int>("file.txt?tag=" + t)));
        // The saved store mirrors the slots exactly as they stood.
        Assert.Equal(e.slots.Select(s => s.activeSelf), ES2.LoadArray<bool>("file.txt?tag=Store"));
        Assert.True(ES2.LoadArray<bool>("file.txt?tag=Store")[5]);
        // A second entry saves again: hero 98 + 3 is capped at 100, and the store is read afresh.
        GameObject.Find("HeroLevel").GetComponent<EnergyBar>().valueCurrent = 98; e.slots[7].SetActive(true);
        e.blue.transform.position = Vector3.zero; World.Frames();
        e.blue.transform.position = new Vector3(10, 0, 0); World.Frames();
        Assert.Equal(100, ES2.Load<int>("file.txt?tag=Hero"));
        Assert.True(ES2.LoadArray<bool>("file.txt?tag=Store")[7]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J21_EnemiesLeftShowPanelHeroCapsAt100AndDeadBlueShowsDead()
    {
        var e = Level(4, 1, 1, 1, 100);
        AddEnd(e, 4);
        // An object tagged Enemy left in the scene stops the end: the left panel shows and no
        // coins are saved.
        var enemy = World.Obj("Enemy", "Enemy");
        World.Seconds(0.2f);
        e.blue.transform.position = new Vector3(10, 0, 0);
        World.Frames();
        Assert.True(e.left.activeSelf);
        Assert.False(e.endUI.activeSelf);
        Assert.False(ES2.Exists("file.txt?tag=Coins"));
        // With the enemy destroyed, leaving and re-entering finishes the level; hero starts at 100
        // and stays there.
        UnityEngine.Object.Destroy(enemy);
        e.blue.transform.position = Vector3.zero; World.Frames();
        e.blue.transform.position = new Vector3(10, 0, 0); World.Frames();
        Assert.True(e.endUI.activeSelf);
        Assert.Equal(100, ES2.Load<int>("file.txt?tag=Hero"));
        Assert.False(e.dead.activeSelf);
        // Destroying Blue is expected to show the dead panel within two frames.
        UnityEngine.Object.Destroy(e.blue);
        World.Frames(2);
        Assert.True(e.dead.activeSelf);
    }

    /// <summary>World level: Blue (player ball with its RPG controls), the Quad5 lift block with LevelEnd, TheENDW.</summary>
    static (End e, LevelEnd lift, GameObject[] cols, GameObject camRPG, GameObject camUpper, GameObject up) World3D()
    {
        var e = Level(12, 50, 10, 400, 20);
        var camRPG = World.Obj("CamRPG"); var camUpper = World.Obj("CamUpper", active: false);
        var area = World.Make<GUITexture>("Area"); var finger = World.Make<GUITexture>("Finger");
        var stick = World.Make<JoystickCircle>("Stick", j => { j.guiThumbArea = area; j.guiThumbFinger = finger; });
        World.Add<sameForRPG>(e.blue, s =>
        {
            s.cam = camRPG; s.joystickLeft = s.joystickRight = stick;
            s.GameTex = Enumerable.Range(0, 4).Select(i => World.Make<GUITexture>("Mode" + i)).ToArray();
        });
        World.Bar("Blues", 5);
        World.Make<PeopleMoveS>("PeopleMoveS");
        World.Obj("Friend1", "Player"); World.Obj("Friend2", "Player");
        var cols = Enumerable.Range(1, 4).Select(i => World.Obj("Col" + i)).ToArray();
        var up = World.Obj("UpBlock", active: false);
        // A solid, non-trigger block at y -20 tagged Quad5; Blue meets it by collision, not by
        // trigger.
        var block = Zone("Block", new Vector3(0, -20, 0), false);
        block.tag = "Quad5";
        var lift = World.Add<LevelEnd>(block, l =>
        {
            // up, 8, is the height UpBlock is expected to reach.
            l.blue = e.blue; l.camUpper = camUpper; l.camRPG = camRPG; l.UpBlock = up; l.up = 8;
            l.col1 = cols[0]; l.col2 = cols[1]; l.col3 = cols[2]; l.col4 = cols[3]; l.enemyLeftUI = e.left;
        });
        AddEndW(e);
        return (e, lift, cols, camRPG, camUpper, up);
    }

    [Fact]
    public void J22_BlueOnLiftBlockClearsLiftsSwitchesThenEndsWithBonusesAndPeople()
    {
        var (e, lift, cols, camRPG, camUpper, up) = World3D();
        var crate = World.Obj("Crate", "Enemy");
        World.Seconds(0.2f);
        // Moving Blue onto the block clears the Enemy crate, hides the four columns, raises the
        // collider centre and switches to the upper camera with RPG control off.
        e.blue.transform.position = new Vector3(0, -20, 0);
        World.Frames();
        // A destroyed Unity object converts to false, so this checks the crate is gone.
        Assert.False(crate);
        Assert.All(cols, c => Assert.False(c.activeSelf));
        Assert.Equal(new Vector3(0, 6.27f, 0), lift.GetComponent<BoxCollider>().center);
        Assert.True(up.activeSelf && camUpper.activeSelf);
        Assert.False(camRPG.activeSelf || e.blue.GetComponent<sameForRPG>().enabled);
        World.Seconds(1.1f);
        // After 1.1 seconds UpBlock stands at up, 8.
        Assert.Equal(8f, up.transform.position.y, 3);
        Assert.False(e.endUI.activeSelf);
        GameObject.Find("HeroLevel").GetComponent<EnergyBar>().valueCurrent = 98; // 98 + 3 is capped at 100
        // The end comes a few seconds later: endUI shown and people stopped.
        World.Seconds(3);
        Assert.True(e.endUI.activeSelf);
        Assert.False(GameObject.Find("PeopleMoveS").GetComponent<PeopleMoveS>().movement);
        // Diamonds go from 10 to 110 and score from 400 to 10400, while coins stay at 50.
        Assert.Equal(new[] { 110, 10400, 100 }, new[] { e.dia, e.score, e.hero }.Select(Val));
        Assert.Equal(new[] { 50, 110, 10400, 100, 9 }, new[] { "Coins", "Diamonds", "Score", "Hero", "LightBlues" }.Select(t => ES2.Load<int>("file.txt?tag=" + t)));
        Assert.Equal(3, ES2.LoadArray<int>("file.txt?tag=BluePeople")[10]);
        Assert.True(ES2.LoadArray<bool>("file.txt?tag=Levels")[10]);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J22_EnemyLeftShowsPanelAndWaveWakesWithRescuedPeople()
    {
        var (e, _, cols, camRPG, _, up) = World3D();
        // With a second Enemy-tagged object added, the crate is still cleared, yet the left panel
        // shows, the first column and RPG camera stay on and UpBlock stays hidden.
        var crate = World.Obj("Crate", "Enemy"); World.Obj("Enemy", "Enemy");
        World.Seconds(0.2f);
        e.blue.transform.position = new Vector3(0, -20, 0);
        World.Frames();
        Assert.True(e.left.activeSelf);
        Assert.False(crate);
        Assert.True(cols[0].activeSelf && camRPG.activeSelf);
        Assert.False(up.activeSelf);
        // Wave 2 wakes enemyS2 and the first PCount - 1 of enemyS1, and puts Blue at heroTransform.
        var end = GameObject.Find("TheENDW").GetComponent<TheENDW>();
        end.enemyS1 = Enumerable.Range(0, 3).Select(i => World.Obj("S1" + i, active: false)).ToArray();
        end.enemyS2 = new[] { World.Obj("S2", active: false) };
        end.heroTransform = World.Obj("HeroAt");
        end.heroTransform.transform.position = new Vector3(3, 4, 5);
        // Three rescued people at index 9 are expected to wake 3 - 1 = 2 of the three enemyS1
        // objects.
        var people = new int[34]; people[9] = 3;
        World.Send(end.gameObject, "BluesPeopleCount", people);
        // The people count is sent first, so it is in place when wave 2 wakes.
        World.Send(end.gameObject, "WorldLevelsActivate", 2);
        World.Frames();
        Assert.True(end.enemyS2[0].activeSelf);
        Assert.Equal(new[] { true, true, false }, end.enemyS1.Select(g => g.activeSelf));
        Assert.Equal(new Vector3(3, 4, 5), e.blue.transform.position);
    }
}
