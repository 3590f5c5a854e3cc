/*
 * On click, logs the url field and opens it with Application.OpenURL.
 */
using UnityEngine;
[System.Serializable]
public class openURL1 : MonoBehaviour
{
	public string url;

	public virtual void OnClick ()
	{
		print("trying to open: "+this.url);
		Application.OpenURL(this.url);
	}

	public virtual void Main ()
	{
		
	}
	
}
