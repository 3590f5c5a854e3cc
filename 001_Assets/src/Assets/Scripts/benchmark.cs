/*
 * Writes GPU and device details to the Unity log once, when the component first starts.
 */
using UnityEngine;

[System.Serializable]
public class benchmark : MonoBehaviour
{

	public void Start ()
	{
		Debug.Log ("PixelFillRate: " + SystemInfo.graphicsPixelFillrate);
		Debug.Log ("Image effects supported? " + SystemInfo.supportsImageEffects);
		// Unity reports the shader level as a number, such as 30 for shader model 3.0.
		Debug.Log ("Graphics shader level: " + SystemInfo.graphicsShaderLevel);
		Debug.Log ("graphicsDeviceName: " + SystemInfo.graphicsDeviceName);
		Debug.Log ("deviceModel: " + SystemInfo.deviceModel);	
	}

	public void Main ()
	{

	}

}
