/*
 * Hides widget at start when the device has no internet connection. Otherwise it leaves the widget
 * as it is, and nothing here shows it again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class widgetSwitcher : MonoBehaviour
{

public GameObject widget;



public virtual void Start (  )  {
    if(Application.internetReachability == NetworkReachability.NotReachable)
    {
        NGUITools.SetActive ( widget , false ) ;
        return;

    }
}

public virtual void Main (  ) { }
} // class widgetSwitcher
