// Stand-in for iTween: MoveTo, RotateTo, FadeTo, the camera fade (CameraFadeAdd/To/From) and Stop. A tween is an iTween
// component on its object that interpolates over simulated time (unscaled with "ignoretimescale") with "easetype",
// "looptype" (none, loop, pingPong) and "delay"; it ends on the exact end value, then sends "oncomplete"
// ("oncompleteparams") to "oncompletetarget" or its own object. Argument names are case-insensitive. The camera fade is
// the GameObject "iTween Camera Fade" with a black GUITexture whose alpha the fades set.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static GameObject cameraFade;
    string kind, ease, loop;
    Hashtable args;
    Vector3 from, to;
    float duration, delay, elapsed;
    bool local, unscaled, begun, fadeFrom, forward = true;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
        var h = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args, false);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args, false);
    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, "fade", args, false);
    public static void CameraFadeTo(Hashtable args) => CameraFade(args, false);
    public static void CameraFadeFrom(Hashtable args) => CameraFade(args, true);
    public static GameObject CameraFadeAdd()
    {
        if (cameraFade != null) return cameraFade;
        cameraFade = new GameObject("iTween Camera Fade");
        var tex = cameraFade.AddComponent<GUITexture>();
        tex.texture = new Texture2D(1, 1);
        tex.color = new Color(0f, 0f, 0f, 0f);
        return cameraFade;
    }
    static void CameraFade(Hashtable args, bool fromAmount)
    {
        if (cameraFade == null) Debug.LogError("iTween Error: You must first add a camera fade object with CameraFadeAdd() before attempting to use camera fading.");
        else Launch(cameraFade, "camerafade", args, fromAmount);
    }
    public static void Stop(GameObject target)
    {
        if (target != null) foreach (var t in target.GetComponents<iTween>()) DestroyImmediate(t);
    }

    static void Launch(GameObject target, string kind, Hashtable given, bool fadeFrom)
    {
        if (target == null || given == null) { Debug.LogError("iTween Error: no target or no arguments for " + kind); return; }
        var a = new Hashtable();
        foreach (DictionaryEntry e in given) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (var old in target.GetComponents<iTween>().Where(t => t.kind == kind)) DestroyImmediate(old);
        var tw = target.AddComponent<iTween>();
        tw.kind = kind; tw.args = a; tw.fadeFrom = fadeFrom;
        // Only "time" sets the duration; a "speed" argument is ignored here, unlike iTween, which
        // derives the duration from it.
        tw.duration = Num("time", 1f, a);
        tw.delay = Num("delay", 0f, a);
        tw.ease = ((a["easetype"] as string) ?? (kind.Contains("fade") ? "linear" : "easeOutExpo")).ToLowerInvariant();
        tw.loop = ((a["looptype"] as string) ?? "none").ToLowerInvariant();
        tw.local = a["islocal"] is bool l && l;
        tw.unscaled = a["ignoretimescale"] is bool u && u;
        if (tw.delay <= 0f) { tw.Begin(); tw.Apply(tw.from); }
    }
    static float Num(string key, float fallback, Hashtable a) =>
        a[key] is object v && !(v is string) ? Convert.ToSingle(v, CultureInfo.InvariantCulture) : fallback;
    Vector3 Override(Vector3 v) => new Vector3(Num("x", v.x, args), Num("y", v.y, args), Num("z", v.z, args));

    // The start values are taken when the tween begins (after its delay).
    void Begin()
    {
        begun = true;
        if (kind == "move")
        {
            from = local ? transform.localPosition : transform.position;
            to = Override(args["position"] is Transform t ? t.position : args["position"] is Vector3 v ? v : from);
        }
        else if (kind == "rotate")
        {
            from = local ? transform.localEulerAngles : transform.eulerAngles;
            to = Override(args["rotation"] is Transform t ? t.eulerAngles : args["rotation"] is Vector3 v ? v : from);
            for (int i = 0; i < 3; i++) { float d = Mathf.Repeat(to[i] - from[i], 360f); to[i] = from[i] + (d > 180f ? d - 360f : d); }
        }
        else
        {
            float now = kind == "fade" ? Alpha() : GetComponent<GUITexture>().color.a;
            float amount = Num("alpha", Num("amount", 0f, args), args);
            from.x = fadeFrom ? amount : now;
            to.x = fadeFrom ? now : amount;
        }
    }

    void Update()
    {
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
        if (!begun) Begin();
        elapsed += dt;
        float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(p < 1f ? from + (to - from) * Ease(forward ? p : 1f - p) : forward ? to : from);
        if (p < 1f) return;
        if (loop != "none") { elapsed = 0f; if (loop == "pingpong") forward = !forward; return; }
        // Only "oncomplete" is sent; "onstart" and "onupdate" are ignored here, unlike iTween,
        // which sends them when the tween starts and on each update.
        string method = args["oncomplete"] as string;
        var target = args["oncompletetarget"] as GameObject ?? gameObject;
        object param = args["oncompleteparams"];
        DestroyImmediate(this);
        if (method == null || target == null) return;
        if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
    }

    void Apply(Vector3 v)
    {
        if (kind == "move") { if (local) transform.localPosition = v; else transform.position = v; }
        else if (kind == "rotate") { if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; }
        else if (kind == "fade") Alpha(v.x);
        else { var g = GetComponent<GUITexture>(); g.color = new Color(g.color.r, g.color.g, g.color.b, v.x); }
    }

    // FadeTo acts on the material colour of the object's renderers and those of its children.
    float Alpha() => GetComponentsInChildren<Renderer>().Select(r => r.material.color.a).DefaultIfEmpty(1f).First();
    void Alpha(float a)
    {
        foreach (var r in GetComponentsInChildren<Renderer>()) { Color c = r.material.color; r.material.color = new Color(c.r, c.g, c.b, a); }
    }

    // "easeIn", "easeOut" or "easeInOut" with Quad, Cubic, Quart, Quint, Sine, Expo, Circ or Bounce; else linear.
    float Ease(float t)
    {
        string shape = new[] { "quad", "cubic", "quart", "quint", "sine", "expo", "circ", "bounce" }.FirstOrDefault(ease.EndsWith);
        // Eases not in the list, such as easeOutBack, the elastic ones or spring, fall back to
        // linear here, unlike iTween, which implements them.
        if (shape == null) return t;
        Func<float, float> inward = x => shape switch
        {
            "quad" => x * x, "cubic" => x * x * x, "quart" => x * x * x * x, "quint" => x * x * x * x * x,
            "sine" => 1f - Mathf.Cos(x * Mathf.PI / 2f), "expo" => x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f)),
            "circ" => 1f - Mathf.Sqrt(1f - x * x), _ => 1f - BounceOut(1f - x),
        };
        if (ease.StartsWith("easeinout")) return t < 0.5f ? inward(2f * t) / 2f : 1f - inward(2f - 2f * t) / 2f;
        return ease.StartsWith("easeout") ? 1f - inward(1f - t) : inward(t);
    }
    static float BounceOut(float x)
    {
        const float n = 7.5625f, d = 2.75f;
        if (x < 1f / d) return n * x * x;
        if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
        if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
        x -= 2.625f / d;
        return n * x * x + 0.984375f;
    }
}
