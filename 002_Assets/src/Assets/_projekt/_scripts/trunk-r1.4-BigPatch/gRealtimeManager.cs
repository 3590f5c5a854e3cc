using UnityEngine;

// The object "gRealtimeManager" (Google Play Games realtime multiplayer). Here: the first sign-in that alertListener asks
// for ("Sign in"); gPlusStuff.OnSignedIn then registers the player and signs in by itself on the next launches.
public class gRealtimeManager : MonoBehaviour {

	void startFirstLogin () {
		PlayGameServices.authenticate();
	}
}
