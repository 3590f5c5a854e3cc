/*
 * At start, shows the saved highscore preference, formatted by przecinek.Dodaj, on this object's
 * label.
 */
using System;
using UnityEngine;

[Serializable]
public class getHighscore : MonoBehaviour
{
 public getHighscore() {
 }

 public void Start()
 {
  ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = "best score: " + przecinek.Dodaj(PlayerPrefs.GetInt("highscore"));
 }
}
