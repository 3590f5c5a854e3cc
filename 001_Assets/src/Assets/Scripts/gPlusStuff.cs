/*
 * Puts the stored nickname on labels and handles Play Games sign-in. Start re-authenticates
 * players flagged as signed in before. OnSignedIn stores the player id and that flag and starts
 * DataspinManager.RegisterID. The failure coroutines ping two hosts in turn to tell which
 * connection failed, then show the error panel with a distinct code.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]


public class gPlusStuff : MonoBehaviour
{
	public GameObject[] nicki;
	public UILabel statusLabel;
	public GameObject error_panel;
	public UILabel error_msg_label;
	public UILabel error_details_label;

	public GameObject realtimeManager;
	public virtual void Start ()
	{
		PrzypiszNicki();
		// OnSignedIn sets loggedWithGPlus to 1, so an automatic sign-in only happens after an
		// earlier successful one.
		if(PlayerPrefs.GetInt("loggedWithGPlus")==1&&PlayGameServices.isSignedIn()==false)
		{
			log("signing in...");
			PlayGameServices.authenticate();
		}
	}
	

	public virtual void log (string msg)
	{
		DebugToConsole.log("gpgs: "+msg);
	}

	public virtual void PrzypiszNicki ()
	{
		string mojeNick=PlayerPrefs.GetString("yourname");
		foreach(GameObject ui in nicki)
		{
			ui.GetComponent<UILabel>().text=mojeNick;
		}
	}

	public virtual void OnSignedIn ()
	{
		// Nothing is stored unless the service reports the player as signed in.
		if(PlayGameServices.isSignedIn())
		{
			this.statusLabel.text="Signed in";
			log("signed in!");
			PlayerPrefs.SetString("playerId",PlayGameServices.getLocalPlayerId());
			PlayerPrefs.SetInt("loggedWithGPlus",1);
			
			StartCoroutine(DataspinManager.RegisterID());
			
			
		}
	}

	/// <summary>
	/// Codes -1 and -2 tell whether the first or the second host failed to answer.
	/// </summary>
	public virtual IEnumerator LicenseCheckFailed (string msg)
	{
		bool cyc=true;//typu true
		WWW testPing=new WWW("http://www.google.com");
		yield return testPing;
		// cyc is true, so this tests that the request came back without an error.
		if(string.IsNullOrEmpty(testPing.error)==cyc)
		{
			testPing=new WWW("http://www.dataspin.io");
			yield return testPing;
			if(string.IsNullOrEmpty(testPing.error)==cyc)
			{
				print("internet Connection: OK");
			}
			else{
				Debug.Log("connection error Dataspin: "+testPing.error);
				// The error panel fades in and out through PingPongTween while the label text is
				// set.
				StartCoroutine(PingPongTween.AlphaTween(error_panel,1,3,1,0));
				error_msg_label.text="Check internet connection. (-1)";
			}
		}else{
			Debug.Log("connection error Google: "+testPing.error);
			StartCoroutine(PingPongTween.AlphaTween(error_panel,1,3,1,0));
			error_msg_label.text="Check internet connection. (-2)";
		}
		
	}

	public virtual IEnumerator AuthFailed (string msg)
	{
		log("auth failed");
		WWW testPing=new WWW("http://www.google.com");
		yield return testPing;
		if(string.IsNullOrEmpty(testPing.error))
		{
			testPing=new WWW("http://www.dataspin.io");
			yield return testPing;
			if(string.IsNullOrEmpty(testPing.error))
			{
				print("internet Connection: OK");
			}
			else{
				Debug.Log("connection error Dataspin: "+testPing.error);
				StartCoroutine(PingPongTween.AlphaTween(error_panel,1,3,1,0));
				error_msg_label.text="Check internet connection. (-3)";
			}
		}else{
			Debug.Log("connection error Google: "+testPing.error);
			StartCoroutine(PingPongTween.AlphaTween(error_panel,1,3,1,0));
			error_msg_label.text="Check internet connection. (-4)";
		}
	}

	public virtual void Main ()
	{
		
	}
	
}
