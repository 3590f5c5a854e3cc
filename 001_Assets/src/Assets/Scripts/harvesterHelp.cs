/*
 * On click, starts the PingPongTween.AlphaTween coroutine on the help panel.
 */
using System;
using UnityEngine;

[Serializable]
public class harvesterHelp : MonoBehaviour
{
    public GameObject panel;

    public virtual void OnClick() => this.StartCoroutine(PingPongTween.AlphaTween(this.panel, 0.5f, 2.5f, 1, 0));
}
