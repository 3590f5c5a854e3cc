/*
 * Follows the parent's UIPanel alpha. Once the parent drops below 0.95, this object fades out over
 * half a second and its UIPanel is disabled. The dissappeared latch stops repeat fades until the
 * parent is back at 0.95 or above. This component only hides and never shows.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class hideWithParent : MonoBehaviour
{
    public GameObject parent;
    public bool dissappeared;

    public virtual void Update()
    {
        if (!((this.parent.GetComponent(typeof(UIPanel)) as UIPanel).alpha >= 0.95f))
        {
            if (this.dissappeared)
            {
                return;
            }
            // The latch is set before the coroutine starts, so later frames below 0.95 do not
            // start another fade.
            this.dissappeared = true;
            this.StartCoroutine(this.Hide());
        }
        else
        {
            this.dissappeared = false;
        }
    }

    public virtual IEnumerator Hide()
    {
        TweenAlpha.Begin(this.gameObject, 0.5f, 0f);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        (this.gameObject.GetComponent(typeof(UIPanel)) as UIPanel).enabled = false;
    }
}
