using UnityEngine;

[System.Serializable]
public class submitPlay : MonoBehaviour
{
	public mainSteering mainSteering;
	public statystyki statystyki;
	public string URL = "http://scores.example/submitPlay.php";

	public void Submit()
	{
	}

	public void Main()
	{
	}
}
