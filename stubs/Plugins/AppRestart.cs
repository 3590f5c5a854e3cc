// Shared by the plug-in stand-ins: when the app starts again, what a plug-in keeps only while the app runs (a sign-in,
// a showing alert, view or offer wall, a loaded ad, a real-time room) is gone, as on the phone; what the phone keeps stays.
using System.Runtime.CompilerServices;
using UnityEngine;

static class AppRestart
{
    [ModuleInitializer]
    internal static void Register() => EngineLoop.Restarted += () =>
    {
        PlayGameServices.Forget();
        GPGMultiplayer.Forget();
        EtceteraAndroid.Forget();
        Kamcord.Forget();
        TapjoyAndroid.Forget();
        AdMobAndroid.Forget();
    };
}
