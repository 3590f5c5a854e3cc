// Stand-in for Prime31's AdMob plug-in for Android: interstitials. A requested interstitial loads a second later when
// the phone has a network (Application.internetReachability) and fails otherwise; showing one uses it up.
using UnityEngine;

public static class AdMobAndroid
{
    internal static void Forget() { ready = loading = false; }
    static string publisherId;
    static bool ready, loading;
    static void Log(string s) => Debug.Log("[AdMobAndroid] " + s);
    public static int InterstitialsShown { get; private set; }

    public static void init(string publisher) { publisherId = publisher; ready = loading = false; Log("init " + publisher); }
    public static bool isInterstitalReady() => ready;

    public static void requestInterstital(string adUnitId)
    {
        Log("requestInterstital " + adUnitId + (publisherId == null ? ": ignored, init has not been called" : ready || loading ? ": one is already loaded or loading" : ""));
        if (publisherId == null || ready || loading) return;
        loading = true;
        PluginCallbacks.Later(1f, () =>
        {
            loading = false;
            ready = Application.internetReachability != NetworkReachability.NotReachable;
            Log(ready ? "interstitial loaded" : "interstitial failed to load: no network");
        });
    }

    public static void displayInterstital()
    {
        Log(ready ? "interstitial shown" : "displayInterstital: no interstitial is loaded");
        if (ready) InterstitialsShown++;
        ready = false;
    }
}
