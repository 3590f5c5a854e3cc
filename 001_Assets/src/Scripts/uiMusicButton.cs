/*
 * Toggles the stored music preference, applies it to the AudioCamera audio volume, and greys out
 * the music sprite when music is off.
 */
using UnityEngine;

public class uiMusicButton : MonoBehaviour {
	
	public GameObject music;
	public GameObject dzwieki;
	
	public virtual void Start()
	{
		music=GameObject.Find("music");
		dzwieki=GameObject.Find("AudioCamera");
		Refresh();
	}
	
	
	public virtual void OnClick () {
		// Any value other than 1, including a missing key read as 0, turns music on.
		if(PlayerPrefs.GetInt("music")==1) PlayerPrefs.SetInt("music",0);
		    else PlayerPrefs.SetInt("music",1);
		Refresh();
		GameObject.Find("vehicle").SendMessage("OnCheckbox");
	}
	
	public virtual void Refresh()
	{
		if(PlayerPrefs.GetInt("music")==1) 
		{
			dzwieki.audio.volume=1;
			music.GetComponent<UISprite>().color=Color.white;
			// Turning music off only sets the volume to zero; only the on branch calls Play.
			dzwieki.audio.Play();
		}
		else
		{
			dzwieki.audio.volume=0;
			music.GetComponent<UISprite>().color=new Color(0.5f,0.5f,0.5f);
		}
	}
}
