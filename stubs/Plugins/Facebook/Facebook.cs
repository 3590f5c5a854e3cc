// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid: init, the session and login, the native share
// dialog; FacebookManager's events) and its Graph helper (Facebook.instance: profile pictures, the app's scores, wall
// posts). The phone's Facebook user is made from the device id; the friends who play the game, with their best scores,
// come from VOXELRUSH_FACEBOOK_FRIENDS ("Name=score,Name=score"; unset: none). Answers come on a later frame; with the
// phone offline, or (for the Graph) before login, they fail. Nothing leaves the phone: posts and dialogs are printed, a
// score posted is kept for the scores list, and a profile picture is a blank 50x50 square (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
    internal static void Opened() => sessionOpenedEvent?.Invoke();
    internal static void Shared(Dictionary<string, object> result) => shareDialogSucceededEvent?.Invoke(result);
}

public static class FacebookAndroid
{
    public static bool IsInitialized { get; private set; }
    static bool session;
    internal static void Log(string s) => Debug.Log("[FacebookAndroid] " + s);
    internal static bool Online => Application.internetReachability != NetworkReachability.NotReachable;

    public static void init(bool printKeyHash)
    {
        IsInitialized = true;
        Log("init" + (printKeyHash ? " (key hash printed)" : ""));
    }

    public static bool isSessionValid() => session;

    public static void login()
    {
        Log("login as " + Facebook.instance.MyName);
        PluginCallbacks.Later(0.5f, () =>
        {
            session = Online;
            Log(session ? "session opened" : "login failed: no network");
            if (session) FacebookManager.Opened();
        });
    }

    // The player posts from the dialog that opens: it answers with the new post's id.
    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        Log("share dialog: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        PluginCallbacks.Later(0.5f, () =>
        {
            Log(Online ? "shared" : "share failed: no network");
            if (Online) FacebookManager.Shared(new Dictionary<string, object> { ["postId"] = Facebook.instance.MyId + "_" + Environment.TickCount });
        });
    }
}

public class Facebook
{
    public static Facebook instance { get; } = new Facebook();
    // Facebook users by id: name and best score in the game (-1: none posted).
    public readonly Dictionary<string, (string name, int score)> Users = new Dictionary<string, (string, int)>();
    internal string MyId => "fb" + SystemInfo.deviceUniqueIdentifier.Substring(0, 8);
    internal string MyName => "Player " + SystemInfo.deviceUniqueIdentifier.Substring(0, 4);

    Facebook()
    {
        var friends = (Environment.GetEnvironmentVariable("VOXELRUSH_FACEBOOK_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
        foreach (var (f, i) in friends.Select((f, i) => (f.Split('='), i)))
            Users["fb10000" + (i + 1)] = (f[0].Trim(), int.Parse(f[1]));
    }

    // A Graph request: the handler gets (error, result) on a later frame.
    void Graph(string what, Func<object> answer, Action<string, object> handler)
    {
        string error = !FacebookAndroid.Online ? "no network" : !FacebookAndroid.isSessionValid() ? "An active access token must be used" : null;
        FacebookAndroid.Log("[Graph] " + what + (error == null ? "" : ": " + error));
        PluginCallbacks.Later(0.3f, () => handler?.Invoke(error, error == null ? answer() : null));
    }

    public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
    {
        bool known = userId == MyId || Users.ContainsKey(userId ?? "");
        FacebookAndroid.Log("fetchProfileImageForUserId " + userId + (known ? "" : ": no such user"));
        PluginCallbacks.Later(0.3f, () => completionHandler?.Invoke(known && FacebookAndroid.Online ? new Texture2D(50, 50) : null));
    }

    // "app": the scores of the player and the friends, best first; another id: that user's.
    public void getScores(string userId, Action<string, object> completionHandler) =>
        Graph("GET " + userId + "/scores", () => new Dictionary<string, object>
        {
            ["data"] = Users.Where(u => u.Value.score >= 0 && (userId == "app" || u.Key == userId)).OrderByDescending(u => u.Value.score)
                .Select(u => (object)new Dictionary<string, object> { ["score"] = u.Value.score, ["user"] = new Dictionary<string, object> { ["name"] = u.Value.name, ["id"] = u.Key } }).ToList()
        }, completionHandler);

    // The player's score is kept when it beats the one posted before.
    public void postScore(int score, Action<bool> completionHandler) =>
        Graph("POST me/scores score=" + score, () =>
        {
            int best = Users.TryGetValue(MyId, out var me) ? me.score : -1;
            Users[MyId] = (MyName, Math.Max(best, score));
            return true;
        }, (error, result) => completionHandler?.Invoke(error == null));

    public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler) =>
        Graph("POST me/feed message=\"" + message + "\" link=" + link + " name=\"" + linkName + "\"",
            () => new Dictionary<string, object> { ["id"] = MyId + "_" + Environment.TickCount }, completionHandler);
}
