using System;

[Serializable]
public class playGamesSignIn : UnityEngine.MonoBehaviour
{
    public UILabel statusLabel;

    public playGamesSignIn() { }

    public void OnClick()
    {
        bool isSigned;
        isSigned = true;

        if (PlayGameServices.isSignedIn() == isSigned)
            statusLabel.text = "Signed in";
        else
        PlayGameServices.authenticate();
    }

    public void Main()
    {
    }
}
