/*
 * On click, finds the highscore_panel and hajskory objects by name and sets each one's
 * UIPanelAlpha to fully opaque.
 */
using System;

[Serializable]
public class showHighscores : UnityEngine.MonoBehaviour
{

	public showHighscores() {}

	public void OnClick() {
		((UIPanelAlpha)UnityEngine.GameObject.Find("highscore_panel").GetComponent(typeof(UIPanelAlpha))).alpha = 1;
		((UIPanelAlpha)UnityEngine.GameObject.Find("hajskory").GetComponent(typeof(UIPanelAlpha))).alpha = 1;
	}

        public void Main()
        {}

}
