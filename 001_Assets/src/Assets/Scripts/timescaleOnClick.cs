/*
 * On click, resets Time.timeScale to 1, which resumes a paused game.
 */
using UnityEngine;

[System.Serializable]
public class timescaleOnClick : MonoBehaviour
{
	public void OnClick()
	{
		Time.timeScale = 1f;
	}

	public void Main()
	{
	}
}
