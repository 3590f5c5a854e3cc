/*
 * Gives each obstacle a random size when it starts and destroys it 9.5 seconds later. Crook tilts
 * it randomly, Straighten resets its rotation, and Castling slides it sideways.
 */
using UnityEngine;

[System.Serializable]
public class obstacle : MonoBehaviour
{
	public int losowana;
	public Transform myTransform;
	
	public 
	virtual void Start()
	{
		this.myTransform = transform;
		
		// Integer Random.Range excludes its maximum, so width and depth are 10 to 29 and height is
		// 50 to 249. Using the same value for X and Z keeps the footprint square.
		this.losowana = Random.Range(10, 30);
		transform.localScale = new Vector3(this.losowana, Random.Range(50, 250), this.losowana);
		
		Destroy(gameObject, 9.5f);
	}
	
	public 
	virtual void Crook()
	{
		// losowanie przechylenia przeszkodach
		Vector3 nowy_katv3 = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));
		// Each axis gets a whole-degree angle from -10 to 9, which replaces the current rotation
		// rather than adding to it.
		Quaternion nowy_kat = gameObject.transform.rotation;
		nowy_kat.eulerAngles = nowy_katv3;
		gameObject.transform.rotation = nowy_kat;
	}
	
	public 
	virtual void Straighten()
	{
		gameObject.transform.rotation = Quaternion.identity;
	}
	
	public 
	virtual void Castling()
	{
		// ustawianie przesuniecia przeszkody o 1000 w prawo lub lewo
		if (Random.Range(0, 100) % 2 == 0)
		{
			// The 20-second slide outlasts the 9.5 s lifetime set in Start, so the obstacle is
			// destroyed before the move completes.
			TweenPosition.Begin(gameObject, 20, this.myTransform.position + new Vector3(1000, 0, 0));
		}
		else
		{
			TweenPosition.Begin(gameObject, 20, this.myTransform.position + new Vector3(-1000, 0, 0));
		}
	}
	
	public virtual void Main(){}
}
