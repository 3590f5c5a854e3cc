// Stand-in for Prime31's Chartboost plug-in for Android: caching an interstitial. It arrives a second later when the
// phone has a network (Application.internetReachability) and fails otherwise.
using UnityEngine;

public static class ChartboostAndroid
{
    public static void cacheInterstitial(string location)
    {
        Debug.Log("[ChartboostAndroid] cacheInterstitial " + location);
        PluginCallbacks.Later(1f, () => Debug.Log("[ChartboostAndroid] " + (Application.internetReachability != NetworkReachability.NotReachable
            ? "interstitial cached: " + location : "interstitial failed to load: no network")));
    }
}
