/*
 * On click, runs panelSelector.Change as a coroutine with this object's source value.
 */
using System;
using UnityEngine;

[Serializable]
public class klikacz : MonoBehaviour
{
 public panelSelector panelSelector;

 public int source;

 public klikacz() {
 }

 public void OnClick()
 {
  StartCoroutine(this.panelSelector.Change(this.source));
 }
}
