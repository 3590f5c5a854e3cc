/*
 * At start, reads cumulative totals from PlayerPrefs and writes a stats summary into the UILabel
 * on this object.
 */
using UnityEngine;

[System.Serializable]
public class statystyki : MonoBehaviour
{
	public float skill;
	private double score;
	public float plays;

	public void Start()
	{
		TimeConverter(10000);
		score = PlayerPrefs.GetInt("total_score");
		plays = PlayerPrefs.GetInt("total_plays");
		// Takes the average score per play and divides it by 100. Max keeps zero plays from
		// dividing by zero. Example: 50000 over 20 plays gives 25.00.
		skill = (float)(score / Mathf.Max(1, plays));
		skill /= 100;
		((UILabel)(GetComponent(typeof(UILabel)))).text = ("total distance :" + PlayerPrefs.GetInt("total_distance") + "\ntotal score: " + score + "\ntime played: " + TimeConverter(PlayerPrefs.GetInt("time_played")) + "\nNear misses: " + PlayerPrefs.GetInt("total_misses") + "\nPlays Count: " + plays + "\nSkill: " + skill.ToString("f2"));
	}

	/// <summary>
	/// Splits seconds into whole hours, minutes and seconds. Example: 3725 gives 1h 2min 5 sec.
	/// </summary>
	public string TimeConverter(int czas)
	{
		int hours = (czas / 3600);
		czas -= (hours * 3600);
		int minutes = (czas / 60);
		czas -= (minutes * 60);
		int seconds = czas;
		return (hours + "h " + minutes + "min " + seconds + " sec");
	}

	public void Main()
	{
	}
}
