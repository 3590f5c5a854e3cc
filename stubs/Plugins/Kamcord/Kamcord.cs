// Stand-in for the Kamcord gameplay-recording SDK: recording state, the video's share texts, and its view with the
// kamcordViewDidAppear / kamcordViewDidDisappear events. Kamcord works from Android API 16 (read from
// SystemInfo.operatingSystem). The view stays up until the host calls Kamcord.CloseView() (the player closes it).
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Kamcord
{
    internal static void Forget() { recording = viewShowing = false; }
    static bool recording, viewShowing;
    static float recordStart;
    static void Log(string s) => Debug.Log("[Kamcord] " + s);

    public static event Action kamcordViewDidAppear, kamcordViewDidDisappear;
    public static float LastVideoSeconds { get; private set; }

    public static bool IsEnabled()
    {
        var m = Regex.Match(SystemInfo.operatingSystem ?? "", @"API-(\d+)");
        return m.Success && int.Parse(m.Groups[1].Value) >= 16;
    }
    // Kamcord's device list cannot be fetched here: a phone where Kamcord works counts as listed.
    public static bool IsWhitelisted() => IsEnabled();
    public static bool IsRecording() => recording;
    public static bool IsViewShowing => viewShowing;

    public static void StartRecording()
    {
        recording = IsEnabled();
        recordStart = Time.realtimeSinceStartup;
        Log(recording ? "recording started" : "StartRecording ignored: Kamcord is not enabled on this phone");
    }
    public static void StopRecording()
    {
        if (recording) LastVideoSeconds = Time.realtimeSinceStartup - recordStart;
        Log(recording ? "recording stopped: " + LastVideoSeconds.ToString("0.0") + " s" : "StopRecording: not recording");
        recording = false;
    }

    static void Set(string key, string value) => Log(key + ": " + value);
    public static void SetVideoTitle(string title) => Set("video title", title);
    public static void SetYouTubeSettings(string description, string tags) { Set("YouTube description", description); Set("YouTube tags", tags); }
    public static void SetFacebookDescription(string description) => Set("Facebook description", description);
    public static void SetTwitterDescription(string description) => Set("Twitter description", description);
    public static void SetDefaultTweet(string tweet) => Set("default tweet", tweet);

    public static void ShowView()
    {
        if (viewShowing) return;
        viewShowing = true;
        Log("view shown");
        PluginCallbacks.Later(0.1f, () => kamcordViewDidAppear?.Invoke());
    }
    // The host: the player closes the Kamcord view.
    public static bool CloseView()
    {
        Log(viewShowing ? "view closed" : "the view is not showing");
        if (!viewShowing) return false;
        viewShowing = false;
        kamcordViewDidDisappear?.Invoke();
        return true;
    }
}
