/*
 * Plays the assigned clip through NGUITools when Zagraj is called.
 */
using UnityEngine;

public class nguiSoundZagraj : MonoBehaviour {

	public AudioClip dzwiek;
	
	public virtual void Zagraj () 
	{
		NGUITools.PlaySound(dzwiek);
	}
	
}
