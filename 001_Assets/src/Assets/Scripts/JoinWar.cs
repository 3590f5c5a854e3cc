/*
 * On click, sends thisIsWar to the object named vehicle, then sends challengeNumber to
 * multiPlayerThings. The argument is a fixed string for the playAgain button and this button's own
 * name otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class JoinWar : MonoBehaviour
{
    public virtual void OnClick()
    {
        UnityEngine.Debug.Log("war started");
        GameObject.Find("vehicle").SendMessage("thisIsWar");
        if ((this.gameObject.name == "playAgain"))
        {
            GameObject.Find("multiPlayerThings").SendMessage("challengeNumber", "guwno");
        }
        else
        {
            GameObject.Find("multiPlayerThings").SendMessage("challengeNumber", this.gameObject.name);
        }

    }
}
