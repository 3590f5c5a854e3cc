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

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string p) => props.TryGetValue(p, out var c) ? (Color)c : Color.white;
        public void SetColor(string p, Color c) => props[p] = c;
        public bool SetPass(int pass) => true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        /// <summary>
        /// Visibility here depends only on the renderer being enabled and its object active, with
        /// no camera involved, unlike Unity, which reports true only when some camera actually sees
        /// the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        internal bool wasVisible;   // what the last frame's culling saw: the engine tells OnBecameVisible when it turns true
    }
    public class MeshRenderer : Renderer { }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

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
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        // The screen is never drawn: what is read from it is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, new Color(0, 0, 0, 1));
        }
        /// <summary>
        /// Apply does nothing in this stub because there is no GPU copy, so pixels written with
        /// SetPixel show up at once in GetRGBA and EncodeToPNG.
        /// </summary>
        public void Apply() { }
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
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera in the scene counts here, whatever its tag, unlike Unity, which returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().Length > 0 ? Object.FindObjectOfType<Camera>() : null;
        public float fieldOfView = 60f, aspect = 16f / 9f;
        public Color backgroundColor = Color.black;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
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
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// The delay is ignored, and isPlaying stays true until Stop or Pause, unlike Unity, where
        /// it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Play(ulong delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() => particleCount = 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string playing;
        /// <summary>
        /// This stub always returns true, unlike Unity, which returns false when no animation could
        /// be played.
        /// </summary>
        public bool Play(string name) { isPlaying = true; playing = name; return true; }
    }

    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement { public Texture texture; public Color color = Color.white; }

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
    }

    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
    }
}
