/*
 * On click, opens the Facebook share dialog with link, linkName, a fixed picture and caption, and
 * a description that quotes sscore.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class facebookPostMsgAndLink : MonoBehaviour {

	public string link;
	public string linkName;
	public int sscore;

	void OnClick (){
		var data = new Dictionary<string, object>
		{
			{ "link", link },
			{ "name", linkName },
			{ "picture", "https://scontent-a-fra.xx.fbcdn.net/hphotos-frc3/t1/1532100_1454445594777620_1784992342_n.png"},
			{ "caption", "Get it now for free!" },
			{ "description", "I've just scored "+sscore.ToString()+" points in Voxel Rush!" },
		};
		FacebookAndroid.showFacebookShareDialog(data);
	}

	/// <summary>
	/// Private, so a caller reaches it through SendMessage.
	/// </summary>
	void GetScore(int score){
		sscore = score;
	}
}
