/*
 * Pooled obstacle behaviour. Create gives it a random size and starts a 9-second coroutine that
 * returns it to its obstaclesPool. Die cancels that coroutine. Crook, Straighten and Castling
 * change its rotation or slide it sideways. isUsed is true between Create and the return to the
 * pool.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class obstaclesPoolChild : MonoBehaviour
{
    public int losowana;
    public Transform myTransform;
    public bool isUsed;
    public obstaclesPool pool;

    /// <summary>
    /// pool falls back to the obstaclesPool on the parent object when none was assigned, matching
    /// how obstaclesPool holds its obstacles as children.
    /// </summary>
    public virtual void Start()
    {
        this.myTransform = this.transform;
        if ((this.pool == null))
        {
            this.pool = this.myTransform.parent.GetComponent(typeof(obstaclesPool)) as obstaclesPool;
        }
    }

    /// <summary>
    /// Works only because Create starts the coroutine by its string name; StopCoroutine by name
    /// cannot stop one started from an IEnumerator.
    /// </summary>
    public virtual void Die() => this.StopCoroutine("ReportAvailability");

    public virtual void Create()
    {
        // Removes any TweenPosition left by Castling, so a recycled obstacle does not keep sliding
        // from its old position.
        UnityEngine.Object.Destroy(this.GetComponent(typeof(TweenPosition)) as TweenPosition);
        this.isUsed = true;
        // The integer Range excludes its maximum, so width and depth share one value from 10 to
        // 29, and height is 50 to 249.
        this.losowana = UnityEngine.Random.Range(10, 30);
        this.transform.localScale = new Vector3(this.losowana, UnityEngine.Random.Range(50, 250), this.losowana);
        this.StartCoroutine("ReportAvailability");
    }

    public virtual IEnumerator ReportAvailability()
    {
        // After 9 seconds the obstacle frees itself. It uses myTransform and pool set in Start,
        // which runs before this wait ends on an active object.
        yield return new UnityEngine.WaitForSeconds(9f);
        this.isUsed = false;
        this.pool.ReportAvailability(this.myTransform);
    }

    public virtual void Crook()
    {
        // Each axis gets a whole-degree tilt from -10 to 9.
        Vector3 angles = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
        Quaternion rotation = this.gameObject.transform.rotation;
        rotation.eulerAngles = angles;
        this.gameObject.transform.rotation = rotation;
    }

    public virtual void Straighten()
    {
        this.gameObject.transform.rotation = Quaternion.identity;
    }

    public virtual void Castling()
    {
        if (this.isUsed)
        {
            // Range(0, 100) gives 0 to 99, half of them even, so left and right are equally
            // likely. Each slide moves 50 units along local X over 1 second.
            if ((UnityEngine.Random.Range(0, 100) % 2 == 0))
            {
                TweenPosition.Begin(this.gameObject, 1f, this.myTransform.localPosition + new Vector3(50, 0, 0));
            }
            else
            {
                TweenPosition.Begin(this.gameObject, 1f, this.myTransform.localPosition + new Vector3(-50, 0, 0));
            }

        }
    }
}
