// Stand-in for Unity's services: Time (simulated, advanced by the host), Input (fed by the host), Application,
// PlayerPrefs (a file in the data folder), Debug (the console), Screen, SystemInfo, Handheld, RenderSettings, Network.
// Settings: VOXELRUSH_DATA (the phone's data folder: PlayerPrefs, screenshots, device id) and VOXELRUSH_SERVER
// (the stand-in server that every web host the game names is pointed at; unset = the phone is offline).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class StandInSettings
    {
        public static string DataFolder = Environment.GetEnvironmentVariable("VOXELRUSH_DATA") ?? Path.Combine(Environment.CurrentDirectory, "playerdata");
        public static string ServerUrl = Environment.GetEnvironmentVariable("VOXELRUSH_SERVER");
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad, fixedTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;
        internal static bool inFixedStep;
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            frameCount++;
        }
        public static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = fixedTime = 0; timeScale = 1; frameCount = 0; }
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
    }

    public static class Input
    {
        /// <summary>
        /// A fixed reading that the host may overwrite, unlike Unity, where this value comes from
        /// the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration = new Vector3(0, -0.5f, -0.866f);
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>(), queued = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static string[] joystickNames = new string[0];
        // The host presses a key: down on the next frame, up on the frame after.
        public static void Press(string key) => queued.Add(key.ToLowerInvariant());
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void BeginFrame()
        {
            up.Clear();
            foreach (var k in down) { held.Remove(k); up.Add(k); }
            down.Clear();
            foreach (var k in queued) { down.Add(k); held.Add(k); }
            queued.Clear();
        }
        static string Name(KeyCode k) => k.ToString().ToLowerInvariant();
        public static bool GetKeyDown(KeyCode k) => down.Contains(Name(k));
        public static bool GetKeyUp(KeyCode k) => up.Contains(Name(k));
        public static bool GetKeyDown(string k) => down.Contains(k.ToLowerInvariant());
        public static bool GetButton(string b) => held.Contains(b.ToLowerInvariant());
        /// <summary>
        /// An axis the host never set reads 0 here, and a set value comes back unsmoothed, unlike
        /// Unity, which throws for an axis not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static string[] GetJoystickNames() => joystickNames;
        public static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); acceleration = new Vector3(0, -0.5f, -0.866f); }
    }

    public enum RuntimePlatform { Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName = "gra";
        /// <summary>
        /// Always 0 in this stub, whichever level was loaded, unlike Unity, which gives the build
        /// index of the current level.
        /// </summary>
        public static int loadedLevel => 0;
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { Directory.CreateDirectory(StandInSettings.DataFolder); return StandInSettings.DataFolder; } }
        /// <summary>
        /// Gives the same folder as persistentDataPath, unlike Unity, where dataPath is the game's
        /// own data folder.
        /// </summary>
        public static string dataPath => persistentDataPath;
        public static NetworkReachability internetReachability =>
            StandInSettings.ServerUrl != null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static void LoadLevel(string name) => EngineLoop.LoadLevel(name);
        /// <summary>
        /// The index is ignored and the level named in loadedLevelName is loaded again, unlike
        /// Unity, which loads the level at that build index.
        /// </summary>
        public static void LoadLevel(int index) => EngineLoop.LoadLevel(loadedLevelName);
        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[phone] open URL: " + url);
        public static void Quit()
        {
            Debug.Log("[phone] the application quits");
            EngineLoop.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values;
        static bool dirty;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string[]> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string[]>();
                return values;
            }
        }
        static string Get(string key, string type) => Values.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;
        static void Set(string key, string type, string value) { Values[key] = new[] { type, value }; dirty = true; }
        static readonly System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int def) => Get(key, "int") is string s ? int.Parse(s, inv) : def;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(inv));
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float def) => Get(key, "float") is string s ? float.Parse(s, inv) : def;
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", inv));
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string def) => Get(key, "string") ?? def;
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
        public static void Save() { dirty = true; Flush(); }
        public static void Flush()
        {
            if (!dirty || values == null) return;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            dirty = false;
        }
        // The host reopens the prefs when it points the game at another data folder.
        public static void Reload() { values = null; dirty = false; }
        public static IEnumerable<KeyValuePair<string, string>> All() => Values.OrderBy(v => v.Key).Select(v => new KeyValuePair<string, string>(v.Key, v.Value[1]));
    }

    public static class Debug
    {
        public static event Action<string> Printed;
        public static int ExceptionCount, ErrorCount;
        static void Print(string line)
        {
            Console.WriteLine(line);
            Printed?.Invoke(line);
        }
        public static void Log(object message) => Print(message?.ToString() ?? "Null");
        public static void LogError(object message) { ErrorCount++; Print("Error: " + message); }
        public static void LogException(Exception e)
        {
            ExceptionCount++;
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Print(e.GetType().Name + ": " + e.Message + " " + where);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo
    {
        // One phone per data folder: its id is made once and kept there.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "device_id");
                if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(f).Trim();
            }
        }
        public static string deviceModel => "StandIn Phone X1";
        public static string deviceName => "stand-in phone";
        public static string operatingSystem => "Android OS 4.4.2 / API-19";
        public static string graphicsDeviceName => "StandIn GPU";
        public static int graphicsPixelFillrate => 2000;
        public static int graphicsShaderLevel => 30;
        public static bool supportsImageEffects => true;
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs, unlike Unity, which makes the device vibrate.
        /// </summary>
        public static void Vibrate() => Debug.Log("[phone] vibrate");
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.gray;
        public static float fogEndDistance = 300f;
    }

    public struct NetworkPlayer { public string ipAddress => "127.0.0.1"; }
    /// <summary>
    /// The address is always the loopback one here, unlike Unity, which reports the device's own
    /// address.
    /// </summary>
    public static class Network { public static NetworkPlayer player => new NetworkPlayer(); }
}
