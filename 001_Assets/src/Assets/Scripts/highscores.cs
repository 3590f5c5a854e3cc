/*
 * Keeps a descending table of scores and names in two 25-slot arrays, stored in PlayerPrefs under
 * wynik_ and nick_ plus an index. SubmitScore finds the insertion slot, shifts the lower entries
 * down, stores the new entry and records its slot in lastpos. OnSubmit later uses lastpos to put
 * the saved player name into that slot.
 */
using System;
using UnityEngine;

[Serializable]
public class highscores : MonoBehaviour {
  public int highscoresCount;
  public string prefix;
  public int[] wyniki;
  public string[] nicki;
  public int lastpos;

  public highscores () {
    wyniki = new int[25];
    nicki = new string[25];
  }

public void Start () {
prefix = "score_";
LoadHighscores();
RenderHighscores();
}


public void RenderHighscores () {

int i;
string id;

for (i = 0; i<highscoresCount; i++) 
{
// Labels are found by name. For example, score_0 receives "1. " followed by the top score.
id = prefix+i;
((UILabel)GameObject.Find(id).GetComponent(typeof(UILabel))).text = (i+1)+". "+wyniki[i];
}


}


public void SubmitScore (string name, int wynik) {
int i = 0;
lastpos = 23;

// Stops at the first score that is not greater than wynik, so an equal score is placed above the
// existing one.
while (wyniki[i] > wynik) {
i++;
}

PrzesunWdol(i);

wyniki[i] = wynik;
nicki[i] = name;
lastpos = i;

SaveHighscores();
RenderHighscores();
}

public void PrzesunWdol (int param) {
// Walks downward so each entry is copied one slot lower before the slot above overwrites it.
int i = 15;
while (i >= param) {
wyniki[i+1] = wyniki[i];
nicki[i+1] = nicki[i];
i--;
}
wyniki[param] = 0;
nicki[param] = "nic";
RenderHighscores();
}

public void OnSubmit() {
nicki[lastpos] = PlayerPrefs.GetString("yourname");
Debug.Log(PlayerPrefs.GetString("yourname"));
SaveHighscores();
RenderHighscores();
}


public void LoadHighscores () {
for (int i = 0; i<15; i++) {
wyniki[i] = PlayerPrefs.GetInt("wynik_"+i);
nicki[i] = PlayerPrefs.GetString("nick_"+i);
}

}

public void SaveHighscores () {
for (int i = 0; i<highscoresCount; i++) {
PlayerPrefs.SetInt("wynik_"+i, wyniki[i]);
PlayerPrefs.SetString("nick_"+i, nicki[i]);
}

}


}
