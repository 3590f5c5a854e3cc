/*
 * On click, shows the lastSaveDate preference, converted by timeStamp.timestampToDate, on this
 * object's label.
 */
using System;
using UnityEngine;

[Serializable]
public class lastSaveLabel : MonoBehaviour {

  public void OnClick () {
    ((UILabel)gameObject.GetComponent(typeof(UILabel))).text = "Last save date: " + timeStamp.timestampToDate(PlayerPrefs.GetInt("lastSaveDate"));
  }

}
