// Stand-in replacement of iTween: Hash, MoveTo, MoveBy, MoveAdd, RotateAdd (linear tweens run by the frame loop) and PutOnPath.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component added to the target. After "delay" seconds (default 0) its
/// Update moves the transform over "time" seconds (default 1) of scaled time, ends exactly at the
/// target and removes itself. Ease types are accepted and the motion is linear. Relative tweens
/// keep any motion made by others meanwhile, so tweens started on the same object add up.
/// </summary>
public class iTween : MonoBehaviour
{
    private enum Kind { MoveTo, MoveBy, MoveAdd, RotateAdd }

    private Kind kind;
    private Hashtable args;
    private float time = 1f;
    private float delay;
    private float elapsed;
    private bool begun;
    private bool isLocal;
    private Vector3 from;      // position the tween moves from (shifted by others' motion for relative tweens)
    private Vector3 delta;     // world displacement (MoveBy, MoveAdd) or local euler angles (RotateAdd)
    private Vector3 to;        // MoveTo target
    private bool[] axes = { true, true, true }; // axes MoveTo sets: those given ("position" sets all)
    private Vector3 lastSet;   // position set on the last step
    private float lastFraction;

    /// <summary>Key, value, key, value, ...</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
            throw new ArgumentException("iTween.Hash needs key, value pairs");
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>To the "position" given, or to the "x", "y", "z" given (world space unless "islocal").</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }

    /// <summary>By "amount" or "x", "y", "z" along the object's own axes.</summary>
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }

    /// <summary>By "amount" or "x", "y", "z" in world space.</summary>
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }

    /// <summary>Adds "amount" or "x", "y", "z" euler angles, about the object's own axes.</summary>
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd); }

    /// <summary>Places target at that fraction (0 to 1) of the length of the polyline through path.</summary>
    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        if (path == null || path.Length == 0)
            return;
        float total = 0f;
        for (int i = 1; i < path.Length; i++)
            total += Vector3.Distance(path[i - 1].position, path[i].position);
        float left = Mathf.Clamp01(percent) * total;
        for (int i = 1; i < path.Length; i++)
        {
            Vector3 a = path[i - 1].position, b = path[i].position;
            float length = Vector3.Distance(a, b);
            if (left <= length && length > 0f)
            {
                target.transform.position = Vector3.Lerp(a, b, left / length);
                return;
            }
            left -= length;
        }
        target.transform.position = path[path.Length - 1].position;
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        if (Has(args, "time")) tween.time = Number(args, "time");
        if (Has(args, "delay")) tween.delay = Number(args, "delay");
        if (Has(args, "islocal")) tween.isLocal = (bool)Get(args, "islocal");
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!begun)
            Begin();
        float fraction = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
        Step(fraction);
        if (fraction >= 1f)
            Destroy(this);
    }

    private void Begin()
    {
        begun = true;
        Vector3 current = Position();
        from = current;
        lastSet = current;
        if (kind == Kind.MoveTo)
        {
            to = current;
            if (Has(args, "position"))
            {
                object p = Get(args, "position");
                to = p is Transform ? (isLocal ? ((Transform)p).localPosition : ((Transform)p).position) : (Vector3)p;
            }
            else
                axes = new bool[] { Has(args, "x"), Has(args, "y"), Has(args, "z") };
            if (Has(args, "x")) to.x = Number(args, "x");
            if (Has(args, "y")) to.y = Number(args, "y");
            if (Has(args, "z")) to.z = Number(args, "z");
            return;
        }
        delta = Has(args, "amount") ? (Vector3)Get(args, "amount") : Vector3.zero;
        if (Has(args, "x")) delta.x = Number(args, "x");
        if (Has(args, "y")) delta.y = Number(args, "y");
        if (Has(args, "z")) delta.z = Number(args, "z");
        if (kind == Kind.MoveBy)
            delta = transform.TransformDirection(delta);
    }

    private void Step(float fraction)
    {
        if (kind == Kind.RotateAdd)
        {
            transform.localRotation = transform.localRotation * Quaternion.Euler(delta * (fraction - lastFraction));
            lastFraction = fraction;
            return;
        }
        Vector3 current = Position();
        Vector3 next;
        if (kind == Kind.MoveTo)
        {
            // Only the axes given are set; the others keep what anything else does to them.
            Vector3 along = fraction >= 1f ? to : Vector3.Lerp(from, to, fraction);
            next = new Vector3(axes[0] ? along.x : current.x, axes[1] ? along.y : current.y, axes[2] ? along.z : current.z);
        }
        else
        {
            from += current - lastSet; // keep what others moved since the last step
            next = fraction >= 1f ? from + delta : from + delta * fraction;
        }
        SetPosition(next);
        lastSet = Position();
    }

    // MoveBy and MoveAdd work in world space; MoveTo in local space when "islocal" is true.
    private Vector3 Position()
    {
        return kind == Kind.MoveTo && isLocal ? transform.localPosition : transform.position;
    }

    private void SetPosition(Vector3 p)
    {
        if (kind == Kind.MoveTo && isLocal)
            transform.localPosition = p;
        else
            transform.position = p;
    }

    private static bool Has(Hashtable args, string key)
    {
        return Key(args, key) != null;
    }

    private static object Get(Hashtable args, string key)
    {
        return args[Key(args, key)];
    }

    private static float Number(Hashtable args, string key)
    {
        return Convert.ToSingle(Get(args, key), System.Globalization.CultureInfo.InvariantCulture);
    }

    // Keys match regardless of case ("easeType", "easetype").
    private static object Key(Hashtable args, string key)
    {
        foreach (object k in args.Keys)
        {
            if (k is string && string.Equals((string)k, key, StringComparison.OrdinalIgnoreCase))
                return k;
        }
        return null;
    }
}
