/*
 * Switches between tabbed panels, pairing each panel with the label at the same index. Set fades
 * the chosen panel in, dims the other labels and fades their panels out. Activate enables every
 * panel and selects panel 1. Hide fades each panel out and then disables it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class invsHandler : MonoBehaviour
{
 public UILabel[] labels;

 public GameObject[] panels;

 public invsHandler() {
 }

 public void Set(int p)
 {
  // labels needs at least as many entries as panels, because both are indexed by the same i.
  for (int i = 0; i < panels.Length; i++)
  {
   if (i != p)
   {
    labels[i].alpha = 0.5f;
    TweenAlpha.Begin(panels[i], 0.5f, 0);
   }
  }

  labels[p].alpha = 1f;
  TweenAlpha.Begin(panels[p], 0.5f, 1f);
 }

 public void Reset()
 {
  Set(1);
 }

 public void Deactivate()
 {
  int i = 0;
  while (i < panels.Length)
  {
   NGUITools.SetActive(panels[i], false);
   i++;
  }
 }

 public void Activate()
 {
  int i = 0;
  while (i < panels.Length)
  {
   NGUITools.SetActive(panels[i], true);
   ((UIPanel)panels[i].GetComponent(typeof(UIPanel))).enabled = true;
   i++;
  }

  this.Reset();
 }

 public void Hide()
 {
  int i = 0;
  while (i < panels.Length)
  {
   StartCoroutine(HidePanel(panels[i]));
   i++;
  }
 }

 public IEnumerator HidePanel(GameObject panel)
 {
  TweenAlpha.Begin(panel, 0.5f, 0);
  // Waits for the half-second fade to finish before disabling, so the fade remains visible.
  yield return new WaitForSeconds(0.5f);
  ((UIPanel)panel.GetComponent(typeof(UIPanel))).enabled = false;
  NGUITools.SetActive(panel, false);
 }
}
