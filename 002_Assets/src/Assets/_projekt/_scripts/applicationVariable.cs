/*
 * One static state integer, shared across scenes and instances; both setters write it.
 */
using UnityEngine;

public class applicationVariable : MonoBehaviour {
	public static int state;
	public static void StaticSetState(int i)
	{
		state = i;
	}
	public void SetState(int i)
	{
		state = i;
	}
}
