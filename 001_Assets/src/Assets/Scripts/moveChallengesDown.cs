/*
 * Toggles two objects between two local positions along one axis with iTween. Each click flips
 * stan: from 0 it plays Show with the pos_1 values and sets stan to 1, otherwise it plays Hide
 * with the pos_2 values and sets it to 0. The moves ignore time scale, so they still run while the
 * game is paused.
 */
using System.Collections;
using UnityEngine;

public class moveChallengesDown : MonoBehaviour {
	
	public int stan;
	
	public GameObject thing_a;
	
	public GameObject thing_b;
	
	public string axis;
	
	public float pos_1_a;
	
	public float pos_2_a;
	
	public float pos_1_b;
	
	public float pos_2_b;
	
	public float czas;
	
	public virtual void OnClick() {
		if(stan == 0) {
			Show();
			stan = 1;
		}
		else {
			Hide();
			stan = 0;
		}
	}
	
	public virtual void Show() {
		
		// The axis string is used as the iTween key, so it must name a single coordinate such as
		// "x", "y" or "z".
		iTween.MoveTo(thing_a, new Hashtable() {{axis,pos_1_a},{"islocal",true},{"ignoretimescale",true},{"easetype","easeInOutCubic"},{"time",czas}});
		
		iTween.MoveTo(thing_b, new Hashtable() {{axis,pos_1_b},{"islocal",true},{"ignoretimescale",true},{"easetype","easeInOutCubic"},{"time",czas}});
	}
	
	public virtual void Hide() {
		
		iTween.MoveTo(thing_a, new Hashtable() {{axis,pos_2_a},{"islocal",true},{"ignoretimescale",true},{"easetype","easeInOutCubic"},{"time",czas}});
		
		iTween.MoveTo(thing_b, new Hashtable() {{axis,pos_2_b},{"islocal",true},{"ignoretimescale",true},{"easetype","easeInOutCubic"},{"time",czas}});
	}
	
	public virtual void Main() {
		
	}
}
