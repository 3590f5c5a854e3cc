/*
 * Debug IMGUI buttons: one adds 100000 to cash in CryptoPlayerPrefs, the other raises player_level
 * in PlayerPrefs by one per click.
 */
using UnityEngine;
[System.Serializable]
public class shopDebug : MonoBehaviour
{
	public virtual void OnGUI ()
	{
		if(GUI.Button(new Rect(100,10,100,30),"100k Add"))
		{
			Debug.Log("100k add");
			CryptoPlayerPrefs.SetInt("cash",CryptoPlayerPrefs.GetInt("cash")+100000);
		}
		if(GUI.Button(new Rect(200,10,100,30),"+1 lvl"))
		{
			PlayerPrefs.SetInt("player_level",PlayerPrefs.GetInt("player_level")+1);
		}
	}

	public virtual void Main ()
	{
		
	}
	
}
