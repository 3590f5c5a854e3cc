[System.Serializable]
public class feedbackMail : UnityEngine.MonoBehaviour
{
    public string body;
    public feedbackMail()
    {
    }
    public virtual void OnClick()
    {
        this.body = "Describe please, what would you change in our game: ";
        UnityEngine.Application.OpenURL("mailto:" + "feedback@studio.example" + "?subject=" + "Voxel%20Rush%20Feedback" + "&body=" + this.body);
    }
}
