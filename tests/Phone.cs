// Test helper: starts the game as the host does, on a fresh phone (a data folder of its own), and drives it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Phone
{
    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "voxelrush-test-" + Guid.NewGuid().ToString("N"));

    // A (re)start of the app with that data folder: the engine's state goes, the saved prefs stay.
    public static void Start(string folder, string server = null)
    {
        // The last app's scene ends first (OnDisable, OnDestroy): its listeners let go of the plug-ins' static events.
        foreach (var g in EngineLoop.Scene.Where(g => g.transform.parent == null).ToList()) UnityEngine.Object.DestroyImmediate(g);
        EngineLoop.Reset();
        UnityEngine.Time.Reset();
        Input.Reset();
        Physics.ResetForTests();
        StandInSettings.DataFolder = folder;
        StandInSettings.ServerUrl = server;
        PlayerPrefs.Reload();
        Gra.Start();
    }

    public static void Wait(float seconds) => Commands.Wait(seconds);

    public static T Get<T>() where T : Component => Gra.Get<T>();

    public static GameObject Find(string name) => Commands.Find(name);
}

// The Dataspin stand-in server, started in-process on a free loopback port for a test.
public sealed class Backend : IDisposable
{
    public readonly DataspinServer.Server Server = DataspinServer.Server.Start(0);
    public string Url => Server.Url;
    public void Dispose() => Server.Stop();
}
