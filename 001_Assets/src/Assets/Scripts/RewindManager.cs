using System.Collections.Generic;
using UnityEngine;

// Keeps the last seconds of the run: every physics step the car's position and the values mainSteering writes into
// MyRewindFloat (speed, direction, distance, angle, score). StartRewind plays them back in reverse at RewindSpeed
// (mainSteering reads MyRewindFloat back while RewindStarted); StopRewind drops what was rewound and records again.
public class RewindManager : MonoBehaviour
{
	public bool RewindStarted;
	public float[] MyRewindFloat = new float[5];
	public float RewindSpeed = 1f;
	public float recordSeconds = 5f;
	List<Vector3> positions = new List<Vector3>();
	List<float[]> values = new List<float[]>();
	float cursor;

	public void FixedUpdate()
	{
		if (!RewindStarted)
		{
			positions.Add(transform.position);
			values.Add((float[])MyRewindFloat.Clone());
			if (positions.Count > recordSeconds / Time.fixedDeltaTime)
			{
				positions.RemoveAt(0);
				values.RemoveAt(0);
			}
		}
		else if (positions.Count > 0)
		{
			cursor = Mathf.Max(0, cursor - RewindSpeed);
			int frame = (int)cursor;
			transform.position = positions[frame];
			MyRewindFloat = (float[])values[frame].Clone();
		}
	}

	public void StartRewind()
	{
		cursor = positions.Count - 1;
		RewindStarted = true;
	}

	public void StopRewind()
	{
		RewindStarted = false;
		int frame = (int)cursor + 1;
		if (frame < positions.Count)
		{
			positions.RemoveRange(frame, positions.Count - frame);
			values.RemoveRange(frame, values.Count - frame);
		}
	}
}
