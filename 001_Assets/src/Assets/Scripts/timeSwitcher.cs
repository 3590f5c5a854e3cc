/*
 * Toggles between paused and normal speed: any positive timescale becomes 0, and 0 becomes 1.
 */
using UnityEngine;

[System.Serializable]
public class timeSwitcher : MonoBehaviour
{
	public void OnClick()
	{
		if ((Time.timeScale > 0))
		{
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}

		DebugToConsole.log(("Timescale now: " + Time.timeScale.ToString()));
	}

	public void Main()
	{
	}
}
