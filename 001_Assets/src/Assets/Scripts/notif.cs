/*
 * Shows a message on the notification panel for czas seconds, then fades the panel out and
 * disables it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class notif : MonoBehaviour {

	public static IEnumerator ShowNotif(string tekst, float czas) {
		GameObject label = GameObject.Find("notif_label");
		GameObject panel = GameObject.Find ("notification");
		
		panel.GetComponent<UIPanel>().enabled = true;
		label.GetComponent<UILabel>().text = tekst;
		TweenAlpha.Begin(panel,0.5f,1.0f);
		yield return new WaitForSeconds(czas);
		yield return TweenAlpha.Begin(panel,0.5f,0.0f);
		// Waits for the 0.5 s fade-out to finish, because TweenAlpha.Begin returns without
		// waiting, before the panel is disabled.
		yield return new WaitForSeconds(0.5f);
		panel.GetComponent<UIPanel>().enabled = false;
	}
}
