/*
 * Watches this object's UIPanel alpha and calls escapeHW.SetActive with shownNumber once when it
 * rises above 0.9. It calls SetActive with hiddenNumber once when alpha falls below 0.1. Each
 * announced flag is re-armed only after alpha leaves its own threshold, so a fade from 1 to 0
 * fires exactly one hidden call.
 */
using System;
using UnityEngine;

[Serializable]
public class autoSetActivePanel : MonoBehaviour
{
    public bool announcedShown;
    public bool announcedHidden;
    public escapeHW escapeHW;
    public int shownNumber;
    public int hiddenNumber;

    public virtual void Start()
    {
        // Both flags start true, so no call is made for the panel's starting state. A panel at
        // alpha 1 announces nothing until it first drops below 0.9 and comes back.
        this.announcedShown = true;
        this.announcedHidden = true;
    }

    public virtual void Update()
    {
        // Re-arms the flags: below 0.9 allows a later shown call, and above 0.1 allows a later
        // hidden call. Between the two, both flags are re-armed.
        if (((UIPanel)this.gameObject.GetComponent(typeof(UIPanel))).alpha < 0.9f) this.announcedShown = false;
        if (((UIPanel)this.gameObject.GetComponent(typeof(UIPanel))).alpha > 0.1f) this.announcedHidden = false;
        if ((((UIPanel)this.gameObject.GetComponent(typeof(UIPanel))).alpha <= 0.9f || this.announcedShown))
        {
            if ((((UIPanel)this.gameObject.GetComponent(typeof(UIPanel))).alpha >= 0.1f || this.announcedHidden))
            {
                return;
            }
            UnityEngine.Debug.Log(this.gameObject.name + " disappears...");
            this.announcedHidden = true;
            this.escapeHW.SetActive(this.hiddenNumber);
        }
        else
        {
            UnityEngine.Debug.Log(this.gameObject.name + " is showin\' up!");
            this.announcedShown = true;
            this.escapeHW.SetActive(this.shownNumber);
        }
    }
}
