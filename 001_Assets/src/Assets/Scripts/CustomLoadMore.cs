/*
 * On click, sends LoadMoreCustoms to the GameObject named multiPlayerThings.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomLoadMore : MonoBehaviour
{
    public virtual void OnClick() => GameObject.Find("multiPlayerThings").SendMessage("LoadMoreCustoms");
}
