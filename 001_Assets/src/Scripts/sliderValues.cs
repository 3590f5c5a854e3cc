/*
 * Maps a six-step slider to a stake, shows it on a label, and compares it with the stored balance
 * to show either a not-enough-funds warning or the create button. When vsOrCr.current is 1 it uses
 * cash amounts checked against the cash key; any other value uses credit amounts checked against
 * c. Start keeps Change inactive for two seconds, then runs it once to set the initial state.
 */
using UnityEngine;
using System.Collections;

public class sliderValues : MonoBehaviour {

	public vsOrCr vsOrCr;
	public UILabel label;
	public int value;
	public GameObject notEnoughMoney;
	public GameObject createButton;
	public bool enabl;
	
	public virtual void Change()
	{	
		if(enabl)
		{
		// Positions 0, 0.2, 0.4, 0.6, 0.8 and 1 map to amounts from 20,000 up to 5,000,000. The
		// tests use exact float equality, so any other position leaves value unchanged.
		if(vsOrCr.current==1) 
		{
			if(this.gameObject.GetComponent<UISlider>().sliderValue==0) value=20000;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.2f) value=50000;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.4f) value=100000;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.6f) value=500000;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.8f) value=1000000;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==1) value=5000000;
			label.text="V$ "+przecinek.Dodaj(value);
			// A balance below the stake hides the create button; a balance equal to the stake is
			// enough.
			if(CryptoPlayerPrefs.GetInt("cash")<value)
			{
				NGUITools.SetActive(notEnoughMoney, true);
				NGUITools.SetActive(createButton, false);
			}
			else
			{
				NGUITools.SetActive(notEnoughMoney, false);
				NGUITools.SetActive(createButton, true);
			}
		}
		else 
		{
			// The same six positions give 1, 2, 5, 10, 25 or 50 credits.
			if(this.gameObject.GetComponent<UISlider>().sliderValue==0) value=1;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.2f) value=2;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.4f) value=5;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.6f) value=10;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==0.8f) value=25;
				else if(this.gameObject.GetComponent<UISlider>().sliderValue==1) value=50;
			label.text=value+" credits";
			if(CryptoPlayerPrefs.GetInt("c")<value)
			{
				NGUITools.SetActive(notEnoughMoney, true);
				NGUITools.SetActive(createButton, false);
			}
			else
			{
				NGUITools.SetActive(notEnoughMoney, false);
				NGUITools.SetActive(createButton, true);
			}
		  }
		}
	}
	
	public virtual IEnumerator Start()
	{
		enabl=false;
		yield return new WaitForSeconds(2);
		enabl=true;
		Change();
		
	}
	/// <summary>
	/// Awake clears the flag so that Change does nothing if it is called before Start's delay ends.
	/// </summary>
	public virtual void Awake()
	{
		enabl=false;
	}
}
