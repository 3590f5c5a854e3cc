/*
 * Adds up cube counts and visible time from the checkers. submitInfo sends them as strings, with
 * the first five caught values, to the Dataspin object, then resets both counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class nvidiaVisibilityTime : MonoBehaviour {
	public float showingTime;
	public int cubesShown;
	public GameObject dataspinManager;


	public void addTime (float t) {
		showingTime += t;
	}
	public void addCube () {
		cubesShown++;
	}
	
	public void submitInfo (List<int> caught) {
		List<string> result = new List<string>();
		result.Add(cubesShown.ToString());
		result.Add(showingTime.ToString("f1"));
		// caught must hold at least five entries.
		result.Add(caught[0].ToString());
		result.Add(caught[1].ToString());
		result.Add(caught[2].ToString());
		result.Add(caught[3].ToString());
		result.Add(caught[4].ToString());
		dataspinManager.SendMessage("_NvidiaCustomEvent", result);
		showingTime = 0f;
		cubesShown = 0;
	}
}
