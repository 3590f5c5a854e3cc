/*
 * Runs timed in-run events and power-ups on the steering component. EventAnnounce shows an
 * optional countdown, then starts the event chosen by id, and the routine it starts sets
 * event_indicator. Slow motion and immunity follow the same pattern. The starter coroutine either
 * sets the effect up or resets the tick counter of its running Calc coroutine. That Calc coroutine
 * counts down, updates its panel and undoes the effect. QuickShopBuy closes the quick shop, spends
 * currency and applies the chosen item.
 */
using UnityEngine;
using System. Collections;
using ThinksquirrelSoftware.Utilities;

public partial class mainSteering : MonoBehaviour {

	/// <summary>
	/// Shakes the camera ile times, 0.1 s apart, then gives one smaller shake. Only the 100-shake
	/// run ends the event; 25-shake runs are aftershocks.
	/// </summary>
	public IEnumerator EarthQuake(int ile) {
		for (int i = 0; i < ile; i++) {
			CameraShake.Shake(3, Vector3.one, new Vector3(2, 2, 2), 0.1f, 50f, 0, 1f, true);
			yield return new WaitForSeconds(0.1f);
		}
		CameraShake.Shake(3, Vector3.one, Vector3.one, 0.02f, 50f, 0, 1f, true);
		event_indicator = 4;
		if (ile == 100) StartCoroutine(EndEvent());
	}

	public IEnumerator EventAnnounce(int eventId) {
		Debug.Log("Startingevent: " + eventId);
		// Negative ids map onto the same events, so -3 runs the earthquake.
		eventId = Mathf.Abs(eventId);
		float timeLeft = 0;
		if (event_module == 1) {
			inc_event_panel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin(inc_event_panel, 1, 1);
			timeLeft = 3f;
			if (eventId == 0) event_name_label.text = "Incoming event:\nTunnel of death";
			else if (eventId == 1) event_name_label.text = "Incoming event:\nTotal collapse";
			else if (eventId == 2) event_name_label.text = "Incoming event:\ncrushers";
			else if (eventId == 3) event_name_label.text = "Incoming event:\nEarthQuake";
			else if (eventId == 4) event_name_label.text = "Incoming event:\nInversion";
			else if (eventId == 5) event_name_label.text = "Incoming event:\nGrowing voxels";
			else if (eventId == 6) event_name_label.text = "Incoming event:\nTwister";
			// Each pass takes 0.02 off a 0.01 s wait, so the displayed 3-second countdown takes
			// about 150 passes and fills event_progress from 0 to about 1.
			while (timeLeft > 0.019f) {
				timeLeft -= 0.02f;
				event_timer.text = timeLeft.ToString("f2");
				event_progress.fillAmount = (3f - timeLeft) / 3f;
				yield return new WaitForSeconds(0.01f);
			}
			TweenAlpha.Begin(inc_event_panel, 1, 0);
		} else {
			// With event_module other than 1, no countdown is shown and the event starts after a
			// short pause.
			yield return new WaitForSeconds(0.1f);
		}
		if (eventId == 0) {
			BigCubesEvent();
			event_now_label.text = "Tunnel of Death";
		} else if (eventId == 1) {
			StartCoroutine(FallingEvent());
			event_now_label.text = "Total Collapse";
		} else if (eventId == 2) {
			StartCoroutine(Castling());
			event_indicator = 3;
			event_now_label.text = "crushers";
		} else if (eventId == 3) {
			StartCoroutine(EarthQuake(100));
			event_now_label.text = "Earthquake";
		} else if (eventId == 4) {
			StartCoroutine("CamInvert", play_count);
			event_now_label.text = "Inversion";
			StartCoroutine("EarthQuake", 25);
		} else if (eventId == 5) {
			event_now_label.text = "growing voxels";
			StartCoroutine(GrowingEvent());
		} else if (eventId == 6) {
			StartCoroutine("Twister", play_count);
			event_now_label.text = "Twister";
		}
		event_now_panel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(event_now_panel, 1, 1);
		yield return new WaitForSeconds(1);
		inc_event_panel.GetComponent<UIPanel>().enabled = false;
	}

	public IEnumerator CamInvert(int plays) {
		int step = 0;
		// Rolls the joint 1 degree per tick for 180 ticks, turning the view upside down.
		while (step < 180) {
			float rotZ = joint.transform.eulerAngles.z + 1;
			Vector3 angles = joint.transform.eulerAngles;
			angles.z = rotZ;
			joint.transform.eulerAngles = angles;
			step++;
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(8);
		// plays is play_count captured at start. If a new play began during the 8-second wait, the
		// roll back, ending and achievement are skipped.
		if (plays == play_count) {
			StartCoroutine(EarthQuake(25));
			// Keeps turning the same way for another 180 degrees, so the joint completes a full
			// 360 and returns upright.
			while (step > 0) {
				float rotZ = joint.transform.eulerAngles.z + 1;
				Vector3 angles = joint.transform.eulerAngles;
				angles.z = rotZ;
				joint.transform.eulerAngles = angles;
				step--;
				yield return new WaitForSeconds(0.01f);
			}
			event_indicator = 6;
			StartCoroutine(EndEvent());
			unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID");
		}
	}

	public IEnumerator Twister(int plays) {
		int step = 0;
		// 720 ticks of 2 degrees give 1440 degrees, four full turns, before the event ends.
		while (step < 720) {
			float rotZ = joint.transform.eulerAngles.z + 2;
			Vector3 angles = joint.transform.eulerAngles;
			angles.z = rotZ;
			joint.transform.eulerAngles = angles;
			step++;
			yield return new WaitForSeconds(0.01f);
		}
		event_indicator = 6;
		StartCoroutine(EndEvent());
	}

	public IEnumerator SlowMotion() {
		// A second pickup while slow motion runs only restarts the countdown at full length. Pitch
		// and timeScale are already set.
		if (is_slowmo_inprogress == 0) {
			i_slowmo = 0;
			slowmo_panel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			slowmo_panel.transform.localPosition = new Vector3(0, 0, 0);
			audio_camera.GetComponent<AudioSource>().pitch = 0.8f;
			audio_camera_2.GetComponent<AudioSource>().pitch = 0.8f;
			slowmotion = 2;
			slowmo_panel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin(slowmo_panel, 0.25f, 1);
			StartCoroutine("CalcSlowmo");
			// WaitForSeconds uses scaled time, so at 0.5 each 0.05 s tick in CalcSlowmo lasts 0.1
			// real seconds.
			Time.timeScale = 0.5f;
			// If the immunity panel is showing, the two panels are moved apart.
			if (immune_panel.GetComponent<UIPanel>().enabled) PrzesunPanel(slowmo_panel, immune_panel);
		} else {
			StopCoroutine("CalcSlowmo");
			i_slowmo = 0;
			StartCoroutine("CalcSlowmo");
		}
		TweenScale.Begin(slowmo_progress, 0.25f, new Vector3(250, 250, 1));
		yield return new WaitForSeconds(0.25f);
		TweenScale.Begin(slowmo_progress, 0.25f, new Vector3(210, 210, 1));
	}

	public IEnumerator Immune() {
		// Like SlowMotion, a repeat pickup only resets i_invul and restarts CalcInvul.
		if (is_invul_inprogress == 0) {
			i_invul = 0;
			immune_panel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			immune_panel.transform.localPosition = new Vector3(0, 0, 0);
			immune_panel.GetComponent<UIPanel>().enabled = true;
			CreateSound(impactSound, 1, 1 * soundVolume, 0);
			// Collisions between layers 9 and 10 stay off until CalcInvul finishes.
			Physics.IgnoreLayerCollision(9, 10, true);
			TweenAlpha.Begin(immune_panel, 0.25f, 1);
			StartCoroutine("CalcInvul");
			if (slowmo_panel.GetComponent<UIPanel>().enabled) PrzesunPanel(slowmo_panel, immune_panel);
		} else {
			StopCoroutine("CalcInvul");
			i_invul = 0;
			StartCoroutine("CalcInvul");
		}
		TweenScale.Begin(immune_progress, 0.25f, new Vector3(250, 250, 1));
		yield return new WaitForSeconds(0.25f);
		TweenScale.Begin(immune_progress, 0.25f, new Vector3(210, 210, 1));
	}

	public IEnumerator CalcSlowmo() {
		is_slowmo_inprogress = 1;
		// For example, slowmo_level 5 gives 7 seconds: 70 ticks, each a tenth of the shown time.
		time_slowmo = 5 + slowmo_level * 0.4f;
		while (i_slowmo < time_slowmo * 10) {
			i_slowmo++;
			slowmo_timer.GetComponent<UILabel>().text = (time_slowmo - i_slowmo / 10f).ToString("f1");
			slowmo_progress.GetComponent<UISprite>().fillAmount = 1 - i_slowmo / (time_slowmo * 10);
			yield return new WaitForSeconds(0.05f);
		}
		Time.timeScale = 1;
		slowmotion = 1;
		audio_camera.GetComponent<AudioSource>().pitch = 1;
		audio_camera_2.GetComponent<AudioSource>().pitch = 1;
		TweenAlpha.Begin(slowmo_panel, 0.25f, 0);
		is_slowmo_inprogress = 0;
		yield return new WaitForSeconds(0.25f);
		// Hides the panel only if no new slow motion began during the 0.25 s fade.
		if (is_slowmo_inprogress == 0) slowmo_panel.GetComponent<UIPanel>().enabled = false;
	}

	public IEnumerator CalcInvul() {
		is_invul_inprogress = 1;
		time_invul = 5 + immune_level * 0.4f;
		while (i_invul < time_invul * 10) {
			i_invul++;
			immune_timer.GetComponent<UILabel>().text = (time_invul - i_invul / 10f).ToString("f1");
			immune_progress.GetComponent<UISprite>().fillAmount = 1 - i_invul / (time_invul * 10);
			yield return new WaitForSeconds(0.1f);
		}
		// A running headstart still needs collisions ignored, so they are restored only when none
		// is active.
		if (!headstartInProgress) Physics.IgnoreLayerCollision(9, 10, false);
		TweenAlpha.Begin(immune_panel, 0.25f, 0);
		is_invul_inprogress = 0;
		yield return new WaitForSeconds(0.25f);
		if (is_invul_inprogress == 0) immune_panel.GetComponent<UIPanel>().enabled = false;
	}

	/// <summary>
	/// Slides the first panel left and the second right so both stay visible.
	/// </summary>
	public void PrzesunPanel(GameObject lewy, GameObject prawy) {
		TweenPosition.Begin(lewy, 0.25f, new Vector3(-150, 0, 0));
		TweenPosition.Begin(prawy, 0.25f, new Vector3(150, 0, 0));
	}

	public void RezGrowing() {
		// Spawns an obstacle 100 below and 300 ahead of obecna_pozycja, shifted sideways by a
		// random whole number from -400 to 399.
		Instantiate(growing_obstacle, obecna_pozycja + new Vector3(Random.Range(-400, 400), -100, 300), Quaternion.identity);
	}

	public IEnumerator GrowingEvent() {
		event_indicator = 5;
		// Spawns one obstacle every 0.5 s, beginning 0.5 s in, for the 8 seconds before EndEvent.
		InvokeRepeating("RezGrowing", 0.5f, 0.5f);
		yield return new WaitForSeconds(8);
		StartCoroutine(EndEvent());
	}

	public IEnumerator QuickShopBuy() {
		StopCoroutine("ShowQuickShopPanel");
		// Sets timeScale back to 1 so the fade and wait below run at normal speed.
		Time.timeScale = 1;
		TweenAlpha.Begin(QuickShopPanel, 0.25f, 0);
		yield return new WaitForSeconds(0.25f);
		QuickShopPanel.GetComponent<UIPanel>().enabled = false;
		NGUITools.SetActive(QuickShopPanel, false);
		if (wantedToBuy == "score") {
			Debug.Log("score doubler bought through quickshop");
			// Every branch subtracts 2 from the stored "c" value.
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
			scoreUsed = true;
			StartCoroutine(DataspinManager.PurchaseItem("vs_doubler_1", 1));
			scoreCountLabel.text = "activated!";
			CreateSound(cashSound, 1, 1 * soundVolume, 0);
			scoreCountLabel.color = new Color(1f, 0.7f, 0);
		} else if (wantedToBuy == "exp") {
			Debug.Log("exp doubler bought through quickshop");
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
			StartCoroutine(DataspinManager.PurchaseItem("exp_doubler_1", 1));
			expUsed = true;
			expCountLabel.text = "activated!";
			CreateSound(cashSound, 1, 1 * soundVolume, 0);
			expCountLabel.color = new Color(1f, 0.7f, 0);
		} else {
			Debug.Log("headstart bought through quickshop");
			StartCoroutine(DataspinManager.PurchaseItem("headstart_1", 1));
			CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") - 2);
			StartCoroutine(Headstart(5000));
			CreateSound(cashSound, 1, 1 * soundVolume, 0);
		}
	}

}
