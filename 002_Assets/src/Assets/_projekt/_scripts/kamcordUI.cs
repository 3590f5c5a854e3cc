/*
 * Record button for Kamcord gameplay capture. A click starts recording and pulses sprite's alpha.
 * While recording, a click stops, sets the video title and sharing texts, opens the share view and
 * reports custom event 401 through DataspinManager. View appear and disappear events reach vehicle
 * as kamcordIsShowing 1 or 0. This object's own UISprite is hidden when Kamcord is disabled or not
 * whitelisted.
 */
using UnityEngine;
using System.Collections;

public class kamcordUI : MonoBehaviour {
	int tryb;
	public UISprite sprite;
	public GameObject vehicle;
	public GameObject dataspin;
	
    void OnEnable() {
		Kamcord.kamcordViewDidAppear += kamcordAppeared;
		Kamcord.kamcordViewDidDisappear += kamcordDisappeared;
		StartCoroutine("setFacebookID");	
	}
	
	void OnDisable() {
		Kamcord.kamcordViewDidAppear -= kamcordAppeared;
		Kamcord.kamcordViewDidDisappear -= kamcordDisappeared;
	}
	
	IEnumerator setFacebookID() {
		// The one-second wait comes before the enabled and whitelist checks on every enable.
		yield return new WaitForSeconds(1);
		if(!Kamcord.IsEnabled()) {
			gameObject.GetComponent<UISprite>().alpha = 0;
		}
		if(!Kamcord.IsWhitelisted()) gameObject.GetComponent<UISprite>().alpha = 0;
	}
	
	void kamcordAppeared() {
		vehicle.SendMessage("kamcordIsShowing", 1, SendMessageOptions.DontRequireReceiver);
	}
	
	void kamcordDisappeared() {
		vehicle.SendMessage("kamcordIsShowing", 0, SendMessageOptions.DontRequireReceiver);
	}
		
	void stop() {
		// Stopping by name works because tweening is started by its string name.
		StopCoroutine("tweening");
		sprite.alpha = 1;
		if(!Kamcord.IsEnabled() || !Kamcord.IsWhitelisted()) gameObject.GetComponent<UISprite>().alpha = 0;
	}

	void OnClick () {
        if (!Kamcord.IsRecording())
        {
            tryb = 1;
            StartCoroutine("tweening");
            Kamcord.StartRecording();
        }
        else
        {
        	// Tells vehicle the view is showing before ShowView opens it.
        	vehicle.SendMessage("kamcordIsShowing", 1, SendMessageOptions.DontRequireReceiver);
            Kamcord.StopRecording();
            Kamcord.SetVideoTitle("Voxel Rush Gameplay!");
            Kamcord.SetYouTubeSettings("Voxel Rush gameplay recorded with Kamcord! #voxelrush Get it for Android http://goo.gl/TXpSNa or iOS http://goo.gl/hYlTXu", "voxel,rush,gameplay,android,mobile,game,run,fast,speed,fun");
            Kamcord.SetFacebookDescription("Voxel Rush gameplay recorded with Kamcord! #voxelrush Get it for Android http://goo.gl/TXpSNa or iOS http://goo.gl/hYlTXu");
            Kamcord.SetTwitterDescription("Voxel Rush gameplay recorded with Kamcord! #voxelrush Get it for Android http://goo.gl/TXpSNa or iOS http://goo.gl/hYlTXu");
            Kamcord.SetDefaultTweet("Voxel Rush Gameplay!");
            Kamcord.ShowView();
            StopCoroutine("tweening");
            sprite.alpha = 1;
            StartCoroutine(DataspinManager.CustomEvent(401));
        }
    }
	
	/// <summary>
	/// Fades alpha from 0 up to 1 and back down in 0.01 steps, waiting at least 0.01 s per step.
	/// One full cycle is 200 steps, about 2 s or longer at low frame rates, and it loops until
	/// stopped.
	/// </summary>
	IEnumerator tweening() {
		sprite.alpha = 0;
		while(true) {
			if(tryb == 1) {
				sprite.alpha += 0.01f;
				if(sprite.alpha >= 1) tryb = 0;
				yield return new WaitForSeconds(0.01f);
			}
			else {
				sprite.alpha -= 0.01f;
				if(sprite.alpha <= 0) tryb = 1;
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
}
