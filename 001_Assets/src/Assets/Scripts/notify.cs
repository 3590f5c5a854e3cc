/*
 * Downloads a package name from URL and, if it looks valid, fades a panel in over the start panel
 * and then runs the migration assistant. pname is shared state: load writes it, and OnClick reads
 * it to open that package's store page.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class notify : MonoBehaviour
{
	public string URL;
	public string pname;
	
	public GameObject panel;
	public GameObject start_panel;
	public migrationAssistant migrationAssistant;
	
	/// <summary>
	/// A URL value serialized in the Inspector overwrites this default after construction.
	/// </summary>
	public notify ()
	{
		URL = "http://notifications.example/getNotifs.php";
	}
	
	public IEnumerator  load ()
	{
		print ("start");
		WWW w = new WWW (URL);
		yield return w;
		if (w.error != null)
			print (w.error);
		else {
			print ("mam msg: " + w.text);
			// pname is saved before the check, so OnClick uses the response even when the format
			// check fails.
			pname = w.text;
			
			// "com." may appear anywhere in the text, so a response like "x com.y" passes the
			// check.
			if (w.text.IndexOf ("com.") != -1)
				StartCoroutine (Show ());
			else
				print ("invalid pname format");
		}
		
		
	}
	
	public void OnClick ()
	{
		Application.OpenURL ("market://details?id=" + pname);
		print ("opening link: " + "market://details?id=" + pname);
	}
	
	public IEnumerator  Show ()
	{
		panel.GetComponent<UIPanel>().enabled = true;
		
	
		TweenAlpha.Begin (panel, 1.0f, 1);
		TweenAlpha.Begin (start_panel, 1.0f, 0);
		// This wait matches the one-second fades, so the start panel is disabled only after it is
		// transparent.
		yield return new WaitForSeconds (1);
		
		start_panel.GetComponent<UIPanel>().enabled = false;
		
		StartCoroutine (migrationAssistant.Run ());
		
	}
	
	public void Main ()
	{
		
	}
	
}
