/*
 * A click tweens co's local position along axis to the value to over czas seconds, even while the
 * game is paused.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class wyjazdZPanelem : MonoBehaviour
{

public float czas;

public string axis;

public float to;

public GameObject co;


public virtual IEnumerator OnClick (  )  {
    this.CancelInvoke("OnClick");

    iTween.MoveTo ( co, iTween.Hash ( axis , to , "time" , czas , "ignoretimescale" , true , "easetype" , "easeInOutCubic" , "islocal" , true ) ) ;

    // A target of -500 slides the panel away, and its UIPanel is disabled halfway through the
    // move. Any other target enables it at once.
    if(to == -500)
    {
        yield return new WaitForSeconds (czas/2);
        co . GetComponent < UIPanel > (  ) . enabled = false;
        yield break;
    }

    co . GetComponent < UIPanel > (  ) . enabled = true;
}

public virtual void Main (  ) { }
} // class wyjazdZPanelem
