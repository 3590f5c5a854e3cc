/*
 * Shows skill on this object's label as total score per play divided by 100.
 */
using UnityEngine;
using System.Collections;

public class skillLabel : MonoBehaviour 
{
	public int score;
	public int plays;
	public float skill;
	public string prefix;
	
	
	public virtual IEnumerator Start ()
	{
		score=PlayerPrefs.GetInt("total_score");
		plays=PlayerPrefs.GetInt("total_plays");
		if(plays==0)plays=1;
		// score/plays is integer division, so fractions are lost: 250 over 3 plays gives 83, then
		// 0.83.
		skill=score/plays;
		skill=skill/100;
		yield return new WaitForSeconds(0.1f);
		Render();
	}
	
	public virtual void AddScore (int wynik)
	{
		score+=wynik;
		// AddScore never increments plays; only the score grows.
		if(plays==0)plays=1;
		skill=score/plays;
		skill=skill/100;
		Render();
	}
	
	public virtual void Render()
	{
			this.gameObject.GetComponent<UILabel>().text=prefix+"Skill :"+skill;
	}
}
