using UnityEngine;

// Shows the cloud account (the e-mail registered through mailSendToDS) that this device belongs to.
public class addDeviceManager : MonoBehaviour
{
	public UILabel accountLabel;

	public void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		string account = PlayerPrefs.GetString("cloudAccount");
		accountLabel.text = account == "" ? "no cloud account yet" : account;
	}
}
