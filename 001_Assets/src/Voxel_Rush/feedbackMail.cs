/// <summary>
/// Opens the mail client with a fixed subject and a pre-filled question about what players would
/// change.
/// </summary>
[System.Serializable]
public class feedbackMail : UnityEngine.MonoBehaviour
{
    public string body;
    public feedbackMail()
    {
    }
    public virtual void OnClick()
    {
        // Spaces are already written as %20 because the body goes straight into the mailto URL.
        this.body = "Describe%20please,%20what%20would%20you%20change%20in%20our%20game:%20";
        UnityEngine.Application.OpenURL("mailto:" + "feedback@studio.example" + "?subject=" + "Voxel%20Rush%20Feedback" + "&body=" + this.body);
    }
}
