// Stand-in for the Google Analytics component: the object in the scene becomes GoogleAnalytics.instance, and the
// screens the game logs are printed and kept. Without such an object instance is null, as in Unity.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;
    public readonly List<string> loggedScreens = new List<string>();

    void Awake() { if (instance == null) instance = this; }
    void OnDestroy() { if (instance == this) instance = null; }

    public void LogScreen(string title)
    {
        loggedScreens.Add(title);
        Debug.Log("[GoogleAnalytics] screen: " + title);
    }
}
