/*
 * Each click tweens co over czas seconds, to wektor_2 when stan is 0 and otherwise to wektor_1,
 * and flips stan.
 */
using UnityEngine;

[System.Serializable]
public class panelMoveVector3 : MonoBehaviour
{
//przenoszenie oboktu do wskazanej lokalizacji (2 wariant)
	public int stan;
	public Vector3 wektor_1, wektor_2;
	public GameObject co;
	public float czas;
	public virtual void OnClick() {
		if (this.stan == 0)
		{
			// stan flips as the tween starts, so a click during a move sends the object back
			// toward the other position.
			TweenPosition.Begin(this.co, this.czas , this.wektor_2);
			stan = 1;
		}
		else
		{
			stan = 0;
			TweenPosition.Begin(this.co, this.czas , this.wektor_1);
		
		}
	}
	public virtual void Main() {}
}
