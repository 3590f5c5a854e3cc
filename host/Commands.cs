// The host's commands: what the player does to the phone (tilt, keys, taps) and what the host shows of the game.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Each simulated frame advances the game by this many seconds; Wait turns seconds into frames
    /// with it.
    /// </summary>
    public const float FrameTime = 0.02f;
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public const string Help = @"commands:
  wait SECONDS        run the game for that much time (frames of 0.02 s)
  tilt X Y Z          the phone's acceleration (flat on a table: 0 0 -1; left and right tilt change X)
  key NAME            press a key for one frame (Escape is Android's Back, Menu its menu key; Back closes an
                      alert, Kamcord's view or the Tapjoy offer wall first, as on the phone)
  pad NAME            press a gamepad button for one frame (B X DPadUp DPadDown DPadLeft DPadRight LeftBumper RightBumper)
  stick NAME VALUE    hold a gamepad axis at VALUE (-1..1): LeftStickX/Y, RightStickX/Y, shieldHorizontal, 2ndAxisHorizontal
  click NAME          tap an object (NGUI's OnPress and OnClick), an alert's button or an on-screen debug button
                      by its label
  slide NAME VALUE    drag a slider to VALUE (0..1)
  type NAME TEXT      type TEXT into the input label NAME and submit it
  labels              what the visible labels show
  look                what the player sees ahead: the nearest obstacles and cubes, how far ahead and how far to the side
  show NAME           an object's state: active, position, its components
  prefs               the saved PlayerPrefs
  quit                quit the game (as the phone's task switcher would)";

    public static void Run(string line)
    {
        // Splitting into at most two parts keeps everything after the first space as one trimmed
        // argument, so object names and typed text may contain spaces.
        string[] p = line.Split(new[] { ' ' }, 2);
        string arg = p.Length > 1 ? p[1].Trim() : "";
        switch (p[0])
        {
            case "wait": Wait(float.Parse(arg, inv)); break;
            case "tilt":
                // Empty entries are dropped, so doubled spaces between the three numbers still
                // parse; invariant culture makes the dot the decimal separator.
                float[] v = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, inv)).ToArray();
                Input.acceleration = new Vector3(v[0], v[1], v[2]);
                Frames(1);
                break;
            case "key":
                // Only the first open overlay in this order is closed, and then Escape is not
                // pressed as a key; with none open, Escape goes to the game like any other key.
                if (arg == "Escape" && EtceteraAndroid.CurrentAlert != null) EtceteraAndroid.CancelAlert();
                else if (arg == "Escape" && Kamcord.IsViewShowing) Kamcord.CloseView();
                else if (arg == "Escape" && TapjoyAndroid.IsShowingOffers) TapjoyAndroid.CloseOffers();
                else Input.Press(arg);
                // Two frames run: the frame of the press and the one after it.
                Frames(2);
                break;
            case "pad": Input.Press(arg); Frames(2); break;
            case "stick":
                string[] a = arg.Split(' ');
                Input.SetAxis(a[0], float.Parse(a[1], inv));
                Frames(1);
                break;
            case "click": Click(arg); break;
            case "slide":
                // The value is the last word, so a slider's name may contain spaces: "slide
                // sensitivity bar 0.5" drags "sensitivity bar" to 0.5.
                int cut = arg.LastIndexOf(' ');
                Find(arg.Substring(0, cut)).GetComponent<UISlider>().sliderValue = float.Parse(arg.Substring(cut + 1), inv);
                Frames(1);
                break;
            case "type":
                // Here the field name is the first word, and all the rest, possibly empty, is the
                // text.
                string[] t = arg.Split(new[] { ' ' }, 2);
                GameObject field = Find(t[0]);
                var input = field.GetComponent<UIInput>();
                field.GetComponent<UILabel>().text = t.Length > 1 ? t[1] : "";
                // A field without UIInput still gets OnSubmit, sent to it and its parents, with no
                // error if nothing handles it.
                if (input != null) input.Submit(); else field.SendMessageUpwards("OnSubmit", SendMessageOptions.DontRequireReceiver);
                Frames(1);
                break;
            case "labels": Labels(); break;
            case "look": Look(); break;
            case "show": Show(Find(arg)); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All()) Console.WriteLine("  " + kv.Key + " = " + kv.Value);
                break;
            case "quit": Application.Quit(); break;
            case "help": Console.WriteLine(Help); break;
            default: Console.WriteLine("unknown command; try help"); break;
        }
    }

    public static void Frames(int n)
    {
        // Stops early once a quit is requested, so a long wait ends with the game.
        for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) EngineLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Rounds to the nearest frame count but runs at least one: wait 0.5 gives 25 frames, wait
    /// 0.001 gives 1.
    /// </summary>
    public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

    // Finds an object by name or path, the inactive ones too (the host sees the whole scene).
    public static GameObject Find(string name)
    {
        // Active objects are tried first, then the whole scene in order for an exact name, a full
        // path or a path ending in "/" plus the name, so "cloud_save_panel/cloud_save" matches
        // under any root; among duplicates the first match wins.
        var go = GameObject.Find(name) ?? EngineLoop.Scene.FirstOrDefault(g => g.name == name || Path(g) == name || Path(g).EndsWith("/" + name));
        if (go == null) throw new ArgumentException("no object named " + name);
        return go;
    }

    /// <summary>
    /// Joins the names from the scene root down to the object with "/".
    /// </summary>
    public static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    public static void Click(string name)
    {
        // Unlike Find, this takes no path suffix and only objects active in the hierarchy, so a
        // hidden button is not clicked.
        var go = GameObject.Find(name) ?? EngineLoop.Scene.FirstOrDefault(g => (g.name == name || Path(g) == name) && g.activeInHierarchy);
        if (go == null)
        {
            // With no such object, an open alert's button with that label is pressed, and failing
            // that an on-screen debug button with that label.
            if (EtceteraAndroid.CurrentAlert == null || !EtceteraAndroid.PressAlertButton(name)) GUI.Click(name);
            Frames(1);
            return;
        }
        // A tap is imitated as press, release, then click, each ignored by objects without a
        // handler.
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(1);
    }

    public static void Labels()
    {
        // Newlines become " / " so each label prints on one line.
        foreach (var l in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.isVisible && !string.IsNullOrEmpty(l.text)))
            Console.WriteLine("  " + Path(l.gameObject) + ": " + l.text.Replace("\n", " / "));
    }

    public static void Look()
    {
        Vector3 car = GameObject.Find("vehicle").transform.position;
        // Candidates are active, tagged other than Player and have a collider; the window runs
        // from 5 units behind the car to 600 ahead, nearest first, at most 12.
        var seen = EngineLoop.Scene.Where(g => g.activeInHierarchy && g.tag != "Untagged" && g.tag != "Player" && g.GetComponent<Collider>() != null)
            .Select(g => (g, d: g.transform.position - car)).Where(x => x.d.z > -5 && x.d.z < 600).OrderBy(x => x.d.z).Take(12);
        // The side comes from the x offset: an object at (-3, 0, 40) from the car prints "40
        // ahead, left 3"; an offset of exactly 0 counts as right.
        foreach (var (g, d) in seen)
            Console.WriteLine("  " + g.tag + " " + d.z.ToString("0", inv) + " ahead, " + (d.x >= 0 ? "right " : "left ") + Math.Abs(d.x).ToString("0", inv) + " (width " + g.GetComponent<Collider>().bounds.size.x.ToString("0", inv) + ")");
    }

    public static void Show(GameObject g)
    {
        Console.WriteLine("  " + Path(g) + (g.activeInHierarchy ? " (active)" : " (inactive)") + " at " + g.transform.position + " layer " + g.layer + " tag " + g.tag);
        // Transform is skipped because the position is already on the first line.
        foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine("    " + c.GetType().Name + Describe(c));
    }

    static string Describe(Component c)
    {
        // The first matching case wins, so the specific component types sit above Behaviour, which
        // reports only a disabled state.
        switch (c)
        {
            case UIPanel p: return " enabled=" + p.enabled + " alpha=" + p.alpha.ToString("0.##", inv);
            case UILabel l: return " \"" + l.text + "\" alpha=" + l.alpha.ToString("0.##", inv) + (l.isVisible ? " visible" : "");
            case UISprite s: return " fill=" + s.fillAmount.ToString("0.##", inv) + " alpha=" + s.alpha.ToString("0.##", inv);
            case UISlider s: return " value=" + s.sliderValue.ToString("0.###", inv);
            case Rigidbody r: return " velocity=" + r.velocity + " kinematic=" + r.isKinematic;
            case AudioSource a: return " volume=" + a.volume.ToString("0.##", inv) + " pitch=" + a.pitch.ToString("0.##", inv) + (a.isPlaying ? " playing" : "");
            case UIButton b: return b.isHovered ? " hovered" : "";
            case Behaviour b: return b.enabled ? "" : " (disabled)";
            default: return "";
        }
    }
}
