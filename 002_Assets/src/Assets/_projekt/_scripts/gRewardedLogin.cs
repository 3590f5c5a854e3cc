/*
 * Sign-in button that grants bonus credits once. A click starts authentication when signed out and
 * otherwise runs Check. The onAuth event and Start also run Check, which shows or hides the
 * signed-in UI and sends Stop to the loading object.
 */
using UnityEngine;

public class gRewardedLogin : MonoBehaviour {
	public GameObject notLogged;
	public GameObject status;
	public GameObject loading;
	public GameObject cashAndCreditsLevel;
	
	void OnEnable() {
		PlayGameServices.onAuth += authenticationSucceededEvent;
	}
	
	void OnDisable() {
		PlayGameServices.onAuth -= authenticationSucceededEvent;
	}

	void OnClick () {
		if(!PlayGameServices.isSignedIn()) {
			PlayGameServices.authenticate();
			// Hejka goes to the loading object; Check later sends it Stop.
			loading.SendMessage("Hejka");
			status.GetComponent<UILabel>().text = "logging in...";
			status.GetComponent<UILabel>().alpha = 1;
		}
		else {
			Check();
		}
	}

	void authenticationSucceededEvent( bool param )
	{
		Check();
	}
	
	void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
	}


	void Check () {
		if(PlayGameServices.isSignedIn()) {
			Debug.Log("google logged already & session valid");
		    NGUITools.SetActive(notLogged, false);
		    status.GetComponent<UILabel>().alpha = 1;
		    status.GetComponent<UILabel>().text = "logged into\ngoogle";
			loading.SendMessage("Stop");
			// The marker pref guards the bonus: once it holds the fixed value, later sign-ins skip
			// this block, and clearing PlayerPrefs would grant the bonus again.
			if(PlayerPrefs.GetInt("gpgsauth") != 5657565) {
				Debug.Log("google first loading, adding some cr");
				PlayerPrefs.SetInt("gpgsauth", 5657565);
				// Adds 5 to the encrypted c pref, reports the same 5 through AddCredits, then asks
				// the display to refresh.
				CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") + 5);
				gameObject.SendMessage("AddCredits", 5);
				cashAndCreditsLevel.SendMessage("UpdateCr");
				
			}
		} else {
			Debug.Log("google not logged!");
		    NGUITools.SetActive(notLogged, true);
		    status.GetComponent<UILabel>().alpha = 0;
			loading.SendMessage("Stop");
		}
	}

	// The credits of the first sign-in, added here already, are reported to the Dataspin server.
	void AddCredits(int credits) {
		StartCoroutine(DataspinManager.AddCoins(credits, "DEVG", "false"));
	}
	
    void Start () {
		Check();
    }
}
