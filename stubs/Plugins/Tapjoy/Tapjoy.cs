// Stand-in for the Tapjoy offer wall (TapjoyAndroid) and the TapjoyManager component the game's claim button calls
// (no file of the game defines it). The offer wall is another screen: the game is paused while it shows
// (OnApplicationPause(true)) and resumed when the host calls TapjoyAndroid.CloseOffers(). No offer can be completed
// here, so the player's Tapjoy balance stays 0 and a claim finds nothing to award.
using UnityEngine;

public static class TapjoyAndroid
{
    static bool showing;
    public static int TapPoints => 0;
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
}

public class TapjoyManager : MonoBehaviour
{
    // Shows the loading circle while Tapjoy is asked for the balance, then hides it.
    public void claimCredits(GameObject circle)
    {
        Debug.Log("[TapjoyManager] claimCredits: asking Tapjoy for the balance");
        if (circle != null) circle.SetActive(true);
        PluginCallbacks.Later(1f, () =>
        {
            Debug.Log("[TapjoyManager] Tapjoy balance: " + TapjoyAndroid.TapPoints + " points, nothing to claim");
            if (circle != null) circle.SetActive(false);
        });
    }
}
