/*
 * Clicking shows the inspector-set text as an Android toast.
 */
using UnityEngine;

public class onClickShowToast : MonoBehaviour {
	public string text;
	void OnClick () {
		EtceteraAndroid.showToast(text, true);
	}
}
