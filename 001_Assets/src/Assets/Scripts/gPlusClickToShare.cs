/*
 * Holds one profile cell's id and display name, which ShowItems fills in. A click sends the name
 * to gPlusSocialListener, then the id to publish.
 */
using UnityEngine;
[System.Serializable]
public class gPlusClickToShare : MonoBehaviour
{
	public string id;
	public string displayName;
	public Texture2D texture;

	public virtual void OnClick ()
	{
		GameObject.Find("gPlusSocialListener").SendMessage("recieveDisplayName",displayName);
		GameObject.Find("gPlusSocialListener").SendMessage("publish",id);
	}

	public virtual void Main ()
	{
		
	}
	
}
