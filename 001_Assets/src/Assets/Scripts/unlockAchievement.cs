/*
 * Passes an achievement key to Play Game Services. Unlock is static, so callers need no instance.
 */
using UnityEngine;

[System.Serializable]
public class unlockAchievement : MonoBehaviour
{
	public unlockAchievement()
	{
	}

	public static void Unlock(string klucz)
	{
		PlayGameServices.unlockAchievement(klucz);
	}

	public void Main()
	{
	}
}
