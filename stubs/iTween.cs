// Stand-in for the iTween tweening plug-in, written from the game's calls: each tween is a component
// that animates its object on the engine stand-in's frames, then sends its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeInBack, easeOutBack }

    enum Kind { Move, Scale, Rotate, Punch }

    Kind kind;
    Hashtable args;
    Vector3 from, to;
    float time, delay, elapsed;
    bool running, stopped;

    public static void Init(GameObject target) { }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
    public static void RotateFrom(GameObject target, Vector3 angles, float time) { RotateFrom(target, Hash("x", angles.x, "y", angles.y, "z", angles.z, "time", time)); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.End();
    }

    // A new tween of the same kind replaces the running one, which, as a destroyed component in Unity,
    // still runs out the frame; a time of 0 with no delay applies at once.
    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        foreach (iTween old in target.GetComponents<iTween>()) if (old.kind == kind) Destroy(old);
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.time = Number(args, "time", 1f);
        t.delay = Number(args, "delay", 0f);
        if (kind == Kind.Rotate)
        {
            // RotateFrom turns to the given angles at once and back to where the object was.
            t.to = target.transform.localRotation.eulerAngles;
            t.from = Axes(args, t.to);
            target.transform.localRotation = Quaternion.Euler(t.from);
            t.running = true;
        }
        if (t.time <= 0 && t.delay <= 0) t.Tick(0);
    }

    void Update() { Tick(Time.deltaTime); }

    void Tick(float dt)
    {
        if (stopped) return;
        elapsed += dt;
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            from = Current();
            to = Axes(args, kind == Kind.Punch ? Vector3.zero : from);
        }
        float p = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        float e = Ease(args["easetype"] is EaseType ease ? ease : EaseType.linear, p);
        switch (kind)
        {
            case Kind.Move: transform.position = from + (to - from) * e; break;
            case Kind.Scale: transform.localScale = from + (to - from) * e; break;
            case Kind.Rotate: transform.localRotation = Quaternion.Euler(from + (to - from) * e); break;
            // Swings around the start by the amount, fading out, and settles back on it.
            case Kind.Punch: transform.localRotation = Quaternion.Euler(from + to * (Mathf.Sin(p * 4 * Mathf.PI) * (1 - p))); break;
        }
        if (p < 1) return;
        End();
        if (args["oncomplete"] is string message)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case Kind.Move: return transform.position;
            case Kind.Scale: return transform.localScale;
            default: return transform.localRotation.eulerAngles;
        }
    }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    static float Number(Hashtable args, string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

    // A missing axis keeps its value.
    static Vector3 Axes(Hashtable args, Vector3 keep) { return new Vector3(Number(args, "x", keep.x), Number(args, "y", keep.y), Number(args, "z", keep.z)); }

    static float Ease(EaseType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            default: return t;
        }
    }
}
