// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid.init) and its Graph helper
// (Facebook.instance.fetchProfileImageForUserId). The picture is asked for over the engine's WWW, so it arrives only
// where the network answers; the handler gets null otherwise, as the plug-in does on failure.
using System;
using System.Collections;
using UnityEngine;

public static class FacebookAndroid
{
    public static bool IsInitialized { get; private set; }
    public static void init(bool printKeyHash)
    {
        IsInitialized = true;
        Debug.Log("[FacebookAndroid] init" + (printKeyHash ? " (key hash printed)" : ""));
    }
}

public class Facebook
{
    public static Facebook instance { get; } = new Facebook();

    public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
    {
        Debug.Log("[Facebook] fetchProfileImageForUserId " + userId);
        PluginCallbacks.Run(Fetch("http://graph.facebook.com/" + Uri.EscapeDataString(userId ?? "") + "/picture?type=square", completionHandler));
    }

    static IEnumerator Fetch(string url, Action<Texture2D> done)
    {
        var w = new WWW(url);
        yield return w;
        if (!string.IsNullOrEmpty(w.error)) Debug.Log("[Facebook] no profile picture: " + w.error);
        done?.Invoke(string.IsNullOrEmpty(w.error) ? w.texture : null);
    }
}
