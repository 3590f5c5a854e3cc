using System.Collections;
using UnityEngine;

// The energy meter: its level (1 = full) is kept in PlayerPrefs "energy". Reset refills it and tells the energy bar.
public class energyManager : MonoBehaviour
{
	public energySlider energySlider;

	public void Start()
	{
		energySlider.Get();
	}

	public float Percentage()
	{
		return PlayerPrefs.GetFloat("energy", 1f);
	}

	public IEnumerator Reset()
	{
		PlayerPrefs.SetFloat("energy", 1f);
		yield return null;
		energySlider.Get();
	}
}
