/*
 * Forwards a click to mainSteering.Restart and holds no state of its own.
 */
using System;

[Serializable]
public class reset : UnityEngine.MonoBehaviour
{
    public mainSteering mainSteering;

        public reset() {}

        public void OnClick() { this.mainSteering.Restart(); }

        public void Main()
        {}

}
