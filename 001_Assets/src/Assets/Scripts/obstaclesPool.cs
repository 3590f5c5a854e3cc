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

    public obstaclesPool() => this.obstacles = new Stack<Transform>();

    public virtual void Start()
    {
        this.container = this.transform;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.obstacles.Push(transform);
            UnityRuntimeServices.Update(enumerator, transform);
            this.obstaclesTotal++;
        }

        UnityEngine.Debug.Log(RuntimeServices.op_Addition("Total obstacles: ", this.obstaclesTotal));
    }

    public virtual void Rez(Vector3 pos, Quaternion rot)
    {
        if ((this.obstacles.Count > 0))
        {
            Transform transform = this.obstacles.Pop();
            transform.position = pos;
            transform.rotation = rot;
            transform.gameObject.SendMessage("Create");
        }
        else
        {
            UnityEngine.Debug.Log(RuntimeServices.op_Addition("Not enough obstacles in pool! Adding new one. Total: ", this.obstaclesTotal));
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.refChild, pos, Quaternion.identity);
            gameObject.transform.parent = this.transform;
            gameObject.SendMessage("Create");
            this.obstaclesTotal++;
        }
    }

    public virtual void ReportAvailability(Transform go) => this.obstacles.Push(go);

    public virtual void ResetAll()
    {
        this.obstaclesTotal = 0;
        this.obstacles.Clear();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
        while (enumerator.MoveNext())
        {
            Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.obstacles.Push(transform);
            UnityRuntimeServices.Update(enumerator, transform);
            this.obstaclesTotal++;
            transform.localPosition = Vector3.zero;
            UnityRuntimeServices.Update(enumerator, transform);
            transform.gameObject.SendMessage("Die");
            UnityRuntimeServices.Update(enumerator, transform);
        }

        UnityEngine.Debug.Log(RuntimeServices.op_Addition("reseting pool! total: ", this.obstaclesTotal));
    }
}
