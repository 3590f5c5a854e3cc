// Stand-in for NGUI 2.x (UIWidget, UILabel, UISprite, UITexture, UIPanel, UIPanelAlpha, UISlider, UIGrid,
// UIDraggablePanel, the tweens and NGUITools): widgets keep their state and nothing is drawn. A widget is visible when
// it is active and enabled with alpha above 0, under panels that are enabled with alpha above 0. Tweens interpolate
// over real (unscaled) time, as NGUI's ignoreTimeScale does, and end on the exact value.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get => color.a; set => color = new Color(color.r, color.g, color.b, value); }
    public bool isVisible
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy || alpha <= 0.001f) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                var p = t.GetComponent<UIPanel>();
                if (p != null && (!p.enabled || p.alpha <= 0.001f)) return false;
                var w = t.GetComponent<UIWidget>();
                if (w != null && w != this && w.alpha <= 0.001f) return false;
            }
            return true;
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
    public bool invert;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIPanelAlpha : MonoBehaviour
{
    public float alpha = 1f;
}

// NGUI 2's slider: setting sliderValue to a new value tells the eventReceiver's functionName, as a drag would; so does
// its Start, with the value it starts at.
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps;
    float current = 1f;
    public float sliderValue
    {
        get => current;
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == current) return;
            current = v;
            Tell();
        }
    }
    void Start() => Tell();
    void Tell()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, current, SendMessageOptions.DontRequireReceiver);
    }
}

// NGUI 2's checkbox: a click flips isChecked and tells the eventReceiver's functionName (OnActivate by default).
public class UICheckbox : MonoBehaviour
{
    public bool isChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    void OnClick()
    {
        isChecked = !isChecked;
        GetComponent<UISavedOption>()?.Save();
        if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
    }
}

// NGUI's saved option: keeps its checkbox's state in PlayerPrefs under keyName (1 checked, 0 not) and restores it.
public class UISavedOption : MonoBehaviour
{
    public string keyName;
    void Awake()
    {
        var box = GetComponent<UICheckbox>();
        box.isChecked = PlayerPrefs.GetInt(keyName, box.isChecked ? 1 : 0) == 1;
        Save();
    }
    public void Save() => PlayerPrefs.SetInt(keyName, GetComponent<UICheckbox>().isChecked ? 1 : 0);
}

// NGUI 2's text input: what is typed goes to its label; Submit (Return) tells the eventReceiver's functionName.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    public void Submit() => (eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
}

// NGUI's button wiring: a click on this object sends functionName to target (this object when none is set).
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    void OnClick()
    {
        if (enabled) (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

// Lays out the active children in rows of maxPerLine (0 = one row), cellWidth by cellHeight, in name order.
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool sorted;
    public void Reposition()
    {
        var kids = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf);
        if (sorted) kids = kids.OrderBy(t => t.name);
        int i = 0;
        foreach (var t in kids.ToList())
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            i++;
        }
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = new Vector3(0, 1, 0);
    public void Scroll(float delta) => transform.localPosition += scale * delta;
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float elapsed;
    protected abstract void Sample(float t, bool finished);
    protected void Restart(float seconds)
    {
        duration = seconds;
        elapsed = 0f;
        enabled = true;
        if (seconds <= 0f) Finish();
    }
    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
        if (t >= 1f) Finish(); else Sample(t, false);
    }
    void Finish()
    {
        Sample(1f, true);
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }
    protected static T Get<T>(GameObject go) where T : UITweener => go.GetComponent<T>() ?? go.AddComponent<T>();
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float alpha
    {
        get
        {
            var w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            var p = GetComponent<UIPanel>();
            return p != null ? p.alpha : GetComponent<UIPanelAlpha>()?.alpha ?? 1f;
        }
        set
        {
            var w = GetComponent<UIWidget>();
            if (w != null) { w.alpha = value; return; }
            var p = GetComponent<UIPanel>();
            if (p != null) { p.alpha = value; return; }
            var pa = GetComponent<UIPanelAlpha>();
            if (pa != null) pa.alpha = value;
        }
    }
    protected override void Sample(float t, bool finished) => alpha = finished ? to : Mathf.Lerp(from, to, t);
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tw = Get<TweenAlpha>(go);
        tw.from = tw.alpha;
        tw.to = alpha;
        tw.Restart(duration);
        return tw;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t, bool finished) => transform.localPosition = finished ? to : Vector3.Lerp(from, to, t);
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tw = Get<TweenPosition>(go);
        tw.from = go.transform.localPosition;
        tw.to = pos;
        tw.Restart(duration);
        return tw;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t, bool finished) => transform.localScale = finished ? to : Vector3.Lerp(from, to, t);
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var tw = Get<TweenScale>(go);
        tw.from = go.transform.localScale;
        tw.to = scale;
        tw.Restart(duration);
        return tw;
    }
}

public static class NGUITools
{
    // NGUI keeps its sound volume in PlayerPrefs under "Sound".
    public static float soundVolume
    {
        get => PlayerPrefs.GetFloat("Sound", 1f);
        set => PlayerPrefs.SetFloat("Sound", value);
    }
    public static AudioSource PlaySound(AudioClip clip) => PlaySound(clip, 1f, 1f);
    public static AudioSource PlaySound(AudioClip clip, float volume) => PlaySound(clip, volume, 1f);
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || soundVolume * volume <= 0.01f) return null;
        Debug.Log("[sound] " + clip.name + " at volume " + (soundVolume * volume).ToString("0.##"));
        return null;
    }
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static void SetActiveChildren(GameObject go, bool state)
    {
        foreach (Transform t in go.transform) t.gameObject.SetActive(state);
    }
}
