// A small working replacement for the iTween tween plug-in, written from the game's calls: MoveTo,
// ScaleTo and RotateTo with the keys the scripts pass (x, y, z, time, easetype, looptype, islocal,
// oncomplete, oncompletetarget). Each tween is a MonoBehaviour on the tweened object that moves
// linearly over game time in its Update, so it waits while the object is inactive.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    public enum LoopType { none, pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float elapsed;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);

    /// <summary>A new tween replaces the running one of the same kind on that object.</summary>
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList())
        {
            Player.Remove(running);
        }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    void Update()
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        if (!begun)
        {
            begun = true;
            from = Read();
            to = new Vector3(Target("x", from.x), Target("y", from.y), Target("z", from.z));
        }
        elapsed += Time.deltaTime;
        bool done = elapsed >= time - 1e-4f;
        float t = done ? 1f : elapsed / time;
        var value = Read();
        value = new Vector3(Axis("x", value.x, from.x, to.x, t), Axis("y", value.y, from.y, to.y, t), Axis("z", value.z, from.z, to.z, t));
        Write(value);
        if (!done)
        {
            return;
        }
        if (Equals(args["looptype"], LoopType.pingPong))
        {
            (from, to) = (to, from);
            elapsed = 0f;
            return;
        }
        Player.Remove(this);
        if (args["oncomplete"] is string method)
        {
            (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
        }
    }

    /// <summary>The axis's end value; a rotation takes the shorter way round.</summary>
    float Target(string axis, float start)
    {
        if (!args.ContainsKey(axis))
        {
            return start;
        }
        float end = Convert.ToSingle(args[axis]);
        return kind == "rotate" ? start + ((end - start) % 360f + 540f) % 360f - 180f : end;
    }

    /// <summary>Only the axes given change, so what else moves the object is left alone.</summary>
    float Axis(string axis, float current, float start, float end, float t) =>
        args.ContainsKey(axis) ? start + (end - start) * t : current;

    bool Local => Equals(args["islocal"], true);

    Vector3 Read() =>
        kind == "move" ? (Local ? transform.localPosition : transform.position)
        : kind == "scale" ? transform.localScale : transform.eulerAngles;

    void Write(Vector3 value)
    {
        if (kind == "move" && Local)
        {
            transform.localPosition = value;
        }
        else if (kind == "move")
        {
            transform.position = value;
        }
        else if (kind == "scale")
        {
            transform.localScale = value;
        }
        else
        {
            transform.eulerAngles = value;
        }
    }
}
