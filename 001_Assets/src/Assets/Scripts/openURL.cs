/*
 * On click, disables the given NGUI panel, then opens the configured URL with Application.OpenURL.
 */
using UnityEngine;
[System.Serializable]
public class openURL : MonoBehaviour {

	public string url;
	public GameObject panel;
	
	public virtual void OnClick()
	{
		panel.GetComponent<UIPanel>().enabled = false;
		Application.OpenURL(url);
	}
	
	public virtual void Main(){}
}
