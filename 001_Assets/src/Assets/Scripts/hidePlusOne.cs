/*
 * On click, sends HidePlusOne to the object named gPlusSocialListener.
 */
using System;
using UnityEngine;

[Serializable]
public class hidePlusOne : MonoBehaviour {
 
 public void OnClick () {
  GameObject.Find("gPlusSocialListener").SendMessage("HidePlusOne");
 }
}
