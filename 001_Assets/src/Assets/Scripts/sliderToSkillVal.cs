/*
 * Maps slider value s to s^2.5 * 100000 + 10, so 0.5 gives 17687. At exactly 1 the label shows
 * infinite and value becomes 99999999.
 */
using UnityEngine;
[System.Serializable]
public class sliderToSkillVal : MonoBehaviour
{
	public UILabel label;
	public int value;

	public virtual void Change ()
	{
		value = (int)(Mathf.Pow(gameObject.GetComponent<UISlider>().sliderValue, 2.5f) * 100000);
		value+=10;
		label.text=przecinek.Dodaj(value.ToString("f0"));
		if(gameObject.GetComponent<UISlider>().sliderValue==1)
		{
			value=99999999;
			label.text="infinite";
		}
	}

	public virtual void Main ()
	{
		
	}
	
}
