/*
 * On click, asks store_handler to refresh, passing 4.
 */
using System;
using UnityEngine;

[Serializable]
public class gotoStore : MonoBehaviour
{
 public store_handler store_handler;

 public gotoStore() {
 }

 public void OnClick()
 {
  this.store_handler.Refresh(4);
 }
}
