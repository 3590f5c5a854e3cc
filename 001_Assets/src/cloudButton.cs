using UnityEngine;

// The cloud panel's "save" and "sync" buttons: a tap asks DataspinManager for a manual cloud save or data sync (their
// coroutines take isManual, which NGUI's button message cannot pass).
public class cloudButton : MonoBehaviour
{
	public DataspinManager DataspinManager;
	public bool sync;

	public void OnClick()
	{
		DataspinManager.StartCoroutine(sync ? DataspinManager.DataSync(true) : DataspinManager.CloudSave(true));
	}
}
