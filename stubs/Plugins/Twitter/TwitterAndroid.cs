// Stand-in for Prime31's Twitter plug-in for Android: the status the player would post is printed.
using UnityEngine;

public static class TwitterAndroid
{
    public static void postStatusUpdate(string status) => Debug.Log("[TwitterAndroid] postStatusUpdate: " + status);
}
