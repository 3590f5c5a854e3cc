/*
 * Each click toggles co between two local positions, wektor times wartosc_1 and wektor times
 * wartosc_2, tweening over czas seconds regardless of time scale. stan records which position it
 * was last sent to.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class wysunPanel : MonoBehaviour
{

public int stan;

public Vector3 wektor;

public float wartosc_1;

public float wartosc_2;

public GameObject co;

public float czas;


public virtual void OnClick (  )  {
    if(stan == 0)
    {
        // As the menu scene sets it up, wektor (0,100,0) with wartosc_2 3 moves co to (0,300,0).
        iTween . MoveTo ( co , iTween . Hash ( "position" , wektor * wartosc_2 , "time" , czas , "islocal" , true , "ignoretimescale" , true , "easetype" , "easeInOutCubic" ) ) ;
        stan = 1;
        return;

    }
    else
    {
        stan = 0;
        iTween . MoveTo ( co , iTween . Hash ( "position" , wektor * wartosc_1 , "time" , czas , "islocal" , true , "ignoretimescale" , true , "easetype" , "easeInOutCubic" ) ) ;
    }
}

public virtual void Main (  ) { }
} // class wysunPanel
