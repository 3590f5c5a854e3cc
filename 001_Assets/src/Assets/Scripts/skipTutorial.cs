/*
 * Skips the tutorial once. It fades the camera over one second ignoring timescale, sets c to 10
 * and shield_count to 1, waits a second and loads the gra scene. used blocks repeat clicks and is
 * reset in Start.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class skipTutorial : MonoBehaviour
{
	public bool used;

	public firstRun firstRun;

	public virtual IEnumerator  OnClick ()
	{
		if(this.used==false)
		{
			this.used=true;
			iTween.CameraFadeAdd();
			Hashtable data =new Hashtable();
			data["amount"]=(1);
			data["time"]=(1);
			data["ignoretimescale"]=(true);
			iTween.CameraFadeTo(data);
			CryptoPlayerPrefs.SetInt("c",10);
			CryptoPlayerPrefs.SetInt("shield_count",1);
			print("dajehajsy");
			yield return new WaitForSeconds(1);
			Application.LoadLevel("gra");
		}
	}

	public virtual void Start ()
	{
		this.used=false;
	}

	public virtual void Main ()
	{
		
	}
	
}
