/*
 * Posts the run's score, distance, near misses and top speed, together with the stored uid and
 * total plays, to URL.
 */
using UnityEngine;

[System.Serializable]
public class submitPlay : MonoBehaviour
{
	public mainSteering mainSteering;
	public statystyki statystyki;
	public string URL = "http://scores.example/submitPlay.php";

	public void Submit()
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", PlayerPrefs.GetInt("uid"));
		form.AddField("score", mainSteering.score);
		form.AddField("distance", (int)mainSteering.distance);
		form.AddField("near_misses", mainSteering.near_miss_count);
		form.AddField("top_speed", (int)mainSteering.top_speed);
		form.AddField("plays", PlayerPrefs.GetInt("total_plays"));
		// The request is started but never awaited, so its response and any error are not checked.
		new WWW(URL, form);
	}

	public void Main()
	{
	}
}
