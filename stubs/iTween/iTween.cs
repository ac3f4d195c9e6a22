// Stand-in for the iTween animation plug-in: Hash, MoveBy and RotateBy with x/y/z, time (1 s by
// default), delay, easeType (linear, easeInOutExpo, easeInOutBack) and loopType pingPong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount, applied;
    bool rotate, pingPong;
    float time = 1f, delay, elapsed;
    string easeType = "linear";

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, false); }

    // Rotation amounts are full turns.
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f)) * (rotate ? 360f : 1f);
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        // Only a string ease name is read here; iTween also accepts its EaseType enum, which this
        // cast to string would reject with InvalidCastException.
        if (args.ContainsKey("easeType")) tween.easeType = (string)args["easeType"];
        tween.pingPong = "pingPong".Equals(args["loopType"]);
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = (elapsed - delay) / time;
        float p;
        if (pingPong)
        {
            int cycle = (int)Math.Floor(t);
            p = cycle % 2 == 0 ? t - cycle : 1f - (t - cycle);
        }
        else
        {
            // A finished non-looping tween stays on the object with p held at 1, whereas iTween
            // removes its component once the tween completes.
            p = Math.Min(t, 1f);
        }
        Vector3 offset = amount * Ease(p);
        if (rotate) transform.localEulerAngles = transform.localEulerAngles + (offset - applied);
        else transform.localPosition = transform.localPosition + (offset - applied);
        applied = offset;
    }

    float Ease(float p)
    {
        switch (easeType)
        {
            case "easeInOutExpo":
                if (p <= 0f || p >= 1f) return p;
                return p < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * p - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * p);
            case "easeInOutBack":
                float s = 1.70158f * 1.525f, q = 2f * p;
                return q < 1f ? q * q * ((s + 1f) * q - s) / 2f : ((q - 2f) * (q - 2f) * ((s + 1f) * (q - 2f) + s) + 2f) / 2f;
            default:
                return p;
        }
    }
}
