/*
 * Shows a panel only when the lowercased device model equals one fixed name. Every frame it writes
 * the device model, device name, two custom axes and two custom buttons to this object's label.
 */
using UnityEngine;

public class inputDetector : MonoBehaviour {
	public GameObject panel;

	void Start () {
		if(SystemInfo.deviceModel.ToLower() == "nvidia shield") {
			panel.GetComponent<UIPanel>().enabled = true;
			panel.GetComponent<UIPanel>().alpha = 1f;
		}
		else {
			panel.GetComponent<UIPanel>().enabled = false;
			panel.GetComponent<UIPanel>().alpha = 0f;
		}
	}
	void Update () {
		// These axis and button names must be defined in the Input Manager, or Input throws.
		GetComponent<UILabel>().text = SystemInfo.deviceModel + " | " + SystemInfo.deviceName + "\nHorizonal: " + Input.GetAxis("shieldHorizontal") + "\nVertical: " + Input.GetAxis("shieldVertical") + "\nButton 0: " + Input.GetButton("shieldProceed") + "\nButton 1: " + Input.GetButton("shieldBack");
	}
}
