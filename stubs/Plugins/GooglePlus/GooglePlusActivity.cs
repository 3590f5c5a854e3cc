// Stand-in for the game's Android plug-in class com.bririnia.pl.GooglePlusActivity, reached through AndroidJavaClass:
// the phone's Java side. The runtime the phone reports is Dalvik (Android 4.4). createGooglePlusActivity(listener)
// connects the phone's Google account (PlayGameServices.Account; none: the connection fails) and, on a later frame,
// sends the listener object onConnectionCallback, getGooglePlusUserInfo (the account's person) and
// getGooglePlusProfilesCallback (the people in its circles: VOXELRUSH_GOOGLE_FRIENDS of them, "Friend 1".."Friend N";
// unset: none). Shares and the +1 button are printed (what the phone's Google+ would post), not sent anywhere.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

public static class GooglePlusActivity
{
    public static int Friends = int.TryParse(Environment.GetEnvironmentVariable("VOXELRUSH_GOOGLE_FRIENDS"), out int n) ? n : 0;
    static AndroidJavaObject activity;
    static void Log(string s) => Debug.Log("[GooglePlusActivity] " + s);

    [ModuleInitializer]
    internal static void Register() => JavaClasses.Methods["com.bririnia.pl.GooglePlusActivity"] = Call;

    static object Call(AndroidJavaObject self, string method, object[] a)
    {
        switch (method)
        {
            case "getARTorDalvik": return "Dalvik";
            case "getGooglePlusActivity": return activity ??= new AndroidJavaObject("com.bririnia.pl.GooglePlusActivity");
            case "createGooglePlusActivity": Connect((string)a[0]); break;
            case "shareOnGooglePlus":
                Log("shareOnGooglePlus to " + (a[0] == null ? "the public" : a[1] + " (" + a[0] + ")") + ": \"" + a[2] + "\" " + a[3] + " [" + a[4] + "]");
                break;
            case "sharePictureOnGooglePlus":
                Log("sharePictureOnGooglePlus: " + (a[0] is byte[] b ? b.Length + " bytes" : "no picture") + ", \"" + a[1] + "\"");
                break;
            case "showGPlusOneButton": Log("+1 button " + (Convert.ToInt32(a[0]) == 1 ? "shown at " + a[1] + "," + a[2] : "hidden")); break;
            default: Log(method + "(" + string.Join(", ", a) + ")"); break;
        }
        return null;
    }

    static void Connect(string listener)
    {
        string id = PlayGameServices.Account;
        Log("createGooglePlusActivity for " + listener + (id == "" ? ": there is no Google account on this phone" : ": connecting " + id));
        if (id == "") return;
        string name = id.IndexOf('@') > 0 ? id.Substring(0, id.IndexOf('@')) : "Player " + id.Substring(Math.Max(0, id.Length - 4));
        string[] names = (name + " ").Split(' ', 2);
        var me = new { id, displayName = name, name = new { givenName = names[0], familyName = names[1].Trim() }, image = new { url = Avatar(id) } };
        var people = Enumerable.Range(1, Friends).Select(i => new { id = id + "-" + i, displayName = "Friend " + i, image = new { url = Avatar(id + "-" + i) } });
        PluginCallbacks.Later(0.5f, () =>
        {
            GameObject g = GameObject.Find(listener);
            Log("connected; " + Friends + " people in the circles");
            g?.SendMessage("onConnectionCallback", "connected", SendMessageOptions.DontRequireReceiver);
            g?.SendMessage("getGooglePlusUserInfo", JsonSerializer.Serialize(me), SendMessageOptions.DontRequireReceiver);
            g?.SendMessage("getGooglePlusProfilesCallback", JsonSerializer.Serialize(new { items = people, totalItems = Friends }), SendMessageOptions.DontRequireReceiver);
        });
    }

    static string Avatar(string id) => "https://lh3.googleusercontent.com/" + id + "/photo.jpg";
}
