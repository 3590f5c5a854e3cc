/*
 * On click, runs mainSteering's wyjscie_do_menu as a coroutine owned by this component rather than
 * by mainSteering.
 */
using System;

[Serializable]
public class exit_to_main : UnityEngine.MonoBehaviour
{
    public mainSteering mainSteering;

        public exit_to_main() {}

	public void OnClick()
        {
                StartCoroutine_Auto(this.mainSteering.wyjscie_do_menu());
        }

        public void Main()
        {}
}
