/*
 * On click, shows "Signed in" on statusLabel if Play Games already has a session, otherwise starts
 * authentication without changing the label.
 */
using System;

[Serializable]
public class playGamesSignIn : UnityEngine.MonoBehaviour
{
    public UILabel statusLabel;

    public playGamesSignIn() { }

    public void OnClick()
    {
        if (PlayGameServices.isSignedIn())
            statusLabel.text = "Signed in";
        else
        PlayGameServices.authenticate();
    }

    public void Main()
    {
    }
}
