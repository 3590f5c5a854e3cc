/*
 * On click, sends LoadMoreCustoms to the multiPlayerThings object.
 */
using UnityEngine;

public class customLoadMore : MonoBehaviour {
	public virtual void OnClick() {
		GameObject.Find("multiPlayerThings").SendMessage("LoadMoreCustoms");
	}
	
	public virtual void Main() {
		
	}
}
