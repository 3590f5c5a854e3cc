using UnityEngine;
[System.Serializable]
public class fetchMore : MonoBehaviour
{

	public virtual void OnClick ()
	{
		GameObject.Find("gPlusSocialListener").SendMessage("ShowItems",50);
	}

	public virtual void Main ()
	{
		
	}
	
}
