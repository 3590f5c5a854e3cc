// Test helper: starts the game as the host does, on a fresh phone (a data folder of its own), and drives it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the engine's static state (scene, clock, input, prefs), so the assembly runs them
/// one at a time.
/// </summary>
public static class Phone
{
    /// <summary>
    /// A fresh folder per phone keeps each phone's prefs apart.
    /// </summary>
    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "voxelrush-test-" + Guid.NewGuid().ToString("N"));

    // A (re)start of the app with that data folder: the engine's state goes, the saved prefs stay.
    public static void Start(string folder, string server = null)
    {
        // The last app's scene ends first (OnDisable, OnDestroy): its listeners let go of the plug-ins' static events.
        foreach (var g in EngineLoop.Scene.Where(g => g.transform.parent == null).ToList()) UnityEngine.Object.DestroyImmediate(g);
        // The engine's state is reset before the folder changes; the prefs are reloaded only after
        // the new folder is set.
        EngineLoop.Reset();
        UnityEngine.Time.Reset();
        Input.Reset();
        Physics.ResetForTests();
        StandInSettings.DataFolder = folder;
        StandInSettings.ServerUrl = server;
        PlayerPrefs.Reload();
        // A fixed seed makes any unseeded randomness repeat from run to run.
        UnityEngine.Random.seed = 7;
        Gra.Start();
    }

    public static void Wait(float seconds) => Commands.Wait(seconds);

    public static T Get<T>() where T : Component => Gra.Get<T>();

    public static GameObject Find(string name) => Commands.Find(name);

    public static string Label(string name) => Find(name).GetComponent<UILabel>().text;

    public static UIPanel Panel(string name) => Find(name).GetComponent<UIPanel>();

    // A returning player's phone at the title screen: its first launch (the tutorial), then the app started again as a
    // new process (the menu state back at 0). Returns its data folder.
    public static string Returning(Backend b = null, string folder = null)
    {
        folder ??= NewFolder();
        Start(folder, b?.Url);
        Wait(4);
        // A new process starts with the menu state at 0; the static value would otherwise carry
        // over from the first launch.
        applicationVariable.state = 0;
        Start(folder, b?.Url);
        Wait(4);
        return folder;
    }

    // A new phone's data folder with prefs written before its first launch (the encrypted ones with the game's salt).
    public static string PrefsBeforeLaunch(Action write)
    {
        string folder = NewFolder();
        // The folder is set and reloaded before writing, so the values land in this phone's prefs.
        StandInSettings.DataFolder = folder;
        PlayerPrefs.Reload();
        // Without the salt, the game could not read back the encrypted values at launch.
        CryptoPlayerPrefs.setSalt(2316115); // the game's salt (mainSteering)
        write();
        // Written to disk, because Start reloads the prefs from the folder.
        PlayerPrefs.Flush();
        return folder;
    }

    // The phone's player on the stand-in server.
    public static DataspinServer.User Account(Backend b) => b.Server.Users[PlayerPrefs.GetInt("uid")];
}

// The Dataspin stand-in server, started in-process on a free loopback port for a test.
public sealed class Backend : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port.
    /// </summary>
    public readonly DataspinServer.Server Server = DataspinServer.Server.Start(0);
    public string Url => Server.Url;
    public void Dispose() => Server.Stop();
}

public static class Run
{
    // A returning player's phone with a run started and the pre-run grab skipped.
    public static mainSteering Start(string server = null)
    {
        Phone.Start(Phone.NewFolder(), server);
        PlayerPrefs.SetInt("the_first_play", 1);
        Phone.Wait(2);
        return Begin();
    }

    // The road ahead emptied and no more obstacles spawned, for a test that places its own.
    public static mainSteering Clear()
    {
        var car = Phone.Get<mainSteering>();
        car.CancelInvoke("Rez");
        car.CancelInvoke("Bonus_Rez");
        car.CancelInvoke("zmien_trudnosc");
        car.CancelInvoke("InvokeEvents");
        // The repeating spawns are cancelled first, so nothing refills the road once it is
        // cleared.
        car.dieObstacles();
        Phone.Wait(0.1f);
        return car;
    }

    public static mainSteering Begin()
    {
        Commands.Click("start");
        Phone.Wait(1.5f);
        Commands.Click("skipGrab");
        Phone.Wait(0.6f);
        return Phone.Get<mainSteering>();
    }

    // Puts a copy of a prefab in the car's way: z ahead of it, x to its side.
    public static GameObject Ahead(GameObject prefab, float z, float x = 0)
    {
        var car = Phone.Get<mainSteering>().transform.position;
        return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(car.x + x, 0, car.z + z), Quaternion.identity);
    }

    // The car meets an obstacle head-on (the multiplayer one unless another is given); the 2-s second-chance countdown runs out.
    public static void Crash(UnityEngine.Object prefab = null)
    {
        var car = Phone.Get<mainSteering>();
        // The obstacle is placed 40 ahead. The 3 s wait covers the 2 s countdown with some margin.
        UnityEngine.Object.Instantiate(prefab ?? Phone.Get<MultiplayerRez>().multiPlayerObstacle, car.transform.position + new Vector3(0, 0, 40), Quaternion.identity);
        Phone.Wait(3);
    }
}
