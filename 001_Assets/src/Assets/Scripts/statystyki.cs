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
		skill = (float)(score / Mathf.Max(1, plays));
		skill /= 100;
		((UILabel)(GetComponent(typeof(UILabel)))).text = ("total distance :" + PlayerPrefs.GetInt("total_distance") + "\ntotal score: " + score + "\ntime played: " + TimeConverter(PlayerPrefs.GetInt("time_played")) + "\nNear misses: " + PlayerPrefs.GetInt("total_misses") + "\nPlays Count: " + plays + "\nSkill: " + skill.ToString("f2"));
	}

	public string TimeConverter(int czas)
	{
		int num_hourc = (czas / 3600);
		czas -= (num_hourc * 3600);
		int num_minutesc = (czas / 60);
		czas -= (num_minutesc * 60);
		int num_secondsc = czas;
		return (num_hourc + "h " + num_minutesc + "min " + num_secondsc + " sec");
	}

	public void Main()
	{
	}
}
