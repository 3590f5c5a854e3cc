/*
 * Saves a given path under the PlayerPrefs key "path". One second after starting, it calls SetPic
 * only if Play Games reports a signed-in user.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class setPic : MonoBehaviour
{

	public UITexture profilove; 
	public Texture2D texture;

	public void SetPic ()
	{
	}

	public void SetPath (string path)
	{
		PlayerPrefs.SetString ("path", path);
		SetPic ();
	}
	
	// Use this for initialization
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds (1);
		if (PlayGameServices.isSignedIn ())
			SetPic ();
	}

	public void Main ()
	{

	}

}
