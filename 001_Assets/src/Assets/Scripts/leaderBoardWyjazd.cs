/*
 * Moves a leaderboard panel. Start records the panel's resting local position; a click without a
 * drag nudges it to xJumpPos and bounces it back to xOriginalPos. Hide tweens it back to the
 * recorded position over czas seconds and then disables it. Pressing forwards a Check message to
 * fbTouchArea.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class leaderBoardWyjazd : MonoBehaviour {
 
 public Vector3 cachedPos;
 public Vector3 toPos;
 public GameObject panel;
 public int state;
 public float czas;
 
 public GameObject facebok;
 public GameObject realLeaderboard;
 
 public GameObject fbTouchArea;
 
 public float xJumpPos;
 public float xOriginalPos;
 
 public bool dragging;
 
 
 public IEnumerator Start () {
  state = 0;
  yield return new WaitForSeconds(0.1f);
  // cachedPos is only taken 0.1 s after start; defaultPos or Hide called before then use the zero
  // vector.
  cachedPos = panel.transform.localPosition;
  }
  
public void OnDrag () {
// Nothing in this class resets dragging, so after one drag OnClick skips the nudge unless other
// code clears it.
dragging = true;
}


  public IEnumerator OnClick () 
  {    
    if(!dragging)
    {
      iTween.MoveTo(panel,iTween.Hash("x",xJumpPos, "time", 0.5f, "easetype","easeOutCubic", "islocal",true, "ignoretimescale", true));
      // Waits out the half-second move before starting the bounce back. Both tweens ignore the
      // time scale.
      yield return new WaitForSeconds(0.5f);
      iTween.MoveTo(panel,iTween.Hash("x",xOriginalPos, "time", 0.5f,"easetype","easeOutBounce", "islocal", true, "ignoretimescale", true));
    }
  }

  public IEnumerator Hide () {
  TweenPosition.Begin(panel, czas, cachedPos);
  yield return new WaitForSeconds(czas);
  ((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
  ((UIPanel)panel.GetComponent(typeof(UIPanel))).alpha = 0;
  NGUITools.SetActive(panel, false);
  }
  
  public void defaultPos () {
  panel.transform.localPosition = cachedPos;
  }


public void OnPress (bool isPressed) {
  if(isPressed)
  {
  fbTouchArea.SendMessage("Check");
  }
}

}
