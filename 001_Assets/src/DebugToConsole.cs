using UnityEngine;

// The in-game debug console's entry point: a line logged here goes to the log.
public static class DebugToConsole
{
	public static void log(string msg)
	{
		Debug.Log(msg);
	}
}
