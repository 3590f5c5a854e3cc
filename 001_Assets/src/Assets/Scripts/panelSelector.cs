/*
 * Switches between the distances and scores panels while sliding a highlight box: source 1 shows
 * distances and source 2 shows scores. Each change moves box to x1 or x2, cross-fades the panels
 * over half a second, and disables the hidden panel once its fade ends. state holds the panel that
 * is shown and is set to 1 in Start, so a request for the panel already shown does nothing.
 */
using UnityEngine;
using System.Collections;
// Panel wyboru di/wynik (distances/score)
[System.Serializable]
public class panelSelector : MonoBehaviour
{
	public int state;
	public float x1;
	public float x2;
	public GameObject box;
	public GameObject scores;
	public GameObject distances;
	
	public virtual IEnumerator Change(int source)
	{
		if ((source== 1) && (this.state == 2))
		{
			
			
			// Only X changes; the box keeps its current local Y and Z.
			TweenPosition.Begin(this.box,0.5f,new Vector3(this.x1, this.box.transform.localPosition.y, this.box.transform.localPosition.z));
			TweenAlpha.Begin(scores,0.5f,0);
			// The panel is enabled before its fade-in so that it is drawn while it becomes opaque.
			distances.GetComponent<UIPanel>().enabled=true;
			
			TweenAlpha.Begin(distances,0.5f,1);
			
			
			
			// state is set before the wait, so a Change call during the fade already sees the new
			// panel.
			state = 1;
			yield return new WaitForSeconds(0.5f);
			scores.GetComponent<UIPanel>().enabled=false;
			
		}
		if ((source == 2) && (this.state == 1))
		{
			TweenPosition.Begin(this.box,0.5f,new Vector3(this.x2, this.box.transform.localPosition.y, this.box.transform.localPosition.z));
			scores.GetComponent<UIPanel>().enabled=true;
			
			TweenAlpha.Begin(scores,0.5f,1);
			TweenAlpha.Begin(distances,0.5f,0);
			state = 2;
			yield return new WaitForSeconds(0.5f);
			distances.GetComponent<UIPanel>().enabled=false;
		}
	}
	
	public virtual void Start()
	{
		state = 1;
	}
	
	public virtual void Main(){}
}
