using UnityEngine;
using System.Collections;

[System.Serializable]
public class stereoscopicSwicther : MonoBehaviour
{
	public IEnumerator Sztarte()
	{
		yield return new WaitForSeconds(1.2f);
	}

	public void Main()
	{
	}
}
