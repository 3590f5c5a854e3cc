/*
 * Highlights one of two labels. VS colours the vs label orange and the cr label white, and sets
 * current to 1. CR does the reverse and sets current to 0. Start and every click select VS.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class vsOrCr : MonoBehaviour
{

public GameObject vs;

public GameObject cr;

public int current;



public virtual void OnClick (  )  {
    VS (  ) ;
}

public virtual void VS (  )  {
    current = 1;
    (vs.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 0.7372f, 0f);
    (cr.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 1f, 1f);
}

public virtual void CR (  )  {
    current = 0;
    (cr.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 0.7372f, 0f);
    (vs.GetComponent(typeof(UILabel)) as UILabel).color = new Color(1f, 1f, 1f);
}

public virtual void Start (  )  {
    current = 1;
    VS (  ) ;
}

public virtual void Main (  ) { }
} // class vsOrCr
