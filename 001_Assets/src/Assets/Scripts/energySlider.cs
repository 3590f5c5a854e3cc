/*
 * Copies energyManager's fractional level into the slider and a whole-percent label, tinting bar
 * and header amber below 0.39 and white otherwise.
 */
using System;
using UnityEngine;

[System.Serializable]
public class energySlider : MonoBehaviour
{
	public UISlider slider;
	public UISprite foreground;
	public UILabel thumb;
	public UILabel energyHeader;
	public energyManager energyManager;
	public void Get()
	{
		float val = energyManager.Percentage();
		slider.sliderValue = val;
		thumb.text = String.Concat( (val*100).ToString("f0"), "%");
		// For example, 0.389 shows "39%" but stays amber.
		if (val < 0.39f )
		{
			foreground.color = new Color(1, 0.72f, 0);
			energyHeader.color = new Color(1, 0.72f, 0);
		}
		else
		{
			foreground.color = new Color(1, 1, 1);
			energyHeader.color = new Color(1, 1, 1);
		}
	}
}
