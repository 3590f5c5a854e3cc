/*
 * On click, sends CreateWarGui to the GameObject named multiPlayerThings.
 */
using System;
using UnityEngine;

[Serializable]
public class GetWar : MonoBehaviour
{
    public virtual void OnClick() => GameObject.Find("multiPlayerThings").SendMessage("CreateWarGui");
}
