// Stand-in for the Unify wiki's HSBColor: a colour as hue, saturation, brightness (0..1) and alpha; ToColor gives RGB.
using UnityEngine;

/// <summary>
/// Converts HSB to RGB only: unlike the Unify wiki's HSBColor, this stub has no FromColor and no
/// constructor taking a Color.
/// </summary>
public struct HSBColor
{
    public float h, s, b, a;

    public HSBColor(float h, float s, float b) : this(h, s, b, 1f) { }
    public HSBColor(float h, float s, float b, float a) { this.h = h; this.s = s; this.b = b; this.a = a; }

    public static Color ToColor(HSBColor c)
    {
        float v = Mathf.Clamp01(c.b), s = Mathf.Clamp01(c.s);
        if (s <= 0f) return new Color(v, v, v, c.a);
        float hue = Mathf.Repeat(c.h, 1f) * 6f;
        int sector = (int)hue % 6;
        float f = hue - (int)hue, p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
        switch (sector)
        {
            case 0: return new Color(v, t, p, c.a);
            case 1: return new Color(q, v, p, c.a);
            case 2: return new Color(p, v, t, c.a);
            case 3: return new Color(p, q, v, c.a);
            case 4: return new Color(t, p, v, c.a);
            default: return new Color(v, p, q, c.a);
        }
    }

    public override string ToString() => "H:" + h + " S:" + s + " B:" + b;
}
