/*
 * Pauses the game while a two-button sign-in alert is open and resumes it when the alert closes.
 * Choosing the sign-in button also sends startFirstLogin to the object named gRealtimeManager.
 */
using UnityEngine;

public class alertListener : MonoBehaviour {
	void OnEnable() {
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelled;
	}
	
	void OnDisable() {
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelled;
	}
	
	void alertButtonClicked( string msg )
	{
		Debug.Log("button clicked: " + msg);
		if(msg == "Sign in") {
			GameObject.Find("gRealtimeManager").SendMessage("startFirstLogin");
		}
		// Sent after either button, so Skip and the sign-in button both resume the game.
		gameObject.SendMessage("loginCancelled");
	}

	void alertCancelled()
	{
		gameObject.SendMessage("loginCancelled");
	}
	
	// the alert is closed (after either button or Back): the game goes on
	void loginCancelled () {
		Time.timeScale = 1;
	}

	void showAlert () {
		if(Application.platform == RuntimePlatform.Android) {
			// Only Android pauses here, but loginCancelled sets the time scale back to 1 on every
			// platform.
			Time.timeScale = 0;
		}
		EtceteraAndroid.showAlert("Google+ Sign in required", "Would you like to sign in with your Google+ account to enabled leaderboards, achievements and realtime multiplayer?", "Sign in", "Skip");
	}
}
