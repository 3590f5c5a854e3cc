/*
 * load fades in a panel based on the shared applicationVariable.state. State 0 fades the start
 * panel over 2.5 s, and 100 fades it over 1.5 s. State 1 fades in and enables the menu panel,
 * resets state to 0 and sends activePanel to esc.
 */
using UnityEngine;

public class loadMenu : MonoBehaviour {
	public GameObject startPanel;
	public GameObject menuPanel;
	
	public GameObject esc;
	public int activePanel;
	
	public GameObject adsManager;
	void load () {
		if(applicationVariable.state == 0) {
			TweenAlpha.Begin (startPanel, 2.5f, 1);
		}
		else if(applicationVariable.state == 1) {
			TweenAlpha.Begin (menuPanel, 1.5f, 1);
			menuPanel.GetComponent<UIPanel>().enabled = true;
			applicationVariable.state = 0;
			esc.SendMessage("SetActive", activePanel);
		}
		else if(applicationVariable.state == 100) {
			TweenAlpha.Begin (startPanel, 1.5f, 1);
		}
		else {
			Debug.Log("exception: " + applicationVariable.state);
		}
	}
}
