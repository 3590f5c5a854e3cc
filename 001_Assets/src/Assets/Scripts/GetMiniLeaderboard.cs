/*
 * On click, parses this object's name as an integer and sends it to
 * mutliChallenges_miniLeaderboard through the Parsuj message.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GetMiniLeaderboard : MonoBehaviour
{
    public virtual void OnClick() => GameObject.Find("mutliChallenges_miniLeaderboard").SendMessage("Parsuj", UnityBuiltins.parseInt(this.gameObject.name));
}
