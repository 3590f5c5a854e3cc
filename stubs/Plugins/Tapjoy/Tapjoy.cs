// Stand-in for the Tapjoy offer wall plug-in (TapjoyAndroid, with TapjoyAndroidManager's balance event). The offer wall
// is another screen: the game is paused while it shows (OnApplicationPause(true)) and resumed when the host calls
// TapjoyAndroid.CloseOffers() (Back on the wall). No offer can be completed here, so the player's Tapjoy balance stays 0;
// only a test's own call (CompleteOfferForTest) earns points.
using System;
using UnityEngine;

public static class TapjoyAndroidManager
{
    public static event Action<int> receivedTapPointsEvent;
    internal static void Received(int points) => receivedTapPointsEvent?.Invoke(points);
}

public static class TapjoyAndroid
{
    internal static void Forget() { showing = false; }
    static bool showing;
    public static int TapPoints { get; private set; }
    public static bool IsShowingOffers => showing;

    public static void showOffers()
    {
        Debug.Log("[TapjoyAndroid] showOffers: the offer wall opens");
        showing = true;
        PluginCallbacks.Later(0f, () => EngineLoop.Broadcast("OnApplicationPause", true));
    }
    // The host: the player leaves the offer wall and comes back to the game.
    public static bool CloseOffers()
    {
        if (!showing) { Debug.Log("[TapjoyAndroid] the offer wall is not showing"); return false; }
        showing = false;
        Debug.Log("[TapjoyAndroid] the offer wall closes; the game resumes");
        EngineLoop.Broadcast("OnApplicationPause", false);
        return true;
    }

    // The balance is asked of Tapjoy's server: it answers on a later frame.
    public static void getTapPoints()
    {
        Debug.Log("[TapjoyAndroid] getTapPoints");
        PluginCallbacks.Later(1f, () => { Debug.Log("[TapjoyAndroid] balance: " + TapPoints + " points"); TapjoyAndroidManager.Received(TapPoints); });
    }
    public static void spendTapPoints(int points)
    {
        Debug.Log("[TapjoyAndroid] spendTapPoints " + points);
        TapPoints = Math.Max(0, TapPoints - points);
    }
    // For tests only: the player completed an offer on the wall worth that many points.
    public static void CompleteOfferForTest(int points) => TapPoints += points;
}
