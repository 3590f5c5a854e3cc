/*
 * Object pool of obstacle Transforms held as children of this object. Rez pops a free child, moves
 * it and sends it Create. When the stack is empty, Rez grows the pool from refChild instead.
 * Children push themselves back through ReportAvailability. ResetAll rebuilds the stack from every
 * child and sends each one Die. obstaclesTotal counts children, not free entries.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class obstaclesPool : MonoBehaviour
{
    public GameObject refChild;
    public Transform container;
    public Stack<Transform> obstacles;
    public int obstaclesTotal;

    /// <summary>
    /// The stack is created in the constructor, so it exists even if a child reports back before
    /// this pool's Start runs.
    /// </summary>
    public obstaclesPool() => this.obstacles = new Stack<Transform>();

    /// <summary>
    /// Every existing child starts out free. For example, 40 children give 40 stack entries and
    /// obstaclesTotal 40.
    /// </summary>
    public virtual void Start()
    {
        this.container = this.transform;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.obstacles.Push(child);
            UnityRuntimeServices.Update(enumerator, child);
            this.obstaclesTotal++;
        }

        UnityEngine.Debug.Log(RuntimeServices.op_Addition("Total obstacles: ", this.obstaclesTotal));
    }

    public virtual void Rez(Vector3 pos, Quaternion rot)
    {
        if (this.obstacles.Count > 0)
        {
            Transform obstacle = this.obstacles.Pop();
            obstacle.position = pos;
            obstacle.rotation = rot;
            obstacle.gameObject.SendMessage("Create");
        }
        else
        {
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("Not enough obstacles in pool! Adding new one. Total: ", this.obstaclesTotal));
            // The new instance is parented to the pool and sent Create, but it is not pushed to
            // the stack. It joins the stack later through ReportAvailability. It is spawned with
            // Quaternion.identity.
            GameObject instance = (GameObject)UnityEngine.Object.Instantiate(this.refChild, pos, Quaternion.identity);
            instance.transform.parent = this.transform;
            instance.SendMessage("Create");
            this.obstaclesTotal++;
        }
    }

    /// <summary>
    /// Used by obstaclesPoolChild after its lifetime ends. Nothing checks for duplicates, so each
    /// child must report once per Create.
    /// </summary>
    public virtual void ReportAvailability(Transform go) => this.obstacles.Push(go);

    /// <summary>
    /// Clears the stack and counts again, so children that were in use become free. Sending Die
    /// stops each child's pending ReportAvailability coroutine, so a child cannot push itself a
    /// second time after being pushed here.
    /// </summary>
    public virtual void ResetAll()
    {
        this.obstaclesTotal = 0;
        this.obstacles.Clear();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.obstacles.Push(child);
            UnityRuntimeServices.Update(enumerator, child);
            this.obstaclesTotal++;
            // Moves each child back onto the pool's own origin.
            child.localPosition = Vector3.zero;
            UnityRuntimeServices.Update(enumerator, child);
            child.gameObject.SendMessage("Die");
            UnityRuntimeServices.Update(enumerator, child);
        }

        UnityEngine.Debug.Log(RuntimeServices.op_Addition("reseting pool! total: ", this.obstaclesTotal));
    }
}
