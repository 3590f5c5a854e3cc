/*
 * On click, NGUITools sets the assigned object active or inactive according to the enable flag.
 */
using UnityEngine;

[System.Serializable]
public class onClickGameObjectEnable : MonoBehaviour
{
// wlanczanie wylanczanie gameObjectw
	public bool enable;
	public GameObject gameobject;

	public virtual void OnClick() {
		NGUITools.SetActive(gameobject, enable);
	}
	public virtual void Main() {}
}
