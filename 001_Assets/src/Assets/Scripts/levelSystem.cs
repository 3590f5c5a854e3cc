/*
 * Tracks rank in the PlayerPrefs keys experience and player_level. levelCaps gives the experience
 * needed to leave each level, and titles names each level. Render loads both values and fills the
 * rank labels and progress bars. AddExp adds experience, consumes whole level caps while it can,
 * and passes the count of levels gained to AddLevel, which raises player_level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class levelSystem : MonoBehaviour {
  public int experience;
  public int current_level;
  public int[] levelCaps;
  public string[] titles;
  public int levelCap;
 
 public UILabel rank;
 public UILabel rank2;
 public UILabel rank3;
 public UILabel rankname;
 public UILabel progressLevelUpLabel2;

 public UILabel untilLevelUpLabel;
 public UISlider progressBar;
 public UISlider progressBar2;

 public GameObject panel;
 public GameObject rankLabel;
 public GameObject rankNumer;
 public GameObject rankTitle;
 public GameObject levelUpLabel;
 public GameObject infos;
 public GameObject dzwieki;
 
 public AudioClip startSound;

 public GameObject particel;


 public UILabel rankNameLabel;
 public UILabel rankNumberLabel;
 public UISlider rankExpBar;
 public UILabel rankExpUntil;

public void Start () {
  StartCoroutine(Render());
}


public IEnumerator AddExp (int exp) {
  // Only the level is reloaded here. The experience added to is the field value, which Render
  // loads.
  current_level = PlayerPrefs.GetInt("player_level");
  yield return new WaitForSeconds(0.1f);
  
  int howMany = 0;//liczba levelków do przejścia

  print("dodaje exp: " + exp);
  
  if(current_level == levelCap)
  {
  }
  else  
  {
    experience+= exp;
  
    if(experience >= levelCaps[current_level] && current_level < levelCap)
    {
      if(current_level == levelCap)
      { }
      else
      {
        // Example with caps 100 then 200, at level 0, adding 300 to 50 gives 350. 350/100 is
        // nonzero, so one level is consumed and 250 remains. 250/200 is nonzero, so a second level
        // is consumed and 50 remains. The loop stops when experience is below the next cap, so two
        // levels are passed on.
        while(current_level + howMany < levelCap && experience/levelCaps[current_level+howMany] != 0)//musi mieć co najmniej exp z levela, ktory ma kolejny
        
        {
          howMany++;
          experience-= levelCaps[current_level+(howMany-1)];
          PlayerPrefs.SetInt("experience", experience);
          yield return new WaitForSeconds(0.1f);    
        }
        StartCoroutine(AddLevel(howMany));
      } 
    }
    else
    {
      PlayerPrefs.SetInt("experience", experience);
      yield return new WaitForSeconds(0.1f);
    }

    Debug.Log("passing level info");



    // AddLevel shares current_level and updates it after its own 0.05 s wait. This longer wait
    // means the labels below read the raised level.
    yield return new WaitForSeconds(0.5f);
  
    rankNameLabel.text = titles[current_level];
    rankNumberLabel.text = current_level.ToString();
  
  // For example, 50 experience against a cap of 300 gives a bar value of about 0.17.
  float progress2 = experience*1f/levelCaps[current_level];
  
  rankExpBar.sliderValue = progress2;
  rankExpUntil.text = (levelCaps[current_level] - experience).ToString() + " meters until rank up";

  }
}


public IEnumerator AddLevel (int count) {
  current_level = PlayerPrefs.GetInt("player_level");
  yield return new WaitForSeconds(0.05f);
    if(count == 1)//one level
    {
    current_level++;
    PlayerPrefs.SetInt("player_level", current_level);
    }
    else
    {
      if(count > 1)//more levels
      { 
      // Adds one level per remaining count and saves after each. A count of 0 changes nothing.
      while(count-- != 0)
        {
        current_level++;
        PlayerPrefs.SetInt("player_level", current_level);
        }
      }
    }

    if(current_level == 5)PlayerPrefs.SetInt("timeForReview", 1);
  }
  
  public void ResetLevels () {
    PlayerPrefs.SetInt("experience", 0);
    PlayerPrefs.SetInt("player_level", 0);
  }

public IEnumerator Render () {
  experience = PlayerPrefs.GetInt("experience");
  current_level = PlayerPrefs.GetInt("player_level");
  yield return new WaitForSeconds(0.5f);
  // At or beyond levelCap, the two until labels are hidden, but the texts below still index
  // levelCaps and titles at current_level. Both arrays therefore need an entry there.
  if(current_level < levelCap)
  { }
  else
  {
    progressLevelUpLabel2.alpha = 0;
    untilLevelUpLabel.alpha = 0;
  }
  
  rank.text = "" + current_level;
  rankname.text = titles[current_level];
  rank2.text = "Rank " + current_level + " " + titles[current_level];
  rank3.text = "Rank " + current_level + " " + titles[current_level];
  progressLevelUpLabel2.text = experience  + "/" + levelCaps[current_level]+" meters";
  float progress = experience*1f/levelCaps[current_level];
  progressBar.sliderValue = progress;
  progressBar2.sliderValue = progress;
  
  untilLevelUpLabel.text = (levelCaps[current_level] - experience).ToString() + " meters until rank up";
}



public IEnumerator Disort (int phases, GameObject co) {
  while(phases-- != 0)
    {
    // Integer Random.Range excludes its maximum, so the position runs from -100 to 99 and the
    // scale from 120 to 199. The pause is a float range from 0.05 to 0.1 s.
    co.transform.localPosition = new Vector3(UnityEngine.Random.Range(-100,100), UnityEngine.Random.Range(-100,100),0);
    co.transform.localScale = new Vector3(UnityEngine.Random.Range(120,200), UnityEngine.Random.Range(120,200),1);
    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f,0.1f));
    }
}


public IEnumerator Odlicz (int azDo) {
  int i = 0;
  // Counts the rank label up from 1 to azDo over about one second in total. For example, azDo 4
  // waits 0.25 s per step.
  float czas = 1f/azDo;
  while(i < azDo)
  {
    i++;
    ((UILabel)rankNumer.GetComponent(typeof(UILabel))).text = i.ToString();
    yield return new WaitForSeconds(czas);
  }
  
}


public int SetLevel (int distance) {

int i = 0;
  // Subtracts caps until distance is used up or 25 caps are taken, and counts the cap that brought
  // it to zero or below. Example: caps 100 and 200 with distance 250 give 150, then -50, so the
  // result is 2. Distance 0 returns 0.
  while(distance > 0 && i < 25)
  {
    distance -= levelCaps[i];
    i++;   
  }
  return i;
}

}
