/*
 * At start, if the timeForReview flag is 1, the rating panel is shown with a one-second fade-in.
 * The flag is reset to 0, so the panel does not appear again until something sets it.
 */
using UnityEngine;

[System.Serializable]
public class pleaseRate : MonoBehaviour
{
	public GameObject panel;

	public void Start()
	{
		if ((PlayerPrefs.GetInt("timeForReview") == 1))
		{
			NGUITools.SetActive(panel, true);
			((UIPanel)(panel.GetComponent(typeof(UIPanel)))).enabled = true;
			TweenAlpha.Begin((panel), 1f, 1f);
			PlayerPrefs.SetInt("timeForReview", 0);
		}

	}

	public void Main()
	{
	}
}
