/*
 * Sets the text of the label on the object named _infotext, and does nothing if no such object
 * exists.
 */
using System;
using UnityEngine;

[Serializable]
public class infoTextChanger : MonoBehaviour {
  
  public static void changeTextTo(string msg) {
    GameObject selectedLabel = GameObject.Find("_infotext");

    if (selectedLabel != null) {
      ((UILabel)selectedLabel.GetComponent(typeof(UILabel))).text = msg;
    }
  }
}
