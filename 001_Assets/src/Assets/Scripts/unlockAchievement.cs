using UnityEngine;

[System.Serializable]
public class unlockAchievement : MonoBehaviour
{
	public unlockAchievement()
	{
	}

	public static void Unlock(string klucz)
	{
	}

	public void Main()
	{
	}
}
