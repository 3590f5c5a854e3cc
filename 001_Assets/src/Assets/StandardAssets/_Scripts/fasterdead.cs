/*
 * Forwards a click to mainSteering.FasterDead and does nothing else.
 */
using System;

[Serializable]
public class fasterdead : UnityEngine.MonoBehaviour
{
    public mainSteering mainSteering;

    public fasterdead() { }

    public void OnClick() { this.mainSteering.FasterDead(); }

    public void Main() { }
}
