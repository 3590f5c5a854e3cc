/*
 * Persistent singleton that asks a Java activity class which Android virtual machine is running
 * and keeps the lowercased answer in type. Instance creates the object on first use. Awake runs
 * the query, takes the singleton slot and keeps the object across scene loads. check later returns
 * 1 only when type is "dalvik". Off Android, init leaves type untouched and returns 0.
 */
using UnityEngine;

public class artOrDalvikManager : MonoBehaviour {
	public string type;
	private static artOrDalvikManager _instance;
	
	public static artOrDalvikManager Instance
	{
		get
		{
			if (_instance == null)
			{
				CreateGameObject();
			}
			return _instance;
		}
	}

	private static void CreateGameObject()
	{
		if(_instance == null || _instance.gameObject == null)
		{
			GameObject managerObject = new GameObject("_artOrDalvikManager");
			// Adding the component runs its Awake at once, which fills _instance before Instance
			// returns.
			managerObject.AddComponent("artOrDalvikManager");
		}
	}
	
	public int init() {
		if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass activityClass = new AndroidJavaClass( "com.bririnia.pl.GooglePlusActivity" );
     		type = activityClass.CallStatic<string>("getARTorDalvik").ToLower();
     		Debug.Log("Virtual Machine: " + type);
     		if(type == "dalvik") {
     			return 1;
     		}
     		else {
     			return 0;
     		}
 		}
 		return 0;
	}

	void Awake ()
	{
		init();
		// A second copy keeps running but leaves the first one as the instance.
		if(_instance == null) {
			_instance = this;
		}
		DontDestroyOnLoad(gameObject);
		
	}

	public int check() {
		if(type == "dalvik") {
			Debug.Log("VM: Dalvik! Play Services allowed.");
			return 1;
		}
		else {
			Debug.Log("VM: ART/DEBUG! Play Services is not allowed!");
			return 0;
		}
	}
	public void showToast() {
		EtceteraAndroid.showToast("Play Services are unsupported on ART", false);
	}
}
