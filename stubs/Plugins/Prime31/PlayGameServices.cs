// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, with the game's own onAuth event) and its
// events manager (GPGManager). The phone's Google account (the player id) is VOXELRUSH_GOOGLE_ACCOUNT; unset, it is made
// from SystemInfo.deviceUniqueIdentifier; set but empty, the phone has no account and sign-in fails. authenticate()
// signs in on a later frame, raises the events and sends "OnSignedIn" (or "AuthFailed") to every object with that
// receiver, as the native plug-in does. The host can change the account with PlayGameServices.SetAccount.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent, authenticationFailedEvent;
    internal static void Auth(string id, string error) { if (id != null) authenticationSucceededEvent?.Invoke(id); else authenticationFailedEvent?.Invoke(error); }
}

public static class PlayGameServices
{
    internal static void Forget() { signedInId = null; }
    static string account = Environment.GetEnvironmentVariable("VOXELRUSH_GOOGLE_ACCOUNT"), signedInId;
    static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    static void Log(string s) => Debug.Log("[PlayGameServices] " + s);

    public static event Action<bool> onAuth;
    public static IReadOnlyDictionary<string, long> SubmittedScores => scores;

    // The account on the phone: the chosen one, or "g" and 20 digits made from the device id.
    public static string Account => account ??
        "g" + string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier)).Take(10).Select(b => (b % 100).ToString("00")));

    // The host: another Google account on the phone (null: the one made from the device id; "": none). Signs out.
    public static void SetAccount(string playerId)
    {
        account = playerId;
        signedInId = null;
        Log("the phone's Google account is now " + (Account == "" ? "(none)" : Account));
    }

    public static bool isSignedIn() => signedInId != null;
    public static string getLocalPlayerId() => signedInId;
    // The account's name before '@', or "Player" and the id's last four characters.
    public static string getLocalPlayerName() =>
        signedInId == null ? null : signedInId.IndexOf('@') > 0 ? signedInId.Substring(0, signedInId.IndexOf('@'))
                                                                : "Player " + signedInId.Substring(Math.Max(0, signedInId.Length - 4));

    public static void authenticate()
    {
        string id = Account;
        Log("authenticate" + (id == "" ? ": there is no Google account on this phone" : " as " + id));
        PluginCallbacks.Later(0.5f, () =>
        {
            signedInId = id == "" ? null : id;
            Log(id == "" ? "sign-in failed" : "signed in as " + getLocalPlayerName() + " (" + id + ")");
            GPGManager.Auth(signedInId, "no Google account on the phone");
            onAuth?.Invoke(signedInId != null);
            if (signedInId != null) PluginCallbacks.SendToListeners("OnSignedIn", null);
            else PluginCallbacks.SendToListeners("AuthFailed", "no Google account on the phone");
        });
    }

    static readonly Dictionary<string, int> achievements = new Dictionary<string, int>();
    public static IReadOnlyDictionary<string, int> Achievements => achievements;

    // An unlocked achievement is counted once; an incremental one adds its steps.
    public static void unlockAchievement(string achievementId)
    {
        if (signedInId == null) { Log("unlockAchievement " + achievementId + " ignored: not signed in"); return; }
        if (achievements.ContainsKey(achievementId)) return;
        achievements[achievementId] = 1;
        Log("achievement unlocked: " + achievementId);
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        if (signedInId == null) return;
        achievements[achievementId] = (achievements.TryGetValue(achievementId, out int steps) ? steps : 0) + numSteps;
        Log("incrementAchievement " + achievementId + " +" + numSteps + " = " + achievements[achievementId]);
    }

    // A leaderboard keeps the player's best score.
    public static void submitScore(string leaderboardId, long score)
    {
        if (signedInId == null) { Log("submitScore " + leaderboardId + " = " + score + " ignored: not signed in"); return; }
        bool best = !scores.TryGetValue(leaderboardId, out long old) || score > old;
        if (best) scores[leaderboardId] = score;
        Log("submitScore " + leaderboardId + " = " + score + (best ? " (new best)" : " (best stays " + old + ")"));
    }
}
