// Stand-in for the game's Android plug-in class com.bririnia.pl.GooglePlusActivity, reached through AndroidJavaClass:
// the phone's Java side. It prints what the phone is asked; the runtime the phone reports is Dalvik (Android 4.4).
using System.Runtime.CompilerServices;
using UnityEngine;

static class GooglePlusActivity
{
    [ModuleInitializer]
    internal static void Register() => JavaClasses.Methods["com.bririnia.pl.GooglePlusActivity"] = Call;

    static object Call(AndroidJavaObject self, string method, object[] args)
    {
        switch (method)
        {
            case "getARTorDalvik": return "Dalvik";
            default:
                Debug.Log("[android] GooglePlusActivity." + method + "(" + string.Join(", ", args) + ")");
                return null;
        }
    }
}
