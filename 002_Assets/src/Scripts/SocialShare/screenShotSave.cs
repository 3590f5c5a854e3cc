/*
 * On click, writes take.bytes as a timestamped PNG into the device's DCIM folder and shows a
 * confirmation in status.
 */
using UnityEngine;
using System;

public class screenShotSave : MonoBehaviour {

	public takePic take;

	public UILabel status;

	string fileName;

	void OnClick () {
		// Timestamps go down to ten-thousandths of a second.
		fileName = "VoxelRushScreenshot_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".png";
		System.IO.File.WriteAllBytes("/mnt/sdcard/dcim/"+fileName,take.bytes);
		Debug.Log ("file saved at: /sdcard/dcim/VoxelRushScreenshot.png");
		status.text = "Picture saved at dcim folder";
		status.alpha = 1;
	}
}
