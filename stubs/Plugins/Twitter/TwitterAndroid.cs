// Stand-in for Prime31's Twitter plug-in for Android: the status the player would post is printed and kept.
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
    static readonly List<string> posted = new List<string>();
    public static IReadOnlyList<string> PostedStatuses => posted;
    public static void postStatusUpdate(string status)
    {
        posted.Add(status);
        Debug.Log("[TwitterAndroid] postStatusUpdate: " + status);
    }
}
