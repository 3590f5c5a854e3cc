/*
 * At start, fades its own object to half opacity and back over one second each way, looping
 * forever and ignoring time scale so it keeps going while paused.
 */
using UnityEngine;
 // Efekt 'byskania' checkbox
[System.Serializable]
public class pingpong : MonoBehaviour {
	
	
	public virtual void Start()
	{
		
		GameObject target = this.gameObject;
		iTween.FadeTo(target,iTween.Hash("amount", .5f, "time", 1, "loopType","pingPong","ignoretimescale",true));
	}
	public virtual void Main(){}
}
