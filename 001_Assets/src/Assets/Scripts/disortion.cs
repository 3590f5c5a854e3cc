using UnityEngine;

// The distortion image effect on the game camera; the game switches it with enabled.
public class disortion : MonoBehaviour
{
	public float strength = 1f;
}
