/// <summary>
/// Start runs loadd by name, which waits 0.2 s and requests the profile picture for the id held in
/// the GameObject's name, not in the id field. imageLoader puts a returned texture on the UITexture
/// at 48×48, or only logs when none arrives.
/// </summary>
[System.Serializable]
public class fbImageLoader : UnityEngine.MonoBehaviour
{
    public string id;
    public fbImageLoader()
    {
    }
    public virtual void imageLoader(UnityEngine.Texture2D tex)
    {
        if (tex == null)
            UnityEngine.Debug.Log("nie ma pica");
        else
        {
            ((UITexture)this.gameObject.GetComponent(typeof(UITexture))).mainTexture = tex;
            this.gameObject.transform.localScale = new UnityEngine.Vector3(48, 48, 1);
        }
    }
    public virtual System.Collections.IEnumerator loadd()
    {
        yield return new UnityEngine.WaitForSeconds(0.2f);
        Facebook.instance.fetchProfileImageForUserId(this.gameObject.name, new System.Action<UnityEngine.Texture2D>(this.imageLoader));
    }
    public virtual void Start()
    {
        this.StartCoroutine("loadd");
    }
}
