/*
 * On click, runs the stereoscopic switcher's delayed camera update as a coroutine on this object.
 */
using UnityEngine;

[System.Serializable]
public class triggerChange : MonoBehaviour
{
	public stereoscopicSwicther stereoscopicSwicther;

	public void OnClick()
	{
		StartCoroutine(this.stereoscopicSwicther.Sztarte());
	}

	public void Main()
	{
	}
}
