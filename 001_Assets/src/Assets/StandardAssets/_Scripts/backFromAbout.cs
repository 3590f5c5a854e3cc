/*
 * Hides the about screen on click by setting the alpha of both its fixed and draggable panels to
 * zero.
 */
using System;

[Serializable]
public class backFromAbout : UnityEngine.MonoBehaviour
{
    public UIPanel aboutPanel;
    public UIPanel aboutPanelDraggable;
    public backFromAbout() { }

    public void OnClick()
    {
        aboutPanel.alpha = 0;
        aboutPanelDraggable.alpha = 0;
    }

	public void Main()
    {
    }
}
