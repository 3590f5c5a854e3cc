/*
 * Handles the ShareStart, ShareFailed and ShareComplete messages. Start activates the panel and
 * hides the status label. Failure and completion write the outcome into the label, show it, and
 * deactivate the panel.
 */
using UnityEngine;

[System.Serializable]
public class sharingInfos : MonoBehaviour
{
	public GameObject panel;
	public GameObject status;

	public void ShareStart()
	{
		NGUITools.SetActive(panel, true);
		((UIWidget)(status.GetComponent(typeof(UILabel)))).alpha = 0f;
		((UIPanel)(panel.GetComponent(typeof(UIPanel)))).alpha = 1f;
	}

	public void ShareFailed()
	{
		((UILabel)(status.GetComponent(typeof(UILabel)))).text = "failed";
		((UIWidget)(status.GetComponent(typeof(UILabel)))).alpha = 1f;
		NGUITools.SetActive(panel, false);
	}

	public void ShareComplete()
	{
		((UILabel)(status.GetComponent(typeof(UILabel)))).text = "complete";
		((UIWidget)(status.GetComponent(typeof(UILabel)))).alpha = 1f;
		NGUITools.SetActive(panel, false);
	}

	public void Main()
	{
	}
}
