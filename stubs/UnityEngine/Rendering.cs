// Stand-in for Unity's rendering, audio and immediate-mode GUI: nothing is drawn or heard; these components keep their
// state (colours, volumes, playing flags, textures) so the game's code can set and read it. Texture2D holds real pixels
// and EncodeToPNG is a real PNG. GUI.Button answers true once for the label the host clicked.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
    public sealed class ExecuteInEditMode : Attribute { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
        public Material() { }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => props.TryGetValue("_MainTex", out var t) ? (Texture)t : null; set => props["_MainTex"] = value; }
        public Color GetColor(string p) => props.TryGetValue(p, out var c) ? (Color)c : Color.white;
        public void SetColor(string p, Color c) => props[p] = c;
        public float GetFloat(string p) => props.TryGetValue(p, out var f) ? (float)f : 0f;
        public void SetFloat(string p, float f) => props[p] = f;
        public void SetTexture(string p, Texture t) => props[p] = t;
        public bool SetPass(int pass) => true;
        public Texture GetTexture(string p) => props.TryGetValue(p, out var t) ? (Texture)t : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        public Material sharedMaterial { get => material; set => mat = value; }
        public Material[] materials { get => new[] { material }; set => mat = value.Length > 0 ? value[0] : null; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        internal bool wasVisible;   // what the last frame's culling saw: the engine tells OnBecameVisible when it turns true
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0, 0, 0, 1);
        }
        public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] c) => pixels = (Color[])c.Clone();
        // The screen is never drawn: what is read from it is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, new Color(0, 0, 0, 1));
        }
        public void ReadPixels(Rect source, int destX, int destY, bool mipmaps) => ReadPixels(source, destX, destY);
        public void Apply() { }
        public void Apply(bool mipmaps) { }
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
        // Rows bottom-up as in Unity; the encoders write them top-down.
        public byte[] GetRGBA()
        {
            var bytes = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    bytes[i] = c.r; bytes[i + 1] = c.g; bytes[i + 2] = c.b; bytes[i + 3] = c.a;
                }
            return bytes;
        }
        public byte[] EncodeToPNG()
        {
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(GetRGBA(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }
        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Resize(img.Width, img.Height);
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int i = (y * width + x) * 4;
                        pixels[(height - 1 - y) * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
                    }
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().Length > 0 ? Object.FindObjectOfType<Camera>() : null;
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f, aspect = 16f / 9f;
        public bool orthographic;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public void Render() { }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            float half = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * Math.Max(local.z, 1e-4f);
            return new Vector3(0.5f + local.x / (half * aspect) / 2f, 0.5f + local.y / half / 2f, local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float half = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * v.z;
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * half * aspect, (v.y - 0.5f) * 2f * half, v.z));
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
    }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
        public LightType type = LightType.Point;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Play(ulong delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float v) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float emissionRate = 10f, startSpeed = 5f, startSize = 1f, startLifetime = 5f, playbackSpeed = 1f;
        public bool enableEmission = true, loop = true, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() => particleCount = 0;
        public void Clear(bool withChildren) => particleCount = 0;
        public void Emit(int count) => particleCount += count;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string playing;
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { isPlaying = true; playing = name; return true; }
        public void Stop() => isPlaying = false;
    }

    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement { public Texture texture; public Color color = Color.white; }
    public class GUIText : GUIElement { public string text = ""; }
    public class GUILayer : Behaviour { }
    public class Flare : Object { }
    public class LensFlare : Behaviour { public float brightness = 1f; }

    public static class GUI
    {
        static string clicked;
        // The host clicks an immediate-mode button by its label; the next OnGUI that draws it gets true once.
        public static void Click(string label) => clicked = label;
        public static bool Button(Rect r, string text)
        {
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
        public static void Label(Rect r, string text) { }
        public static void Box(Rect r, string text) { }
        public static Color color = Color.white;
        public static int depth;
    }

    public static class GL
    {
        public const int QUADS = 7, LINES = 1, TRIANGLES = 4;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Vertex(Vector3 v) { }
        public static void Color(Color c) { }
    }
}
