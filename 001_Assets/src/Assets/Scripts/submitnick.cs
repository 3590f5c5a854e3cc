/*
 * On click, sends methodName as a message to objekt and logs the call.
 */
using UnityEngine;

[System.Serializable]
public class submitnick : MonoBehaviour
{
	public string methodName;
	public GameObject objekt;

	public void OnClick()
	{
		objekt.SendMessage(methodName);
		Debug.Log(("Submituje: " + methodName + " do " + objekt.name));
	}

	public void Main()
	{
	}
}
