// Shared by the plug-in stand-ins: the phone's plug-ins answer on a later frame, in real time (a game paused with
// timeScale 0 still gets answers). The runner object survives LoadLevel and is remade after an engine reset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal sealed class PluginCallbacks : MonoBehaviour
{
    static PluginCallbacks runner;
    readonly List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();

    static PluginCallbacks Runner
    {
        get
        {
            if (runner == null || runner.gameObject == null)
            {
                var g = new GameObject("[plug-in callbacks]") { hideFlags = HideFlags.HideAndDontSave };
                DontDestroyOnLoad(g);
                runner = g.AddComponent<PluginCallbacks>();
            }
            return runner;
        }
    }

    internal static void Later(float seconds, Action action) =>
        Runner.due.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action));

    void Update()
    {
        foreach (var d in due.Where(d => d.Key <= Time.realtimeSinceStartup).ToList())
        {
            due.Remove(d);
            try { d.Value(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    // A plug-in's UnitySendMessage to its listener: every active object with a receiver for the method gets it.
    internal static void SendToListeners(string method, object arg)
    {
        foreach (var g in FindObjectsOfType<MonoBehaviour>().Select(m => m.gameObject).Distinct().ToList())
            if (arg == null) g.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            else g.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }
}
