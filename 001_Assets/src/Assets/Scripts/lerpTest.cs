/*
 * Cycles hue upward in steps of 0.005 every 0.02 seconds, wrapping back to 0 at 1, which takes
 * about four seconds per cycle. kolor is rebuilt as a fully saturated, full-brightness color at
 * each step.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class lerpTest : MonoBehaviour {

public float hue;
public HSBColor kolor;

public void Start () {
StartCoroutine("lerpColor");
}

public IEnumerator lerpColor () {
  while(true){
    if (hue < 1) {
      hue += 0.005f; 
    } else hue = 0;
    kolor = new HSBColor(hue, 1, 1);
    yield return new WaitForSeconds(0.02f);
    Debug.Log("hue: " + hue);
    }
}

}
