using System;
using UnityEngine;

// The daily challenge: today's task is one of the day counters the game keeps (name + day_year); Sprawdz ("check"),
// after a single run, pays its V$ reward once a day when the counter has reached the goal.
public class dailyChallenge : MonoBehaviour
{
	public string[] counters = {"runsToday", "eventsSurvived", "10moveCombo", "15moveCombo"};
	public int[] goals = {10, 5, 1, 1};
	public string[] tasks = {"play 10 runs", "survive 5 events", "make a x10 combo", "make a x15 combo"};
	public int reward = 5000;
	public UILabel label;
	public GameObject panel;

	public void Sprawdz()
	{
		string data = DateTime.Now.DayOfYear + "_" + DateTime.Now.Year;
		int today = DateTime.Now.DayOfYear % counters.Length;
		if (PlayerPrefs.GetInt("dailyChallenge" + data) == 0 && PlayerPrefs.GetInt(counters[today] + data) >= goals[today])
		{
			PlayerPrefs.SetInt("dailyChallenge" + data, 1);
			((mainSteering)FindObjectOfType(typeof(mainSteering))).cash += reward;
			label.text = "daily challenge: " + tasks[today] + "\ncomplete! +V$ " + przecinek.Dodaj(reward);
			StartCoroutine(PingPongTween.AlphaTween(panel, 0.5f, 3, 1, 0));
		}
	}
}
