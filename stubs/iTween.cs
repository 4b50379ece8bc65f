// Stand-in for iTween, the tweening library: each tween takes one local axis of an object's position,
// rotation (degrees) or scale from where it is to the given value over "time" seconds, by its easetype
// or straight, and ends exactly on the value. A new tween of the same kind replaces the old.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    class Tween
    {
        public string ease;
        public float from, to, time, elapsed;
    }

    readonly Dictionary<string, Tween> tweens = new Dictionary<string, Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Start(target, "position", args);
    public static void RotateTo(GameObject target, Hashtable args) => Start(target, "rotation", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Start(target, "scale", args);

    static void Start(GameObject target, string kind, Hashtable args)
    {
        var it = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        foreach (string axis in new[] { "x", "y", "z" })
        {
            if (!args.ContainsKey(axis)) continue;
            it.tweens[kind + axis] = new Tween
            {
                to = Convert.ToSingle(args[axis]), from = Get(it.transform, kind + axis),
                time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1, ease = (string)args["easetype"] ?? "linear"
            };
        }
    }

    static float Get(Transform t, string key)
    {
        // Position is read and written as localPosition, while iTween's MoveTo works in world
        // space unless "islocal" is set, so the two differ on an object that has a parent.
        Vector3 v = key.StartsWith("position") ? t.localPosition : key.StartsWith("rotation") ? t.localEulerAngles : t.localScale;
        return key.EndsWith("x") ? v.x : key.EndsWith("y") ? v.y : v.z;
    }

    static void Set(Transform t, string key, float value)
    {
        Vector3 v = key.StartsWith("position") ? t.localPosition : key.StartsWith("rotation") ? t.localEulerAngles : t.localScale;
        if (key.EndsWith("x")) v.x = value; else if (key.EndsWith("y")) v.y = value; else v.z = value;
        if (key.StartsWith("position")) t.localPosition = v;
        else if (key.StartsWith("rotation")) t.localEulerAngles = v;
        else t.localScale = v;
    }

    static float Ease(string ease, float t)
    {
        switch (ease)
        {
            case "easeOutQuint": return 1 - (float)Math.Pow(1 - t, 5);
            case "easeInOutQuad": return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            default: return t;
        }
    }

    void Update()
    {
        foreach (var pair in new List<KeyValuePair<string, Tween>>(tweens))
        {
            var tw = pair.Value;
            tw.elapsed += Time.deltaTime;
            float t = Math.Min(1, tw.elapsed / tw.time);
            float delta = tw.to - tw.from;
            // Rotations take the short way round.
            if (pair.Key.StartsWith("rotation")) delta = ((delta % 360) + 540) % 360 - 180;
            Set(transform, pair.Key, t >= 1 ? tw.to : tw.from + delta * Ease(tw.ease, t));
            if (t >= 1) tweens.Remove(pair.Key);
        }
    }
}
