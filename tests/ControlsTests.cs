// Controls and powers (J23-J33): sticks, walking, aiming, reflectors, scaling, anti-gravity.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests start from a fresh scene made by World.New, directly or through Rpg and RayScene. They
/// drive input through Host (touches by finger id, the mouse and axes) and step the scene with
/// World.Frames, Click or Tap. Results are read from component fields, rigidbody velocities,
/// transforms and the logs of Rec receivers.
/// </summary>
public class ControlsTests
{
    /// <summary>Logs the control messages it gets, as the player or shooter would take them.</summary>
    public class Rec : MonoBehaviour
    {
        /// <summary>
        /// Messages are appended in arrival order, so a test can compare a whole sequence at once;
        /// Select's three messages, for example, give "1F 2T ORefl ".
        /// </summary>
        public string log = "";
        /// <summary>
        /// Each boolean message is logged as its key followed by T or F and a space.
        /// </summary>
        void L(string k, bool b) => log += k + (b ? "T " : "F ");
        void Trans1(bool b) => L("1", b);
        void Trans2(bool b) => L("2", b);
        void Trans3(bool b) => L("3", b);
        void AntiG(bool b) => L("G", b);
        void Stay(bool b) => L("S", b);
        void NoStay(bool b) => L("N", b);
        void TransObj(GameObject g) => log += "O" + g.name + " ";
        /// <summary>
        /// Only records that an Access array arrived; the tests check the array's contents on their
        /// own acc arrays.
        /// </summary>
        void Access(bool[] a) => log += "A ";
    }

    /// <summary>
    /// Mid is the centre of the 1024×768 screen that the pad comment assumes. Corner falls inside
    /// the 40×40 "Free" texture that RayScene places at the bottom-left, so clicking Corner presses
    /// that release button.
    /// </summary>
    static readonly Vector2 Mid = new Vector2(512, 384), Corner = new Vector2(20, 20);

    /// <summary>
    /// The stick's base texture; its 102.4 px radius is the unit for every force figure below, so a
    /// 51.2 px drag is half the radius.
    /// </summary>
    static GUITexture Pad()
    {
        var a = World.Make<GUITexture>("Pad");
        a.transform.localScale = new Vector3(0.2f, 0.2f, 1); // radius 102.4 px on 1024 wide
        return a;
    }

    /// <summary>
    /// Each stick gets its own pad and knob. right=true limits the stick to the right half of the
    /// screen (area x from 0.5, width 0.5), which is why Hold puts finger 1 at x 800. f=0 is the
    /// enum's first value; with it, J23 expects force to rise linearly, giving 0.5 at half the
    /// radius.
    /// </summary>
    static JoystickCircle Stick(bool right = false, JoystickCircle.OutputForceType f = 0)
    {
        var a = Pad();
        return World.Make<JoystickCircle>("Stick", j => { j.guiThumbArea = a; j.guiThumbFinger = World.Make<GUITexture>("Knob"); j.forceOutputType = f; if (right) j.areaAvailableRatio = new Rect(0.5f, 0, 0.5f, 1); });
    }

    /// <summary>
    /// The mouse-driven stick with the same pad, knob and optional right-half area, but with no
    /// force-curve choice.
    /// </summary>
    static JoystickCircleForWeb WebStick(bool right = false)
    {
        var a = Pad();
        return World.Make<JoystickCircleForWeb>("Web", j => { j.guiThumbArea = a; j.guiThumbFinger = World.Make<GUITexture>("Knob"); if (right) j.areaAvailableRatio = new Rect(0.5f, 0, 0.5f, 1); });
    }

    /// <summary>Lifts finger f (0 left stick, 1 right; web: the mouse), presses its stick and drags to deg (0 up, 90 right); the next step reads it.</summary>
    static void Hold(int f, float deg, bool web = false)
    {
        // Lifting the finger and the mouse, then waiting two frames, makes each Hold a fresh
        // press, so the stick recentres on the new start point instead of continuing an old drag.
        Host.Release(f); Host.Mouse(Vector2.zero, false); World.Frames(2);
        // Finger 0 starts in the left half and finger 1 at x 800, inside the right sticks' area.
        Vector2 at = new Vector2(f == 0 ? 200 : 800, 300);
        // The second point is (sin, cos)·60 px from the start: 90° gives (60, 0) and 0° gives (0,
        // 60). 60 px of the 102.4 px radius is about 0.59 of full force on the linear curve.
        foreach (Vector2 p in new[] { at, at + new Vector2(Mathf.Sin(deg * Mathf.Deg2Rad), Mathf.Cos(deg * Mathf.Deg2Rad)) * 60 })
        {
            if (web) Host.Mouse(p, true); else Host.Touch(f, p);
            World.Frames();
        }
    }

    /// <summary>
    /// Finger 5 is used so that a tap never lifts or moves fingers 0 and 1, which Hold may be
    /// holding.
    /// </summary>
    static void Tap(Vector2 p) { Host.Touch(5, p); World.Frames(); Host.Release(5); World.Frames(); }

    /// <summary>
    /// Gravity stays on unless the caller turns it off.
    /// </summary>
    static Rigidbody Body(string name = "Blue", string tag = "Player")
    {
        var go = World.Obj(name, tag);
        World.Add<BoxCollider>(go);
        return World.Add<Rigidbody>(go);
    }

    /// <summary>
    /// Sends the same sequence the ray selectors produce in J30: Trans1 false, Trans2 true, then
    /// the chosen object. The optional Access array carries per-mode flags for the RPG controllers.
    /// </summary>
    static void Select(Component to, GameObject obj, bool[] acc = null)
    {
        World.Send(to.gameObject, "Trans1", false); World.Send(to.gameObject, "Trans2", true); World.Send(to.gameObject, "TransObj", obj);
        if (acc != null) World.Send(to.gameObject, "Access", acc);
    }

    /// <summary>
    /// The bar starts at 3 energy units, so a few frames of anti-gravity use it up in J25. G starts
    /// inactive, and AGOning and AGOffing swap it with aG in J33.
    /// </summary>
    static AntiG Activator(GameObject play, GameObject shooter)
    {
        var ui = World.Make<Image>("Uiag"); var bar = World.Make<Image>("AntiGravity");
        World.Add<EnergyBar>(bar.gameObject, b => b.valueCurrent = 3);
        return World.Make<AntiG>("AGActivator", a => { a.play = play; a.shooter = shooter; a.aG = World.Obj("aG"); a.G = World.Obj("G", active: false); a.Uiag = ui.gameObject; a.UiagChild = bar.gameObject; });
    }

    /// <summary>Blue with sameForRPG facing +x, its camera pose (pitch 20, yaw 90), sticks and mode buttons 1..3.</summary>
    static sameForRPG Rpg(int trans = 100)
    {
        World.New();
        // trans sets the starting Trans energy, so the cut-off rule test can start it at 3 and
        // find the bar again by the name "Trans".
        World.Bar("ScoreManager"); World.Bar("Trans", trans); World.Bar("Ro", 100); World.Bar("Scale", 100);
        // This pose is the one the camera rotation assert in J27 expects back: pitch 20, yaw 90.
        var cam = World.Obj("Cam"); cam.transform.localEulerAngles = new Vector3(20, 90, 0);
        var tex = new GUITexture[4];
        // k copies i so each lambda keeps its own index. Textures sit at x 0, 100, 200 and 300, y
        // 650, 80 px square, so Tap(240, 690) lands on index 2 and Tap(340, 690) on index 3.
        for (int i = 0; i < 4; i++) { int k = i; tex[i] = World.Make<GUITexture>("Mode", g => g.pixelInset = new Rect(100 * k, 650, 80, 80)); }
        // With gravity off, only the controller's pushes change the velocity; yaw 90 makes the
        // body face +x.
        var rb = Body(); rb.useGravity = false; rb.transform.localEulerAngles = new Vector3(0, 90, 0);
        return World.Add<sameForRPG>(rb.gameObject, c => { c.joystickLeft = Stick(); c.joystickRight = Stick(true); c.cam = cam; c.target = rb.transform; c.GameTex = tex; c.distance = 10; });
    }

    static DamageManagerForW Enemy(Vector3 at)
    {
        // 1000 HP leaves room for the single hits the tests assert (1000 to 990). The 10-unit-tall
        // collider catches shots fired upward or across at different heights.
        var e = World.Make<DamageManagerForW>("Enemy", d => d.HP = 1000, "Enemy");
        e.transform.position = at;
        World.Add<BoxCollider>(e.gameObject).size = new Vector3(1, 10, 1);
        return e;
    }

    /// <summary>A launcher under the shooter, its forward along the shooter's up.</summary>
    static void Gun(GameObject shooter) =>
        World.Add<WeaponLauncher>(World.Obj("Launcher", "Untagged", shooter)).transform.localRotation = Quaternion.Euler(-90, 0, 0);

    static (Rec, Rec, GameObject, GameObject, GUITexture) RayScene()
    {
        World.New();
        // The camera sits 10 back on -z, so a click at Mid reaches the reflector at the origin.
        // The tests expect clicks at x 742 and 282 to reach objects placed at x 3 and x -3.
        World.Add<Camera>(World.Obj("Cam", "MainCamera")).transform.position = new Vector3(0, 0, -10);
        // Blue sits below the reflector; its position is the first point of the line drawn on
        // selection.
        var p = World.Make<Rec>("Blue"); p.transform.position = new Vector3(0, -3, 0);
        // The line starts disabled so the tests can see the selector turn it on.
        var r = World.Obj("Refl", "Reflector"); World.Add<BoxCollider>(r); World.Add<LineRenderer>(r).enabled = false;
        // Returns the player Rec, the shooter Rec, the reflector, the inactive "TRS" object that
        // is shown while something is chosen, and the 40×40 release button at the bottom-left.
        return (p, World.Make<Rec>("Shooter"), r, World.Obj("TRS", active: false), World.Make<GUITexture>("Free", g => g.pixelInset = new Rect(0, 0, 40, 40)));
    }

    [Fact]
    public void J23_TouchStickPlacesPadGivesAngleAndForceAndHoldsTheLinkedStick()
    {
        World.New();
        // The linked stick starts inactive. The test expects it to answer finger 1 while s is
        // held, and to be switched off and zeroed when s's finger lifts.
        var other = Stick(true); other.isActive = false;
        var s = Stick(); s.otherJoystickToControl = other;
        Host.Touch(0, new Vector2(200, 300)); World.Frames();
        // The pad moves to the press point in viewport units: 200/1024 and 300/768.
        Assert.True(s.guiThumbArea.transform.position == new Vector3(200 / 1024f, 300 / 768f, 0));
        // 51.2 px to the right is half of the 102.4 px radius. This gives angle π/2 (right,
        // measured from up), direction (1, 0) and linear force 0.5.
        Host.Touch(0, new Vector2(251.2f, 300)); World.Frames();
        Assert.Equal(Mathf.PI / 2, s.outputAngleRad, 3);
        Assert.True(s.outputXY == new Vector2(1, 0));
        Assert.Equal(0.5f, s.outputForce, 3);
        Host.Touch(1, new Vector2(800, 300)); World.Frames(); Host.Touch(1, new Vector2(800, 360)); World.Frames();
        Assert.True(other.outputForce > 0);
        Host.Release(0); World.Frames(3);
        Assert.True(s.outputForce == 0 && s.outputXY == Vector2.zero && !other.isActive && other.outputForce == 0);
    }

    [Fact]
    public void J24_MouseStickWorksInItsAreaAndPinsTheKnobAtTheRim()
    {
        World.New();
        var w = WebStick(); var pad = w.guiThumbArea.transform;
        // The 200 px drag is beyond the 102.4 px radius, so force clamps at 1 and the knob's
        // pixelInset.x stops at the rim, 102.4.
        Host.Mouse(new Vector2(200, 300), true); World.Frames(); Host.Mouse(new Vector2(400, 300), true); World.Frames();
        Assert.Equal(Mathf.PI / 2, w.outputAngleRad, 3);
        Assert.Equal(1f, w.outputForce);
        Assert.Equal(102.4f, w.guiThumbFinger.pixelInset.x, 2);
        // Releasing the button, wherever the mouse is, drops the force to 0.
        Host.Mouse(new Vector2(800, 300), false); World.Frames();
        Assert.Equal(0f, w.outputForce);
        Host.Mouse(new Vector2(800, 300), true); World.Frames(2); // outside its area
        // The pad is expected to stay at its last press point, (200, 300) in viewport units.
        Assert.True(w.outputForce == 0 && pad.position == new Vector3(200 / 1024f, 300 / 768f, 0));
    }

    [Fact]
    public void J25_SideOnStickWalksJumpsOncePerLandingAndAntiGravityRunsOut()
    {
        // Runs once with the touch controller same and once with the mouse controller sameForWeb;
        // both must pass the same checks.
        foreach (bool web in new[] { false, true })
        {
            World.New();
            var score = World.Bar("ScoreManager"); World.Bar("Trans");
            World.Make<GBlocks>("Finish", null, "Finish");
            // The ground lies 3 below Blue, so Blue falls and lands within the 40 counted frames.
            World.Make<BoxCollider>("Ground").transform.position = new Vector3(0, -3, 0);
            var rb = Body();
            if (web) World.Add<sameForWeb>(rb.gameObject, c => c.joystickLeft = WebStick());
            else World.Add<same>(rb.gameObject, c => c.joystickLeft = Stick());
            var ag = Activator(rb.gameObject, World.Make<Rec>("Shooter").gameObject);
            var anti = ag.UiagChild.GetComponent<EnergyBar>();
            // 20° from straight up lies in the jump sector; the sector rule test shows 0° is idle
            // and 30° is a pure jump.
            Hold(0, 20, web);
            int jumps = 0;
            // Counts the frames in which vertical velocity rose.
            for (int i = 0; i < 40; i++) { float vy = rb.velocity.y; World.Frames(); if (rb.velocity.y > vy) jumps++; }
            Assert.Equal(2, jumps); // at once, then on landing on the ground
            // A push right adds +x velocity and turns the body to yaw 180; a push left adds -x and
            // turns it back to identity.
            Hold(0, 90, web); float vx = rb.velocity.x; World.Frames();
            Assert.True(rb.velocity.x > vx && rb.transform.rotation == Quaternion.Euler(0, 180, 0));
            Hold(0, -90, web); vx = rb.velocity.x; World.Frames();
            Assert.True(rb.velocity.x < vx && rb.transform.rotation == Quaternion.identity);
            // With anti-gravity on, Blue is expected to flip upside down (z 180) with gravity off,
            // while straight up still moves nothing.
            Hold(0, 0, web); ag.AGOning(); World.Frames(); // straight up is idle
            Assert.True(rb.transform.rotation == Quaternion.Euler(0, 0, 180) && !rb.useGravity);
            // Five frames of pushing should spend the 3-unit bar to below 1. The spent amount goes
            // to ScoreManager, G hides, gravity returns, and Blue stands upright facing right.
            Hold(0, 90, web); World.Frames(5);
            Assert.True(anti.valueCurrent < 1 && score.valueCurrent == 3 - anti.valueCurrent && !ag.G.activeSelf);
            Assert.True(rb.useGravity && rb.transform.rotation == Quaternion.Euler(0, 180, 0));
        }
    }

    [Fact]
    public void J26_ButtonsPushAndJumpByTouchOrMouseAndReleaseStops()
    {
        World.New();
        // B(x) makes a 100×100 button at x: left spans 0–100, right 200–300 and jump 400–500.
        GUITexture B(float x) => World.Make<GUITexture>("B", g => g.pixelInset = new Rect(x, 0, 100, 100));
        var p = World.Make<LeftRightJump>("Blue", c => { c.guiLeft = B(0); c.guiRight = B(200); c.guiJump = B(400); });
        var rb = p.GetComponent<Rigidbody>(); rb.useGravity = false;
        // (250, 50) lies inside the right button.
        Host.Touch(0, new Vector2(250, 50)); World.Frames(2);
        Assert.True(rb.velocity.x > 0 && p.transform.rotation == Quaternion.Euler(0, 180, 0));
        Host.Release(0); World.Frames();
        Assert.True(rb.velocity == Vector3.zero);
        Host.Mouse(new Vector2(50, 50), true); World.Frames(2);
        Assert.True(rb.velocity.x < 0 && p.transform.rotation == Quaternion.identity);
        Host.Mouse(new Vector2(50, 50), false); World.Frames();
        Assert.True(rb.velocity == Vector3.zero);
        // Held for three frames with gravity off, the jump is expected to set vy to exactly 1
        // once, not add to it each frame.
        Host.Touch(0, new Vector2(450, 50)); World.Frames(3);
        Assert.Equal(1f, rb.velocity.y, 3); // one jump while held
    }

    [Fact]
    public void J27_RpgStickWalksRelativeToFacingJumpsAndCameraStaysInFrontOfWalls()
    {
        var b = Rpg(); var rb = b.GetComponent<Rigidbody>(); var cam = b.cam.transform;
        // Push measures one frame's velocity change after a fresh Hold, so effects of earlier
        // holds are subtracted out.
        Vector3 Push(float deg) { Hold(0, deg); var v = rb.velocity; World.Frames(); return rb.velocity - v; }
        // With camera yaw 90, forward is +x: 10° is nearly forward, 90° is to the right of +x
        // (which is -z), and 180° is backward.
        Assert.True(Push(10).x > 0);  // forward is +x: the camera's yaw
        Assert.True(Push(90).z < 0);  // right of +x
        Assert.True(Push(180).x < 0);
        World.Send(b.gameObject, "BlueJump", true); World.Frames();
        Assert.True(rb.velocity.y > 0 && !b.grounded);
        // The camera orbits a point 1.7 above the body, at the distance of 10 set in Rpg.
        Vector3 head = rb.transform.position + Vector3.up * 1.7f;
        Assert.Equal(10f, Vector3.Distance(cam.position, head), 3);
        Assert.Equal(Quaternion.Euler(20, 90, 0), cam.rotation);
        // The wall is 1 thick and centred 4.7 behind the head on -x, so its near face is 4.2 away
        // horizontally.
        var wall = World.Make<BoxCollider>("Wall", w => w.size = new Vector3(1, 20, 20));
        wall.transform.position = head + new Vector3(-4.7f, 0, 0);
        World.Frames(); head = rb.transform.position + Vector3.up * 1.7f;
        // Pitched 20°, the camera's line back from the head meets that face at 4.2 / cos 20° ≈
        // 4.47. The camera is expected 0.1 short of it, at about 4.37.
        Assert.Equal(4.2f / Mathf.Cos(20 * Mathf.Deg2Rad) - 0.1f, Vector3.Distance(cam.position, head), 2);
        Hold(1, 10); Host.Axis("Mouse Y", 10); Host.Mouse(Mid, true); World.Frames(3); // pitch stops at yMaxLimit
        Assert.Equal(80f, cam.eulerAngles.x, 3);
    }

    [Fact]
    public void J28_CompanionsFollowAfterMoveStopOnStayJumpWithBlueAndShootFires()
    {
        // The enemy is 7 above the gun, whose launcher points up, so the shot at the end hits it.
        var b = Rpg(); var e = Enemy(new Vector3(0, 10, 0));
        var gun = World.Obj("Gun"); gun.transform.position = new Vector3(0, 3, 0); Gun(gun);
        // The test expects the clicks at the listed points to land on the zone's Move, jump, Stay
        // and shoot controls.
        var zone = World.Make<PeopleMoveS>("Zone", z => { z.blue = b.gameObject; z.shooter = gun; });
        World.Add<BoxCollider>(zone.gameObject, c => { c.isTrigger = true; c.size = Vector3.one * 10; });
        var rb = Body("Friend"); rb.useGravity = false; rb.transform.position = new Vector3(2, 0, 0);
        // The companion shares Blue's left stick and starts disabled; clicking Move is expected to
        // enable it.
        var f = World.Add<sameRPGForPeople>(rb.gameObject, c => { c.joystickLeft = b.joystickLeft; c.blue = b.gameObject; c.enabled = false; });
        World.Make<BoxCollider>("Ground").transform.position = new Vector3(2, -1, 0);
        World.Click(new Vector2(100, 68)); // Move
        Assert.True(f.enabled);
        Hold(0, 10); var v = rb.velocity; World.Frames();
        Assert.True(rb.velocity.x > v.x); // Blue faces +x
        World.Click(new Vector2(590, 68)); // jump
        // One jump click raises both the companion and Blue.
        Assert.True(rb.velocity.y > 0 && b.GetComponent<Rigidbody>().velocity.y > 0);
        World.Click(new Vector2(366, 68)); // Stay
        Assert.False(f.enabled);
        Host.Mouse(new Vector2(847, 68), true); World.Frames(); // shoot
        Assert.Equal(990, e.HP);
    }

    [Fact]
    public void J29_RightStickAimsAndShootsTheEnemyAndAStrongPullTiltsTheRoot()
    {
        World.New();
        // The enemy stands 5 to the right at height 1.5, in line with an aim to the right.
        var e = Enemy(new Vector3(5, 1.5f, 0));
        var root = World.Obj("Blue", "Player");
        // The touch shooter sits under root Blue, and the web shooter sits under root2, 3 higher;
        // both launchers point up along their shooter.
        Gun(World.Add<Shooter>(World.Obj("Shooter", "Untagged", root), c => c.joystickRight = Stick(true)).gameObject);
        var root2 = World.Obj("Blue2"); root2.transform.position = new Vector3(0, 3, 0);
        Gun(World.Add<ShooterForWeb>(World.Obj("ShooterW", "Untagged", root2), c => c.joystickRight = WebStick(true)).gameObject);
        // Holding the right stick at 90° aims right, at the enemy, and fires one 10-point hit.
        Hold(1, 90); World.Frames();
        Assert.Equal(990, e.HP);
        // Pulling straight down (180°) is expected to tilt the root by -45° about z.
        Hold(1, 180); World.Frames();
        Assert.Equal(Quaternion.Euler(0, 0, -45), root.transform.rotation);
        int hp = e.HP;
        Hold(1, 90, true); World.Frames();
        Assert.True(e.HP < hp);
    }

    [Fact]
    public void J30_ReflectorTapShowsItsLineAndSendsItAndTheReleaseButtonFreesIt()
    {
        // Four runs, each on a fresh RayScene, cover the RayRotater, RayWOS, RayLaser and RayWorld
        // selectors in turn.
        var (p, s, r, b, free) = RayScene(); var line = r.GetComponent<LineRenderer>();
        World.Make<RayRotater>("Ray", c => { c.play = p.gameObject; c.shooter = s.gameObject; c.TransRoScaleB = b; c.trstex = free; });
        Host.FrameTime = 0.01f; // clicks in frames without a fixed step count too
        Time.timeScale = 0; World.Click(Mid); Time.timeScale = 1; // paused: no click is taken
        World.Click(Mid);
        // Selecting shows TRS and draws the line from Blue to the reflector.
        Assert.True(b.activeSelf && line.enabled && line.GetPosition(0) == p.transform.position && line.GetPosition(1) == r.transform.position);
        World.Click(Corner);
        Assert.False(b.activeSelf || line.enabled);
        // The shooter's log holds the selection (1F 2T ORefl) and then the release (1T 2F).
        Assert.Equal("1F 2T ORefl 1T 2F ", s.log);

        (p, s, r, b, free) = RayScene();
        // Puts a Dangerous object at x 3 and an untagged stone at x -3, each with a collider and a
        // line.
        foreach (var (n, t, x) in new[] { ("Danger", "Dangerous", 3f), ("XYStone", "Untagged", -3f) })
        {
            var d = World.Obj(n, t); d.transform.position = new Vector3(x, 0, 0);
            World.Add<BoxCollider>(d); World.Add<LineRenderer>(d);
        }
        World.Make<RayWOS>("Ray", c => { c.play = p.gameObject; c.shooter = s.gameObject; c.TransRoScaleB = b; c.trstex = free; });
        Host.FrameTime = 0.01f;
        Time.timeScale = 0; World.Click(Mid); Time.timeScale = 1;
        // Choosing Danger is expected to send 1F 2F 3T with the object, the release 1T 2F 3F, and
        // choosing the stone 2F 1F 2T with the object.
        World.Click(new Vector2(742, 384)); World.Click(Corner); World.Click(new Vector2(282, 384));
        Assert.Equal("1F 2F 3T ODanger 1T 2F 3F 2F 1F 2T OXYStone ", p.log);
        World.Click(Mid); // a reflector after the stone: its line alone shows, to it
        Assert.True(r.GetComponent<LineRenderer>().GetPosition(1) == r.transform.position && !GameObject.Find("XYStone").GetComponent<LineRenderer>().enabled);
        World.Click(new Vector2(742, 384)); // then a block: the reflector is let go
        // The shooter gets the reflector selection and then the Danger one, with no release
        // between them.
        Assert.EndsWith("1F 2T ORefl 1F 2F 3T ODanger ", s.log);

        (p, s, r, b, free) = RayScene(); line = r.GetComponent<LineRenderer>();
        // RayLaser sits on the reflector itself with no scale-up button of its own, and the run
        // uses taps rather than clicks.
        Laser(p, s, b, free, r, null);
        World.Tap(Mid);
        Assert.True(b.activeSelf && line.enabled);
        World.Tap(Corner);
        Assert.False(b.activeSelf || line.enabled);
        Assert.Equal("1F 2T ORefl 1T 2F ", p.log);

        (p, s, r, b, free) = RayScene(); line = r.GetComponent<LineRenderer>();
        // The Rec on the reflector logs its Stay and NoStay messages; the kinematic body is
        // expected to be freed while the reflector is chosen.
        var rec = World.Add<Rec>(r); var body = World.Add<Rigidbody>(r, k => k.isKinematic = true);
        // joy lists the player, the shooter and four control objects whose GUITextures the
        // selector shows or hides.
        var joy = new[] { p.gameObject, s.gameObject, World.Obj("Mark"), World.Obj("Move"), World.Obj("Turn"), World.Obj("Size") };
        for (int i = 2; i < 6; i++) World.Add<GUITexture>(joy[i]);
        // Which controls show depends on Enablers; with these, the test expects Mark, Move and
        // Turn shown and Size hidden.
        World.Add<RayWorld>(r, c => { c.joy = joy; c.trstex = free; c.Enablers = new[] { true, false, false, true, false, false, false, false, false }; });
        var r2 = World.Obj("Refl2", "Reflector"); r2.transform.position = new Vector3(3, 0, 0);
        // A second reflector at x 3 with its RayWorld disabled and no modes enabled, used as
        // another target.
        World.Add<BoxCollider>(r2); World.Add<LineRenderer>(r2); World.Add<RayWorld>(r2, c => { c.Enablers = new bool[9]; c.enabled = false; });
        Host.FrameTime = 0.01f;
        Time.timeScale = 0; World.Tap(Mid); Time.timeScale = 1;
        World.Tap(Corner); World.Tap(Mid); // a release before any choice does nothing more
        Assert.True(joy[2].activeSelf && joy[3].activeSelf && joy[4].activeSelf && !joy[5].activeSelf && line.enabled && !body.isKinematic);
        World.Tap(Corner);
        Assert.True(!joy[2].activeSelf && !joy[3].activeSelf && !line.enabled && body.isKinematic);
        Assert.Equal("1T 2F 1F 2T ORefl A 1T 2F ", p.log);
        // Choosing sends Stay true and NoStay false; releasing sends the reverse.
        Assert.Equal("ST NF NT SF ", rec.log);
        // Tapping the second reflector while this one is chosen repeats the release sequence on
        // this one and makes its body kinematic again.
        World.Tap(Mid); World.Tap(new Vector2(742, 384)); // choosing another reflector lets go of this one
        Assert.True(body.isKinematic && joy[2].activeSelf);
        Assert.Equal("ST NF NT SF ST NF NT SF ", rec.log);
    }

    static RayLaser Laser(Rec p, Rec s, GameObject shown, GUITexture free, GameObject on, GUITexture up)
    {
        // "None" fills every scale-button slot the test does not press.
        var x = World.Make<GUITexture>("None");
        return World.Add<RayLaser>(on, c =>
        {
            c.play = p.gameObject; c.shooter = s.gameObject; c.scaleTex = new[] { shown }; c.TransRoScale = free; c.scale = 0.1f;
            c.guiUpScaleUp = up ?? x;
            c.guiDownScaleUp = c.guiLeftScaleUp = c.guiRightScaleUp = c.guiUpScaleDown = c.guiDownScaleDown = c.guiLeftScaleDown = c.guiRightScaleDown = x;
        });
    }

    [Fact]
    public void J31_SideOnSticksPushAndTurnTheChosenReflectorForEnergyAndScore()
    {
        World.New();
        // Trans and Ro start at 100; ScoreManager starts at its default.
        var score = World.Bar("ScoreManager"); var tr = World.Bar("Trans", 100); var ro = World.Bar("Ro", 100);
        var root = Body("Mirror", "Untagged"); root.useGravity = false;
        var refl = World.Obj("Refl", "Reflector", root.gameObject);
        // All four controllers get the same selection, so either input device moves the mirror
        // root.
        Select(World.Make<same>("P", c => c.joystickLeft = Stick()), refl);
        Select(World.Make<Shooter>("S", c => c.joystickRight = Stick(true)), refl);
        Select(World.Make<sameForWeb>("PW", c => c.joystickLeft = WebStick()), refl);
        Select(World.Make<ShooterForWeb>("SW", c => c.joystickRight = WebStick(true)), refl);
        Hold(0, 90); float vx = root.velocity.x; World.Frames();
        Assert.True(root.velocity.x > vx);
        Hold(1, 45); World.Frames(); Host.Touch(1, new Vector2(860, 300)); World.Frames(2); // a fresh press does not turn: 45 to 90 does
        // The test expects the 45° to 90° stick sweep to turn the root by -22.5° about z.
        Assert.Equal(Quaternion.Euler(0, 0, -22.5f), root.transform.rotation);
        // Finger 0 is lifted first so the touch stick no longer pushes while the mouse drives
        // left.
        Host.Release(0); Hold(0, -90, true); vx = root.velocity.x; World.Frames();
        Assert.True(root.velocity.x < vx);
        Hold(1, 45, true); World.Frames(); Host.Mouse(new Vector2(860, 300), true); World.Frames(2);
        // The mouse sweep adds another -22.5°, for -45° in total.
        Assert.Equal(Quaternion.Euler(0, 0, -45), root.transform.rotation);
        Assert.True(tr.valueCurrent < 100 && ro.valueCurrent < 100);
        // Score gains exactly what both bars lost: 200 - Trans - Ro.
        Assert.Equal(200 - tr.valueCurrent - ro.valueCurrent, score.valueCurrent);
    }

    [Fact]
    public void J31_RpgSticksSteerTheReflectorInTheModeAccessAndModeButtonsPick()
    {
        var b = Rpg(); var t = b.GameTex;
        // The gun gets only mode textures 1 and 2 to show or dim.
        var gun = World.Make<ShooterForRPG>("Gun", c => { c.joystickRight = b.joystickRight; c.GameTex = new[] { t[1], t[2] }; });
        var refl = Body("Refl", "Reflector"); refl.useGravity = false; refl.transform.position = new Vector3(5, 0, 0);
        // acc marks modes 1, 2, 4 and 5 as allowed; the controllers write the active-mode flags
        // into the same array.
        var acc = new bool[9]; acc[1] = acc[2] = acc[4] = acc[5] = true;
        Select(b, refl.gameObject, acc); Select(gun, refl.gameObject, acc);
        World.Frames();
        // After one frame, the controllers are expected to set acc[0] (move), show texture 1 fully
        // and dim texture 2.
        Assert.True(acc[0] && t[1].color.a == 1 && t[2].color.a < 1); // the first shown mode: move
        Hold(0, 90); Hold(1, 10); World.Frames();
        // Left stick at 90° pushes the reflector along +x; right stick at 10° pushes it along +z.
        Assert.True(refl.velocity.x > 0 && refl.velocity.z > 0); // left stick along x, right along z
        Tap(new Vector2(240, 690)); World.Frames();
        // Tapping texture 2 switches to turn (acc[3]); the right stick, still held, then yaws the
        // reflector.
        Assert.True(acc[3] && !acc[0] && refl.transform.eulerAngles.y > 0); // turn
        Host.Release(1); Tap(new Vector2(340, 690)); World.Frames();
        // Texture 3 is scale (acc[7]), and the left stick held right shrinks the reflector.
        Assert.True(acc[7] && refl.transform.localScale.x < 1); // scale: left shrinks
        World.Frames(20);
        Assert.Equal(0.1f, refl.transform.localScale.x, 3); // and stops short of zero
        Tap(new Vector2(240, 690)); Hold(0, 10); World.Frames();
        Assert.True(refl.transform.eulerAngles.x > 0); // tilt: stick up tilts a reflector with no tilt
    }

    [Fact]
    public void J32_HeldScaleButtonsGrowOrShrinkTheirPartsAndRayLaserPaysScaleEnergy()
    {
        World.New();
        var house = World.Obj("House"); var a = World.Obj("A", "Untagged", house); var roof = World.Obj("Roof", "Untagged", a);
        var up = World.Make<GUITexture>("Up", g => g.pixelInset = new Rect(0, 0, 100, 100));
        var down = World.Make<GUITexture>("Down", g => g.pixelInset = new Rect(200, 0, 100, 100));
        var x = World.Make<GUITexture>("None");
        // The asserts expect the up button to grow Roof (A's child) in y and the left-down button
        // to shrink House (A's parent) in x.
        World.Add<Scaling>(World.Obj("Btns", "Untagged", a), c =>
        {
            c.scale = 0.1f; c.guiUpScaleUp = up; c.guiLeftScaleDown = down;
            c.guiDownScaleUp = c.guiLeftScaleUp = c.guiRightScaleUp = c.guiUpScaleDown = c.guiDownScaleDown = c.guiRightScaleDown = x;
        });
        // Three held frames at 0.1 each give 1 + 3 × 0.1 = 1.3; the two frames after release
        // confirm growth stops.
        Host.Touch(0, new Vector2(50, 50)); World.Frames(3); Host.Release(0); World.Frames(2);
        Assert.Equal(1.3f, roof.transform.localScale.y, 3);
        // Three frames of shrinking give 1 - 3 × 0.1 = 0.7.
        Host.Mouse(new Vector2(250, 50), true); World.Frames(3); Host.Mouse(new Vector2(250, 50), false); World.Frames(2);
        Assert.Equal(0.7f, house.transform.localScale.x, 3);

        var (p, s, r, b, free) = RayScene();
        // The reflector is nested as Top/Mid/Refl, and Top is the part the scale button is
        // expected to grow.
        var top = World.Obj("Top"); r.transform.SetParent(World.Obj("Mid", "Untagged", top).transform, false);
        var score = World.Bar("ScoreManager"); var energy = World.Bar("Scale", 4);
        // The Collstop collider far below should be disabled while nothing scales and enabled
        // while scaling runs.
        var stop = World.Obj("Stop", "Collstop"); stop.transform.position = new Vector3(0, -20, 0);
        var col = World.Add<BoxCollider>(stop); World.Add<Collstop>(stop);
        Laser(p, s, b, free, r, up);
        World.Tap(Mid);
        Assert.False(col.enabled);
        // Finger 1 presses the up button, which spans x 0–100.
        Host.Touch(1, new Vector2(50, 50)); World.Frames(2);
        Assert.True(col.enabled);
        World.Frames(3);
        // Energy falls from 4 to 1 and score reaches 2; Top grows by two 0.1 steps to 1.2; the
        // collider turns off once scaling stops.
        Assert.Equal(1, energy.valueCurrent); Assert.Equal(2, score.valueCurrent); // no score for the last point
        Assert.Equal(1.2f, top.transform.localScale.y, 3);
        Assert.False(col.enabled);
    }

    [Fact]
    public void J33_AntiGravityButtonsSendAntiGShowTheBarRefillAndHide()
    {
        World.New();
        var p = World.Make<Rec>("Blue"); var s = World.Make<Rec>("Shooter");
        var ag = Activator(p.gameObject, s.gameObject);
        var ui = ag.Uiag.GetComponent<Image>(); var bar = ag.UiagChild.GetComponent<Image>();
        ag.AGOning();
        // AGOning hides aG and shows G and both images; AGOffing reverses all four. Each sends
        // AntiG to the player and the shooter, true then false.
        Assert.True(!ag.aG.activeSelf && ag.G.activeSelf && ui.enabled && bar.enabled);
        ag.AGOffing();
        Assert.True(ag.aG.activeSelf && !ag.G.activeSelf && !ui.enabled && !bar.enabled);
        Assert.Equal("GT GF ", p.log); Assert.Equal("GT GF ", s.log);
        // AGA is expected to show aG again and refill the bar to 1100.
        ag.aG.SetActive(false); World.Send(ag.gameObject, "AGA", true); World.Frames();
        Assert.True(ag.aG.activeSelf);
        Assert.Equal(1100, ag.UiagChild.GetComponent<EnergyBar>().valueCurrent);
        // OffAG after AGOning ends anti-gravity the way AGOffing does.
        ag.AGOning(); World.Send(ag.gameObject, "OffAG", true); World.Frames();
        Assert.True(!ag.G.activeSelf && !ui.enabled && !bar.enabled);
        Assert.Equal("GT GF GT GF ", s.log); // the run-out ends anti-gravity for the shooter
    }

    [Fact]
    public void Rule_ForceCurvesAtHalfRadiusAndBeyondTheRim()
    {
        World.New();
        var cubic = Stick(false, JoystickCircle.OutputForceType.Cubic); var exp = Stick(false, JoystickCircle.OutputForceType.Exponential);
        // One touch drives both sticks. At half the radius, cubic gives 0.5³ = 0.125 and
        // exponential gives (e^0.5 − 1)/(e − 1) ≈ 0.378.
        Host.Touch(0, new Vector2(200, 300)); World.Frames(); Host.Touch(0, new Vector2(251.2f, 300)); World.Frames();
        Assert.Equal(0.125f, cubic.outputForce, 3);
        Assert.Equal((Mathf.Exp(0.5f) - 1) / (Mathf.Exp(1) - 1), exp.outputForce, 3);
        // At 200 px, past the rim, both curves clamp at 1.
        Host.Touch(0, new Vector2(400, 300)); World.Frames();
        Assert.True(cubic.outputForce == 1 && exp.outputForce == 1);
    }

    [Fact]
    public void Rule_SideOnSectorsStraightUpIsIdleNearUpJumpsAndTheOverlapDoesBoth()
    {
        World.New(); World.Bar("Trans"); World.Bar("ScoreManager");
        var rb = Body(); rb.useGravity = false;
        var p = World.Add<same>(rb.gameObject, c => c.joystickLeft = Stick());
        // Straight up moves nothing and leaves grounded true.
        Hold(0, 0); World.Frames();
        Assert.True(rb.velocity == Vector3.zero && p.grounded);
        // At 30° the push is a pure jump: velocity exactly (0, 1, 0).
        Hold(0, 30); World.Frames();
        Assert.True(rb.velocity == new Vector3(0, 1, 0));
        // grounded is reset so the jump is allowed again; at 47° the push both moves (+x) and
        // jumps (vy above 1.5).
        Hold(0, 47); p.grounded = true; World.Frames();
        Assert.True(rb.velocity.x > 0 && rb.velocity.y > 1.5f);
    }

    [Fact]
    public void Rule_EnergyCutOffAtOneEndsTheReflectorMode()
    {
        World.New();
        // Trans starts at 3 so the cut-off is reached within a few frames.
        var score = World.Bar("ScoreManager"); var tr = World.Bar("Trans", 3);
        var root = Body("Mirror", "Untagged"); root.useGravity = false;
        Select(World.Make<same>("P", c => c.joystickLeft = Stick()), root.gameObject);
        // Five frames spend Trans from 3 down to 1 (score 2); the next frame leaves velocity
        // unchanged, so pushing has stopped.
        Hold(0, 90); World.Frames(5);
        float vx = root.velocity.x; World.Frames();
        Assert.True(vx > 0 && root.velocity.x == vx);
        Assert.Equal(1, tr.valueCurrent); Assert.Equal(2, score.valueCurrent);

        // The same cut-off for the RPG controller: with only mode 1 allowed and Trans at 3,
        // reaching 1 ends move mode (acc[0] false).
        var b = Rpg(3);
        var refl = Body("Refl", "Reflector"); refl.useGravity = false; refl.transform.position = new Vector3(5, 0, 0);
        var acc = new bool[9]; acc[1] = true;
        Select(b, refl.gameObject, acc);
        Hold(0, 90); World.Frames(5);
        Assert.False(acc[0]);
        Assert.Equal(1, GameObject.Find("Trans").GetComponent<EnergyBar>().valueCurrent);
    }
}
