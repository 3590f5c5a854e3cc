// Stand-in for Prime31's Etcetera plug-in for Android: local notifications, toasts and alerts (EtceteraAndroid) and the
// alert events (EtceteraAndroidManager). Nothing is shown: each request is printed and kept. The player's answer to an
// alert comes from the host: EtceteraAndroid.PressAlertButton(text) or EtceteraAndroid.CancelAlert().
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;
    public static event Action alertCancelledEvent;
    internal static void Answer(string button) { if (button != null) alertButtonClickedEvent?.Invoke(button); else alertCancelledEvent?.Invoke(); }
}

public static class EtceteraAndroid
{
    internal static void Forget() { CurrentAlert = null; }
    public sealed class Notification
    {
        public int id;
        public long fireAtUnix;
        public string title, subtitle, tickerText, extraData;
        public override string ToString() => "#" + id + " at unix " + fireAtUnix + ": " + title + " / " + subtitle;
    }

    static readonly List<Notification> scheduled = new List<Notification>();
    static int nextId = 1;
    static void Log(string s) => Debug.Log("[EtceteraAndroid] " + s);

    public static IReadOnlyList<Notification> ScheduledNotifications => scheduled;
    // The alert showing: title, message, positive button, negative button; null when none.
    public static string[] CurrentAlert { get; private set; }
    public static string LastToast { get; private set; }

    public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData) =>
        scheduleNotification(secondsFromNow, title, subtitle, tickerText, extraData, -1);

    // requestCode -1 asks for a new id; another value replaces the notification with that id.
    public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
    {
        int id = requestCode != -1 ? requestCode : nextId++;
        scheduled.RemoveAll(x => x.id == id);
        var n = new Notification { id = id, fireAtUnix = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + secondsFromNow,
                                   title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData };
        if (secondsFromNow <= 0) Log("notification shown now (its time has passed): " + n);
        else { scheduled.Add(n); Log("notification scheduled in " + secondsFromNow + " s: " + n); }
        return id;
    }

    public static void cancelNotification(int id) =>
        Log("cancelNotification #" + id + (scheduled.RemoveAll(n => n.id == id) > 0 ? "" : " (none scheduled with that id)"));

    public static void showToast(string text, bool useShortDuration)
    {
        LastToast = text;
        Log("toast (" + (useShortDuration ? "short" : "long") + "): " + text);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        CurrentAlert = new[] { title, message, positiveButton, negativeButton };
        Log("alert shown: " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
    }

    // The host: the player taps the alert button with this text. False when no alert shows that button.
    public static bool PressAlertButton(string buttonText)
    {
        var a = CurrentAlert;
        if (a == null || (buttonText != a[2] && buttonText != a[3]))
        {
            Log("no alert button \"" + buttonText + "\" is showing" + (a == null ? "" : "; the alert has [" + a[2] + "] [" + a[3] + "]"));
            return false;
        }
        CurrentAlert = null;
        Log("alert button pressed: " + buttonText);
        EtceteraAndroidManager.Answer(buttonText);
        return true;
    }

    // The host: the player dismisses the alert with the back key.
    public static bool CancelAlert()
    {
        if (CurrentAlert == null) { Log("no alert is showing"); return false; }
        CurrentAlert = null;
        Log("alert cancelled");
        EtceteraAndroidManager.Answer(null);
        return true;
    }
}
