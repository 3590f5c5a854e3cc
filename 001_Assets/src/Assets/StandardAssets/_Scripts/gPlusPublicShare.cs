/*
 * On click, finds the gPlusSocialListener object by name and sends it setSharingMode with 1, then
 * Init, so the mode is set before initialising.
 */
using System;

[Serializable]
public class gPlusPublicShare : UnityEngine.MonoBehaviour
{
    public gPlusPublicShare() { }

    public void OnClick()
    {
        UnityEngine.GameObject.Find("gPlusSocialListener").SendMessage("setSharingMode", 1);
        UnityEngine.GameObject.Find("gPlusSocialListener").SendMessage("Init");
    }
    public void Main()
    {
    }
}
