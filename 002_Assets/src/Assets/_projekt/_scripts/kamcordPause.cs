using UnityEngine;

// On the vehicle, beside mainSteering: kamcordUI's "kamcordIsShowing" (1 while Kamcord's view shows, 0 when it closes).
// The game stands still while the view shows and goes on at the speed it had.
public class kamcordPause : MonoBehaviour {
	int showing;
	float timeScale = 1;

	void kamcordIsShowing (int i) {
		// A repeated value changes nothing, so a second 1 cannot overwrite the saved speed with 0.
		if(i == showing) return;
		showing = i;
		if(i == 1) {
			timeScale = Time.timeScale;
			Time.timeScale = 0;
		}
		else Time.timeScale = timeScale;
	}
}
