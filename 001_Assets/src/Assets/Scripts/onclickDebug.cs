/*
 * Logs the clicked object's name to the Unity console on every click.
 */
using UnityEngine;

[System.Serializable]
public class onclickDebug : MonoBehaviour
{
public virtual void OnClick() {
		Debug.Log("Clicked: " + gameObject.name);
	}
	public virtual void Main() {}
}
