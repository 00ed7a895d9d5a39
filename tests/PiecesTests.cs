// Boat, cameras and level pieces (J44-J52).
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using O = UnityEngine.Object;
using RC = UnityEngine.RigidbodyConstraints;

/// <summary>
/// Each method builds a fresh scene with World.New and then checks, frame by frame, what the level
/// pieces do to positions, flags, cameras, bodies and time.
/// </summary>
public class PiecesTests
{
    /// <summary>
    /// Holds the objects Boats builds, so each boat test can reach Blue, the companion, the
    /// cameras, the deck spot and the Boat component that sits on the UI object.
    /// </summary>
    class Rig { public GameObject blue, shooter, green, boat, stay, ui, camRPG, camBoat, camUpper, camFPS, changer; public Boat board; }

    /// <summary>
    /// Advances n frames through World.Frames; most assertions follow an F call so the components
    /// have run their per-frame code first.
    /// </summary>
    static void F(int n = 1) => World.Frames(n);
    static Vector2 V2(float x, float y) => new Vector2(x, y);
    static Vector3 V3(float x, float y, float z) => new Vector3(x, y, z);
    static Vector3 P(GameObject o) => o.transform.position;
    static Rigidbody Rb(GameObject o) => o.GetComponent<Rigidbody>();
    /// <summary>
    /// Compares by the length of the difference within 0.01 rather than exactly, and shows the
    /// value received when the assertion fails.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.01f, got.ToString());
    /// <summary>
    /// Places the object on the z = 0 plane and then runs frames, so trigger zones see the entry or
    /// exit before the next assertion; a y of 50 is used throughout to leave a zone without
    /// changing x.
    /// </summary>
    static void Move(GameObject o, float x, float y = 0, int frames = 1) { o.transform.position = V3(x, y, 0); F(frames); }

    /// <summary>
    /// Builds a tagged cube collider of the given edge length; with body set it also gets a
    /// Rigidbody with gravity off, so it only moves when a test or the code under test moves it.
    /// </summary>
    static GameObject Box(string name, string tag, float x, float y = 0, float size = 2, bool trigger = false, bool body = false)
    {
        var go = World.Obj(name, tag);
        go.transform.position = V3(x, y, 0);
        var c = go.AddComponent<BoxCollider>(); c.size = Vector3.one * size; c.isTrigger = trigger;
        if (body) go.AddComponent<Rigidbody>().useGravity = false;
        return go;
    }
    /// <summary>
    /// Blue is a solid 2-unit body tagged Player, the side that carries the Rigidbody when it meets
    /// the trigger zones.
    /// </summary>
    static GameObject Blue(float x, float y = 0) => Box("Blue", "Player", x, y, 2, false, true);
    /// <summary>
    /// Zones are trigger cubes named from the tag and x, which keeps names distinct and findable: a
    /// Quad1 zone at x 0 is named ZoneQuad10.
    /// </summary>
    static GameObject Zone(string tag, float x, float size = 4) => Box("Zone" + tag + x, tag, x, 0, size, true);
    /// <summary>
    /// Every camera is tagged MainCamera; the on flag decides which one starts active.
    /// </summary>
    static GameObject Cam(string name, bool on) { var c = World.Obj(name, "MainCamera", active: on); c.AddComponent<Camera>(); return c; }
    /// <summary>
    /// Objects start inactive unless on is set, so a test can see the code under test switch them
    /// on.
    /// </summary>
    static GameObject[] Objs(int n, bool on = false)
    {
        var a = new GameObject[n];
        for (int i = 0; i < n; i++) a[i] = World.Obj("Obj" + i, active: on);
        return a;
    }

    /// <summary>
    /// The area rect starts at x with width 0.5, so Left covers 0 to 0.5 and Right covers 0.5 to 1
    /// of the normalized range.
    /// </summary>
    static JoystickCircle Stick(string n, float x) => World.Make<JoystickCircle>(n, j =>
    {
        j.guiThumbArea = World.Make<GUITexture>(n + "Area"); j.guiThumbFinger = World.Make<GUITexture>(n + "Knob");
        j.areaAvailableRatio = new Rect(x, 0, 0.5f, 1);
    });

    // Blue and a companion on foot, the shooter, sticks, cameras, the boat with its deck, the boat button.
    static Rig Boats()
    {
        World.New(11);
        var r = new Rig();
        JoystickCircle left = Stick("Left", 0), right = Stick("Right", 0.5f);
        var tex = new GUITexture[4];
        for (int i = 0; i < 4; i++) tex[i] = World.Make<GUITexture>("Tex" + i);
        // Of the three Camera objects only the RPG one starts active; the boat and upper cameras
        // are expected to be switched on by the pieces under test.
        r.camRPG = Cam("CamRPG", true); r.camBoat = Cam("CamBoat", false); r.camUpper = Cam("CamUpper", false);
        r.camFPS = World.Obj("CamFPS"); r.changer = World.Obj("CamChanger");
        r.boat = Box("Boat", "Boat", 0, 0, 10, body: true);
        // The gate test expects the boat to end its lift on these same constraints.
        Rb(r.boat).constraints = RC.FreezePositionY | RC.FreezeRotation;
        for (int i = 0; i < 4; i++) World.Obj("Part" + i, parent: r.boat);
        // The first of the four children is the deck spot; the boarding test expects Green to
        // become its child.
        r.stay = r.boat.transform.GetChild(0).gameObject;
        // The boat camera follows the boat transform, which the zoom test relies on for its
        // expected camera position.
        World.Add<RpgCamera>(r.camBoat, c => c.target = r.boat.transform);
        // Blue starts at y 5 so it sits inside the dock zone the boarding test places at (0, 5).
        r.blue = Blue(0, 5);
        World.Add<sameForRPG>(r.blue, s => { s.joystickLeft = left; s.joystickRight = right; s.GameTex = tex; s.cam = r.camRPG; });
        r.shooter = World.Make<ShooterForRPG>("Shooter", s => { s.joystickRight = right; s.GameTex = tex; }).gameObject;
        r.green = Box("Green", "Player", 5, 5, body: true);
        World.Add<sameRPGForPeople>(r.green, p => { p.blue = r.blue; p.joystickLeft = left; });
        var deck = World.Make<StayOnBoat>("Deck", d => d.blueStay = r.stay).gameObject;
        // The boat UI starts hidden; a dock zone or Board shows it.
        r.ui = World.Obj("BoatUI", active: false);
        r.board = World.Add<Boat>(r.ui, b =>
        {
            b.blue = r.blue; b.shooter = r.shooter; b.deck = deck; b.camChanger = r.changer; b.weight = true;
            b.camFPS = r.camFPS; b.camBoat = r.camBoat; b.camRPG = r.camRPG; b.camUpper = r.camUpper;
        });
        return r;
    }
    /// <summary>
    /// Shows the UI and boards directly, without a dock zone, for tests that only need Blue aboard.
    /// </summary>
    static void Board(Rig r) { r.ui.SetActive(true); r.board.BoatEnabler(); }

    /// <summary>
    /// Start points for Drag: L is used to work the left stick and R the right one.
    /// </summary>
    static readonly Vector2 L = V2(200, 300), R = V2(800, 300);
    /// <summary>
    /// Presses at from, moves by (dx, dy), holds five frames so the stick reads a steady offset,
    /// then releases; each step gets its own frame.
    /// </summary>
    static void Drag(Vector2 from, float dx, float dy)
    {
        Host.Touch(0, from); F();
        Host.Touch(0, from + V2(dx, dy)); F(5);
        Host.Release(0); F();
    }

    [Fact]
    public void J44_BoardSwitchesCamerasControlAndWeights()
    {
        var r = Boats();
        // A 6-unit trigger at (0, 5) surrounds Blue's start, so one frame is enough for the UI to
        // appear.
        World.Add<BoatTrig>(Box("Dock", "Untagged", 0, 5, 6, true), t => t.boatUI = r.ui);
        // ShipWeight is expected to undo the boarding values and remove itself once the boat
        // leaves the dock.
        World.Make<ShipWeight>("ShipWeight", w => { w.shipUI = r.ui; w.blue = r.blue; w.camRPG = r.camRPG; w.camBoat = r.camBoat; });
        F();
        Assert.True(r.ui.activeSelf);
        r.board.BoatEnabler(); F();
        var s = r.blue.GetComponent<sameForRPG>();
        var rb = Rb(r.green);
        Assert.True(r.camBoat.activeSelf && s.boat && !s.player && !r.camRPG.activeSelf && !r.changer.activeSelf);
        // Boarding raises Green's mass and drag to 100 and Blue's moveSpeed to 600000; mass 1 and
        // moveSpeed 6100 come back when the boat leaves the dock, drag 1 after the second
        // BoatEnabler.
        Assert.True(rb.mass == 100 && s.moveSpeed == 600000 && rb.drag == 100);
        Assert.Equal(r.stay.transform, r.green.transform.parent);

        Move(r.boat, 50, 0, 2); // rides out of the dock zone: the UI hides, ShipWeight restores
        // Green started at x 5 and rides as a child of the deck spot, so a 50-unit boat move puts
        // it at x 55.
        Assert.Equal(55, P(r.green).x, 3);
        Assert.True(!r.ui.activeSelf && rb.mass == 1 && s.moveSpeed == 6100 && r.camRPG.activeSelf && !r.camBoat.activeSelf);
        Assert.Null(GameObject.Find("ShipWeight"));

        // Back at x 0 the boat re-enters the dock zone, which shows the UI again.
        Move(r.boat, 0);
        Assert.True(r.ui.activeSelf);
        // A second BoatEnabler call is expected to reverse boarding: foot control, RPG camera and
        // changer back, Green released.
        r.board.BoatEnabler(); F();
        Assert.True(r.camRPG.activeSelf && r.changer.activeSelf && s.player && !s.boat && rb.drag == 1);
        Assert.Null(r.green.transform.parent);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J44_SlideZoneFreesTheShip()
    {
        World.New(11);
        // The ship sits at x 100, well outside the slide zone, so only Blue triggers it.
        var ship = Rb(Box("Ship", "Boat", 100, body: true));
        World.Add<WaterSlide>(Zone("Item", 0), w => w.ship = ship.gameObject);
        var blue = Blue(0);
        F();
        // While Blue is inside the zone the ship is expected to fall freely: gravity on, mass 100,
        // no drag, only X and Y rotation frozen.
        Assert.True(ship.useGravity && ship.mass == 100 && ship.drag == 0 && ship.constraints == (RC.FreezeRotationX | RC.FreezeRotationY));
        // Lifting Blue to y 50 leaves the zone, and the ship is expected back on floating
        // settings.
        Move(blue, 0, 50);
        Assert.True(!ship.useGravity && ship.drag == 8 && ship.constraints == (RC.FreezePositionY | RC.FreezeRotation));
    }

    [Fact]
    public void J45_SticksSteerTheBoatKeyZoneBlocksTurnAndBack()
    {
        var r = Boats();
        // The 12-unit key zone covers the 10-unit boat at the origin.
        World.Add<BoatBlocker>(Zone("Key", 0, 12), b => { b.blue = r.blue; b.shooter = r.shooter; });
        Board(r);
        // Steering and driving inside the key zone must leave the boat unturned and in place even
        // after two seconds.
        Drag(L, 60, 0); Drag(R, 10, -60); World.Seconds(2);
        Assert.Equal(Quaternion.identity, r.boat.transform.rotation);
        Assert.Equal(Vector3.zero, P(r.boat));
        Drag(R, 10, 60); World.Seconds(2);
        Assert.True(P(r.boat).x < -100); // forward, out of the key zone
        Drag(L, 60, 0);
        // Out of the zone, a sideways left-stick drag is expected to yaw the boat by between 1 and
        // 180 degrees.
        Assert.InRange(r.boat.transform.eulerAngles.y, 1, 180);
        World.Seconds(2);
        Vector3 at = P(r.boat);
        Drag(R, 10, -60);
        // Pulling the right stick down afterwards moves the boat more than one unit along its
        // turned right axis, measured with a dot product.
        Assert.True(Vector3.Dot(P(r.boat) - at, r.boat.transform.right) > 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J46_GateZoneOpensUpper1LiftsBoatSixSeconds()
    {
        var r = Boats();
        r.camUpper.transform.position = V3(200, 0, -100);
        r.camUpper.GetComponent<Camera>().orthographicSize = 300;
        var up = Box("Upper1", "XYBlock", 200);
        up.transform.position = V3(200, 0, 500); up.GetComponent<BoxCollider>().size = V3(4, 4000, 4);
        var cu = World.Add<CamUpper>(Zone("GameController", 100, 20), c =>
        {
            c.blue = r.blue; c.shooter = r.shooter; c.camBoat = r.camBoat; c.camUpper = r.camUpper; c.boat = r.boat; c.boatUI = r.ui;
            // Upp1 is the height the boat is expected to reach after the click.
            c.Gate1 = World.Obj("Gate"); c.waterfall = World.Obj("Waterfall", active: false); c.waterBlock1 = World.Obj("Water"); c.Upp1 = 60;
        });
        // The one-second wait lets boarding settle before the boat is moved.
        Board(r); World.Seconds(1);
        // Holding the boat in the gate zone for 55 frames lets the gate drop and the cameras swap
        // before the checks.
        Move(r.boat, 100, 0, 55);
        Assert.True(r.camUpper.activeSelf && !r.camBoat.activeSelf);
        Assert.Equal(-964, P(cu.Gate1).y, 2);
        Host.Mouse(V2(512, 384), false); F();
        Assert.False(cu.waterfall.activeSelf); // hovering lifts nothing
        // A real click at the same point starts the lift: waterfall shown, both controllers
        // disabled.
        World.Click(V2(512, 384));
        var s = r.blue.GetComponent<sameForRPG>(); var sh = r.shooter.GetComponent<ShooterForRPG>();
        Assert.True(cu.waterfall.activeSelf && !s.enabled && !sh.enabled);
        World.Seconds(6.1f);
        // After 6.1 seconds the boat stands at Upp1, 60.
        Assert.Equal(60, P(r.boat).y, 2);
        Assert.Equal(1050, P(cu.waterBlock1).z, 2);
        Assert.InRange(P(r.camUpper).y, 45, 61);
        Assert.True(!cu.waterfall.activeSelf && s.enabled && sh.enabled);
        Assert.Equal(RC.FreezePositionY | RC.FreezeRotation, Rb(r.boat).constraints);
        // Waiting again must not raise the boat further, so the lift runs only once.
        World.Seconds(6.1f);
        Assert.Equal(60, P(r.boat).y, 2); // once only
        // Leaving the zone at the new height is expected to swap back to the boat camera.
        Move(r.boat, 0, 60);
        Assert.True(r.camBoat.activeSelf && !r.camUpper.activeSelf);
    }

    [Fact]
    public void J47_ZonesSetOffsetsAndSizeCamFollowFollows()
    {
        World.New(3);
        var blue = Blue(0);
        var cam = Cam("Cam", true);
        // The starting offset is what the zones then change.
        var f = World.Add<CamFollow>(cam, c => { c.target = blue; c.offset = V3(5, 5, -10); });
        // CamTrigger's zone sits at x 0 with Blue; CamL3Trigger and L5Trigger have zones that
        // overlap at x 100.
        World.Add<CamTrigger>(Zone("Quad2", 0), z => z.cam = cam);
        World.Add<CamL3Trigger>(Zone("Quad3", 100), z => z.cam = cam);
        World.Add<L5Trigger>(Zone("Quad1", 100), z => z.cam = cam);
        F();
        // The first frame inside the Quad2 zone sets the offset to (10, -2, -10); the next frame
        // is expected to settle its y at 5.
        Near(V3(10, -2, -10), f.offset);
        F();
        Assert.Equal(5, f.offset.y);
        Move(blue, 50);
        // At x 50 Blue is outside every zone, and the offset is expected at (6, 0, -10).
        Near(V3(6, 0, -10), f.offset);
        Move(blue, 100);
        Assert.Equal(-3, f.offset.x);
        Assert.Equal(130, cam.GetComponent<Camera>().orthographicSize);
        World.Seconds(8);
        // After eight seconds the camera has followed to Blue at (100, 0, 0) plus the offset: x
        // 100 - 3 = 97, z -10.
        Near(V3(97, 0, -10), P(cam));
        Move(blue, 200);
        // Leaving for x 200 is expected to set the orthographic size to 90.
        Assert.Equal(90, cam.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void J47_CamChangerSwapsCamZoomerZooms()
    {
        var r = Boats();
        var label = World.Label("CamLabel");
        var changer = World.Add<CamChanger>(label.gameObject, c => { c.cam1 = r.camFPS; c.cam2 = r.camRPG; });
        // Each CamChange swaps which of the two cameras is active and relabels the text; two calls
        // return to the start.
        changer.CamChange();
        Assert.True(r.camFPS.activeSelf && !r.camRPG.activeSelf && label.text == "Cam2");
        changer.CamChange();
        Assert.True(!r.camFPS.activeSelf && r.camRPG.activeSelf && label.text == "Cam1");
        var scroll = World.Make<Scrollbar>("Zoom", b => b.value = 0.5f);
        World.Make<CamZoomer>("Zoomer", z => { z.scroll = scroll; z.camFPS = r.camFPS; z.camRPG = r.camRPG; z.camBoat = r.camBoat; z.blue = r.blue; });
        // The boat camera is switched on so its RpgCamera is expected to pick up the zoom.
        r.camBoat.SetActive(true); F();
        var s = r.blue.GetComponent<sameForRPG>(); var rpg = r.camBoat.GetComponent<RpgCamera>();
        Assert.Equal(25, r.camFPS.transform.localEulerAngles.x, 2);
        // A scroll value of 0.5 gives Blue 1250 and the boat camera 2000; 0.1 gives 750 and 1000.
        Assert.True(s.desiredDistance == 1250 && rpg.desiredDistance == 2000);
        // The boat sits at the origin, so a distance of 2000 places the boat camera at z -2000.
        Near(V3(0, 0, -2000), P(r.camBoat));
        scroll.value = 0.1f; F();
        Assert.True(s.desiredDistance == 750 && rpg.desiredDistance == 1000);
    }

    /// <summary>
    /// Each pass enters the zone at (x, 0) and leaves it at (x, 50), giving one entry and one exit
    /// per pass.
    /// </summary>
    static void Bounce(GameObject o, float x, int times)
    {
        for (int i = 0; i < times; i++) { Move(o, x); Move(o, x, 50); }
    }

    [Fact]
    public void J48_SixPinkAndSixWhiteDropTheGate()
    {
        World.New(6);
        var anim = World.Obj("Gate").AddComponent<Animation>();
        World.Add<GateAnimOther>(anim.gameObject, g => g.animator = anim);
        GameObject res1 = World.Obj("Res1"), res2 = World.Obj("Res2");
        Action<GateAnim> set = g => { g.res1 = res1; g.res2 = res2; g.gate = anim.gameObject; };
        // Both zones share the same result objects and gate.
        World.Add(Zone("Quad5", 0), set);
        World.Add(Zone("Quad6", 100), set);
        GameObject pink = Box("Pink", "Untagged", 0, 50, body: true), white = Box("White", "Untagged", 100, 50, body: true);
        // Six passes in the Quad6 zone, then five in Quad5: res1 must still be at 0.
        Bounce(pink, 100, 6); Bounce(pink, 0, 5);
        Assert.Equal(0, P(res1).y);
        // The sixth Quad5 entry drops res1 to -15, while the gate stays still.
        Bounce(pink, 0, 1);
        Assert.Equal(-15, P(res1).y);
        Assert.False(anim.isPlaying);
        // White's six Quad6 passes drop res2 and start the GateDownY clip.
        Bounce(white, 100, 6); F();
        Assert.Equal(-15, P(res2).y);
        Assert.True(anim.IsPlaying("GateDownY"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void J48_L3GateOpensOnceKeeperAndKeyAreGone()
    {
        World.New(3);
        GameObject keeper = World.Obj("Keeper"), key = World.Obj("Key", active: false);
        var anim = World.Obj("Gate").AddComponent<Animation>();
        World.Add<GateL3Trigger>(Zone("Untagged", 0), g => { g.gateKeeper = keeper; g.key = key; g.animator = anim; });
        var blue = Blue(0, 50);
        // With the keeper still there, entering neither opens the gate nor shows the key.
        Bounce(blue, 0, 1);
        Assert.False(anim.isPlaying || key.activeSelf);
        // Destroying the keeper is expected to reveal the key; two frames let the destruction and
        // the reaction happen.
        O.Destroy(keeper); F(2);
        Assert.True(key.activeSelf);
        O.Destroy(key); F(2);
        // With keeper and key gone, entering plays GateDownY and leaving plays GateUpY.
        Move(blue, 0);
        Assert.True(anim.IsPlaying("GateDownY"));
        Move(blue, 0, 50);
        Assert.True(anim.IsPlaying("GateUpY"));
    }

    [Fact]
    public void J49_NodesTurnOrMoveNode1GBlocksMoveByDis()
    {
        World.New(7);
        GameObject node = World.Obj("Node1"), activ = World.Obj("Activ", active: false);
        Action<Nodes> set = n => { n.node1 = node; n.activ = activ; };
        World.Add(Zone("Quad1", 0), set);
        World.Add(Zone("Quad5", 100), set);
        // The Post is a solid Item box, not a trigger, so Blue reaches it by collision.
        World.Add(Box("Post", "Item", 200, 0, 4), set);
        var blue = Blue(0);
        // Blue starts inside the Quad1 zone; after 3.1 seconds the node has turned 90 degrees and
        // that zone is gone, looked up by its built name ZoneQuad10.
        World.Seconds(3.1f);
        Assert.Equal(90, node.transform.eulerAngles.y, 2);
        Assert.True(GameObject.Find("ZoneQuad10") == null && !activ.activeSelf);
        // The Quad5 zone lowers the node to y -100 over the 160 frames and shows activ.
        Move(blue, 100, 0, 160);
        Assert.Equal(-100, P(node).y, 2);
        Assert.True(activ.activeSelf);
        // Meeting the post turns the node to 180 and removes the post.
        Move(blue, 200, 0, 160);
        Assert.Equal(180, node.transform.eulerAngles.y, 2);
        Assert.Null(GameObject.Find("Post"));

        var block = World.Make<GBlocks>("Block", b => b.dis = 50, "Finish");
        // i = 1 raises the block by dis, 50, within 2.2 seconds; i = 2 lowers it back to 0.
        block.i = 1; World.Seconds(2.2f);
        Assert.Equal(50, P(block.gameObject).y, 2);
        block.i = 2; World.Seconds(1.1f);
        Assert.Equal(0, P(block.gameObject).y, 2);
    }

    /// <summary>
    /// Receives the dirX message on the camera and keeps its argument; a right swipe is expected to
    /// deliver 1.
    /// </summary>
    class DirX : MonoBehaviour { public int got; void dirX(int d) { got = d; } }

    /// <summary>
    /// Touch down, move and release, each in its own frame, so the swipe is read from just two
    /// points.
    /// </summary>
    static void Swipe(Vector2 a, Vector2 b)
    {
        Host.Touch(0, a); F();
        Host.Touch(0, b); F();
        Host.Release(0); F();
    }

    [Fact]
    public void J49_HoldMovesRevengeAndSwipesMoveListingE()
    {
        World.New(7);
        var rev = World.Make<Revenge>("Revenge", v => v.mov = 10).gameObject;
        // Holding the mouse for six seconds moves the object to z = mov, 10; releasing leaves it
        // there.
        Host.Mouse(V2(100, 100), true); World.Seconds(6);
        Assert.Equal(10, P(rev).z, 2);
        Host.Mouse(V2(100, 100), false); World.Seconds(2);
        Assert.Equal(10, P(rev).z, 2); // stops on release
        // Removed so its mouse handling plays no part in the swipe checks.
        O.Destroy(rev);

        var cam = World.Add<DirX>(Cam("Cam", true));
        var list = World.Make<ListingE>("List").gameObject;
        Swipe(V2(100, 100), V2(110, 200));
        Assert.Equal(Swiped.Up, ListingE.SwipeDirection);
        // A move of (2, 1) is too short to count as a swipe.
        Swipe(V2(100, 100), V2(102, 101));
        Assert.Equal(Swiped.None, ListingE.SwipeDirection);
        // A mouse press and release also counts: a move of (200, 10) reads as Right.
        Host.Mouse(V2(100, 100), true); F();
        Host.Mouse(V2(300, 110), false); F();
        Assert.Equal(Swiped.Right, ListingE.SwipeDirection);
        Assert.Equal(1, cam.got);
        World.Seconds(1);
        // After a second the listing object is expected at (0, 1, 0).
        Near(V3(0, 1, 0), P(list));
    }

    [Fact]
    public void J50_SpikesFallOnePerMessageMineAndStoneOnce()
    {
        World.New(9);
        // Seven active pieces: p0 to p2 for the ceiling, p3 and p4 for the mine, p5 as the stone's
        // spike and p6 as its white.
        var p = Objs(7, true);
        var frac = World.Make<Fractured>("Ceiling", f => f.fracSpike = new[] { p[0], p[1], p[2] }).gameObject;
        var mine = World.Make<FracMine>("Mine", m => m.fracSpike = new[] { p[3], p[4] }).gameObject;
        var stone = World.Make<BlastStone>("Stone", s => { s.fracSpike = new[] { p[5] }; s.whites = new[] { p[6] }; }).gameObject;
        foreach (var go in new[] { frac, mine, stone }) World.Send(go, "FracturedSpike", true);
        F(5);
        var rb = Rb(p[0]);
        // The ceiling's first spike gets a body with mass 5, drag 3, angular drag 6, only Z frozen
        // and the Dangerous tag, and falls below 0 in five frames; its second spike still has
        // none.
        Assert.True(rb.mass == 5 && rb.drag == 3 && rb.angularDrag == 6 && rb.constraints == RC.FreezePositionZ && p[0].tag == "Dangerous");
        Assert.True(P(p[0]).y < 0 && Rb(p[1]) == null);
        // One message is enough for the mine to arm both its spikes and for the stone to give its
        // spike a body.
        Assert.True(Rb(p[3]).mass == 8 && Rb(p[4]).angularDrag == 4 && p[4].tag == "Dangerous" && Rb(p[5]) != null);
        // The complement of FreezePositionY sets every other constraint flag, so the white may
        // only move along Y.
        Assert.Equal(~RC.FreezePositionY, Rb(p[6]).constraints);
        foreach (var go in new[] { frac, mine, stone }) World.Send(go, "FracturedSpike", true);
        F();
        // A second message drops exactly one more ceiling spike, leaving the third without a body.
        Assert.True(Rb(p[1]) != null && Rb(p[2]) == null);
        // The mine and stone pieces must not get a second Rigidbody on the repeat.
        foreach (var o in p[3..]) Assert.Single(o.GetComponents<Rigidbody>());
    }

    /// <summary>
    /// Runs its action once in its first Update and clears it, so each press happens inside a
    /// frame.
    /// </summary>
    class Press : MonoBehaviour { public Action click; void Update() { click?.Invoke(); click = null; } }

    // UI button presses, each run in a frame's Update as the event system runs it.
    static void Click(params Action[] clicks)
    {
        // One Press object and one frame per action, so chained presses run in separate frames in
        // the given order.
        foreach (var c in clicks) { World.Make<Press>("Press", p => p.click = c); F(); }
    }

    [Fact]
    public void J51_Level3HintsFreezeUntilSin1ChainEnds()
    {
        World.New(3);
        var some = Objs(5); some[0].SetActive(true);
        var h = World.Make<Hints>("Hints", x => x.some = some);
        F();
        // The hints freeze time from the start.
        Assert.Equal(0, Time.timeScale);
        // sin1 resumes time and hides the first hint.
        Click(h.sin1);
        Assert.True(Time.timeScale == 1 && !some[0].activeSelf);
        // Showing some[1] is expected to bring up some[2] and freeze time again.
        some[1].SetActive(true); F();
        Assert.True(some[2].activeSelf && Time.timeScale == 0);
        // After sin2 and sin3 only the last hint, some[4], is left showing.
        Click(h.sin2, h.sin3);
        Assert.True(some[4].activeSelf && !some[2].activeSelf && !some[3].activeSelf);
        // sin4 resumes time, hides the last hint and removes the Hints object; the extra frame
        // lets the removal take effect.
        Click(h.sin4); F();
        Assert.True(Time.timeScale == 1 && !some[4].activeSelf && !some[2].activeSelf);
        Assert.Null(GameObject.Find("Hints"));
    }

    [Fact]
    public void J51_Level11HintsChainAndBoatHints()
    {
        World.New(11);
        var people = World.Make<PeopleMoveS>("PeopleMoveS");
        var some = Objs(12);
        var h = World.Make<HintsW>("HintsW", x => x.some = some);
        // Showing some[8] freezes time and stops PeopleMoveS.
        some[8].SetActive(true); F();
        Assert.True(Time.timeScale == 0 && !people.movement);
        // some1 then some2 resume time and movement.
        Click(h.some1, h.some2); F();
        Assert.True(Time.timeScale == 1 && people.movement && !some[1].activeSelf);
        // Showing some[7] starts the second chain at some[2].
        some[7].SetActive(true); F();
        Assert.True(some[2].activeSelf && Time.timeScale == 0 && !people.movement);
        Click(h.some3, h.some4, h.some5, h.some6);
        Assert.True(some[6].activeSelf && !some[2].activeSelf && !some[5].activeSelf);
        // some7 ends the chain and removes HintsW.
        Click(h.some7); F();
        Assert.True(Time.timeScale == 1 && people.movement && !some[6].activeSelf);
        Assert.Null(GameObject.Find("HintsW"));

        // A fresh HintsW with new objects checks the boat hints apart from the chains.
        some = Objs(12);
        h = World.Make<HintsW>("HintsW", x => x.some = some);
        Click(h.boatb1);
        Assert.True(some[0].activeSelf);
        Click(h.boatb2);
        // Unity's == treats destroyed objects as null, so boatb2 is expected to destroy some[0]
        // and some[2] but keep some[3].
        Assert.True(some[0] == null && some[2] == null && some[3] != null);
    }

    [Fact]
    public void J52_Sector3W9HidesPlacesEveryTwoSeconds()
    {
        World.New(10);
        var place = Objs(6, true);
        GameObject non = World.Obj("Non", active: false), place2 = World.Obj("Place2", active: false);
        Action<Sector3W9> set = s => { s.place1 = place; s.placeNon = non; s.place2 = place2; };
        // Both zones get the same places; Blue starts in the Smelly zone at x 0.
        World.Add(Zone("Item", 100), set);
        World.Add(Zone("Smelly", 0), set);
        var blue = Blue(0);
        // Just before two seconds the first place is still on; just after, it is off and the
        // second is on.
        World.Seconds(1.9f);
        Assert.True(place[0].activeSelf);
        World.Seconds(0.2f);
        Assert.True(!place[0].activeSelf && place[1].activeSelf);
        // At about 6.1 seconds place2 has appeared, the third place is off and the fourth is on.
        World.Seconds(4);
        Assert.True(place2.activeSelf && !place[2].activeSelf && place[3].activeSelf);
        // By about 12.1 seconds the sixth place is off and placeNon has not appeared yet.
        World.Seconds(6);
        Assert.False(place[5].activeSelf || non.activeSelf);
        // Entering the Item zone at x 100 is expected to show placeNon.
        Move(blue, 100);
        Assert.True(non.activeSelf);
    }

    [Fact]
    public void J52_SmallHelpers()
    {
        World.New(10);
        var blocks = Objs(2, true);
        World.Make<TextureBlock>("TexBlock", t => { t.tranrs = World.Obj("Trans"); t.scaleTexBlock = blocks; });
        var bar = World.Bar("Circle", 40);
        var image = bar.gameObject.AddComponent<Image>();
        World.Make<CircleUIChange>("Change", c => { c.bar = bar.gameObject; c.filled = 80; });
        var stay = World.Obj("StayReflector");
        World.Make<StayHolder>("Holder", h => h.StayReflector = stay).transform.position = V3(3, 4, 5);
        World.Bar("Ro"); World.Obj("Off", active: false).AddComponent<EnergyBar>();
        var slider = World.Make<EnergyBarToolkit.EnergyBarUGUISlider>("Slider");
        var slot = World.Obj("Slot", active: false);
        World.Make<StoreSloting>("Store", s => s.slot = slot);
        // Console output is captured to check what StoreSloting prints, and the finally block puts
        // the old writer back even if a frame throws.
        var log = new System.IO.StringWriter(); var was = Console.Out; Console.SetOut(log);
        // The slot is activated between two frames so the store can react to the change.
        try { F(); slot.SetActive(true); F(); } finally { Console.SetOut(was); }
        Assert.False(blocks[0].activeSelf || blocks[1].activeSelf);
        // The expected 0.5 equals 40 / 80, the bar's value over filled.
        Assert.Equal(0.5f, image.fillAmount);
        // The reflector is expected to be moved onto the holder's position.
        Near(V3(3, 4, 5), P(stay));
        Assert.Equal("Hugh", log.ToString().Trim());
        // allBars is private, so it is read by reflection.
        var bars = slider.GetType().GetField("allBars", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(slider);
        Assert.Equal(2, ((EnergyBar[])bars).Length);
        slider.OnValueChanged();
        // BlockTouch is expected to reject a raycast, checked here with a zero point and no
        // camera.
        Assert.False(((ICanvasRaycastFilter)World.Make<BlockTouch>("Block")).IsRaycastLocationValid(Vector2.zero, null));
        var panel = World.Obj("PausePanel", active: false);
        // Pause shows the panel and freezes time.
        World.Make<Purchase>("PauseButton", p => p.pause = panel).Pause();
        Assert.True(panel.activeSelf && Time.timeScale == 0);
    }

    [Fact]
    public void J52_PlayersRideReflectorWhileEnablers8()
    {
        World.New(5);
        var refl = Box("Reflector", "Reflector", 0, 0, 4);
        var stay = World.Obj("BlueStay", parent: refl);
        // Nine enabler flags, all false, so riding stays off until index 8 is set.
        var world = World.Add<RayWorld>(refl, w => w.Enablers = new bool[9]);
        World.Add<StayOnReflector>(refl, s => s.blueStay = stay);
        // Blue is at x 10, outside the 4-unit reflector box, so riding here comes from the
        // messages and the flag rather than from contact.
        var blue = Blue(10);
        // Stay alone changes nothing while Enablers[8] is false.
        World.Send(refl, "Stay", true); F();
        Assert.Null(blue.transform.parent);
        // With the flag set, Blue becomes a child of the stay object and loses its Rigidbody.
        world.Enablers[8] = true; F();
        Assert.True(blue.transform.parent == stay.transform && Rb(blue) == null);
        // Raising the reflector by 20 carries Blue along as a child, to (10, 20, 0).
        refl.transform.position = V3(0, 20, 0);
        Near(V3(10, 20, 0), P(blue));
        // NoStay releases Blue and gives it a new body with drag 1 and rotation frozen.
        World.Send(refl, "NoStay", true); F();
        Assert.True(blue.transform.parent == null && Rb(blue).drag == 1 && Rb(blue).constraints == RC.FreezeRotation);
    }
}
