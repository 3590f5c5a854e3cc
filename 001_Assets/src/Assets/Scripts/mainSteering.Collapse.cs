/*
 * Coroutines that drive the game's flow between states: a collapse event, a full run restart,
 * opening the shop, a rewind that serves as a second chance, and a crash simulated with fades.
 * They share the component's fields, including the invoke schedules for Rez and related spawners,
 * the PlayerPrefs counters, the music pitch and volume, and whether physics layers 9 and 10
 * collide. A run has to be started through start_game, because it cancels old spawn schedules
 * before adding new ones and then resets position, speed and score behind a black camera fade.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using Boo.Lang;


public partial class mainSteering : MonoBehaviour {

/// <summary>
/// Sets event_indicator to 2 and calls RezFalling every 0.5 s, starting after 0.5 s. After 10 s of
/// scaled game time it starts EndEvent. The last log runs as soon as EndEvent reaches its first
/// yield, not when EndEvent finishes.
/// </summary>
IEnumerator Collapse()
{

    Debug.Log("total collpase starts!");
   


    event_indicator = 2;
    InvokeRepeating("RezFalling", 0.5f, 0.5f);
    yield return new WaitForSeconds(10);
    StartCoroutine(EndEvent());
  
    Debug.Log("total collpase ends!");
}

    IEnumerator start_game()
    {
        realtimeManager.SendMessage("singleGameStart");
        quickShopShown = false;
        expUsed = false;
        scoreUsed = false;
        headUsed = false;
        ManagerOfAds.SendMessage("loadAllAds");
        shieldDialogShown = 0;
        clickedShield = 0;
        startedBuying = 0;
        rozbiegowka = true;
        currentLevel = PlayerPrefs.GetInt("player_level");
        RandomizeSeed();
        start_panel.enabled = false;
        i_invul = 0;
        i_slowmo = 0;
        klatki = 0;
        fps = 0;
        clickedShield = 0;


        // Adds the float czas to the stored integer, and the cast truncates the sum before czas is
        // cleared. For example, 100 plus 12.7 is stored as 112.
        PlayerPrefs.SetInt("time_played", (int)(PlayerPrefs.GetInt("time_played") + czas));
        czas = 0;
        bonuses_gained = 0;
        events_survived = 0;
        ui_panel.SendMessage("Black");

        total_tp_points = 0;
      
        disortion.enabled = false;
        crooked = 0;

        CreateSound(startSound, 1, 1 * soundVolume, 0);


        StopCoroutine("Twister");
        StopCoroutine("CamInvert");
        StopCoroutine("Inversion");
        StopCoroutine("EarthQuake");

        TweenAlpha.Begin(gameoverpanel_gameObject, 1, 0);
        TweenAlpha.Begin(GameObject.Find("UI"), 2, 1);
        slowmosGained = 0;
        bonusesGained = 0;

        incrementAchievement("YOUR_ACHIEVEMENT_ID", 1);

        RenderShieldCount();

        // The +1 keeps the first play from dividing by zero. For example, a total_score of 40000
        // over 3 plays gives a skill of 10000. A quarter of that is 2500, which the floor also
        // gives, so evolveMinus is 2.5.
        skill = PlayerPrefs.GetInt("total_score") * 1.0f / (PlayerPrefs.GetInt("total_plays") + 1);
        pointsToEvolve = skill / 4;
        if (pointsToEvolve < 2500) pointsToEvolve = 2500;
        evolveMinus = pointsToEvolve *1.0f/1000;

        ui_panel.SendMessage("Black");
        Physics.IgnoreLayerCollision(12, 10, false);
        HideComponents();
        InvokeRepeating("InvokeEvents", event_interval, event_interval);
        slowmotion = 1;
        rez_freq = 0.3f;
        PlayerPrefs.SetInt("total_plays", play_count);
        Time.timeScale = 1;

        iTween.CameraFadeAdd();
        StartCoroutine("GrabPowerup");
        // Waits one frame after adding the fade overlay before tweening it.
        yield return 0;


        {
            {
                // Fades to full black in 0.1 s, regardless of timeScale. The wait of 0.2 s after
                // it lets the reset below happen behind the black screen.
                Hash iTweenArguments = new Hash();
                iTweenArguments.Add("amount", 1);
                iTweenArguments.Add("time", 0.1f);
                iTweenArguments.Add("ignoretimescale", true);
                iTween.CameraFadeTo(iTweenArguments);
            }
            yield return new WaitForSeconds(0.2f);

        }
        gameover_panel.enabled = false;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        vehicle.rigidbody.isKinematic = true;
        vehicle.rigidbody.isKinematic = false;

        isGameover = false;
        transform.position = new Vector3(0, 0.363188f, 0);


        StartCoroutine(music_start());

        isCombo = false;
        dieObstacles();
        audio_camera.audio.volume = 1 * musicVolume;
        audio_camera_2.audio.volume = 0 * musicVolume;
        iTween.CameraFadeAdd();
        yield return 0;
        {   
           {
                Hash iTweenArguments = new Hash();
                iTweenArguments.Add("amount", 0);
                iTweenArguments.Add("time", 2);
                iTweenArguments.Add("ignoretimescale", true);
                iTween.CameraFadeTo(iTweenArguments);
            }
            
            StartCoroutine(DestroyGUILayer(2));
            // The speed grows by 2 per level. For example, level 3 adds 6 to default_velocity.
            fwd_speed = default_velocity + currentLevel*2;
            event_now_panel.GetComponent<UIPanel>().alpha = 0;
            slowmotion = 1;

            slowmo_panel.GetComponent<UIPanel>().enabled = false;
            is_slowmo_inprogress = 0;
            isGameover = false;
            // Each distinct value of data gets its own counter key.
            PlayerPrefs.SetInt("runsToday" + data, PlayerPrefs.GetInt("runsToday" + data) + 1);

            playing = 1;
            paused = 0;
            fwd_accel = 0.01f;
            Physics.IgnoreLayerCollision(9, 10, false);
            cd = false;
            score = 0;
            Vector3 jointAngles = joint.transform.eulerAngles;
            jointAngles.z = 0;
            joint.transform.eulerAngles = jointAngles;
            near_miss_count = 0;

            distance = 0;
            tp_points = 0;
            shield_used = false;



            // Clears the spawn and difficulty schedules before they are added again, so repeated
            // restarts don't stack extra InvokeRepeating calls.
            CancelInvoke("Rez");
            CancelInvoke("Bonus_Rez");
            CancelInvoke("zmien_trudnosc");
            CancelInvoke("RezFalling");
            CancelInvoke("RezGrowing");


            StartCoroutine("RenderGameUI");

            // Starts spawning at once and repeats every rez_freq, which is 0.3 s, as set above.
            InvokeRepeating("Rez", 0, rez_freq);


            StopCoroutine("CamInvert");


            event_survived_panel.GetComponent<UIPanel>().enabled = false;

            RenderSettings.fogColor = new Color(0.933f, 0.933f, 0.933f);
            game_camera.backgroundColor = new Color(0.933f, 0.933f, 0.933f);


            StopCoroutine("EarthQuake");

            InvokeRepeating("zmien_trudnosc", 3, 3);

            InvokeRepeating("Bonus_Rez", 2, bonus_rez_time);
            StartCoroutine("Recalibration");

            StopCoroutine("Twister");

            // Unlike the other stored values, the shield count is read through CryptoPlayerPrefs.
            shieldCount = CryptoPlayerPrefs.GetInt("shield_count");

            yield return new WaitForSeconds(0.2f);
            
        }
        // Starts both music sources only after the fade back in. The second source was set to
        // volume 0 above.
        audio_camera.audio.Play();
        audio_camera_2.audio.Play();
         event_now_panel.GetComponent<UIPanel>().alpha = 0;

    }


    /// <summary>
    /// Adds czas to time_played but leaves czas unchanged. It activates the shop and waits 0.05 s
    /// before rendering its labels. It then fades to black over 1 s and waits 1.5 s before showing
    /// the main panel and calling GottaShoppin.
    /// </summary>
    IEnumerator start_shop()
    {
        Time.timeScale = 1;

        PlayerPrefs.SetInt("time_played", (int)(PlayerPrefs.GetInt("time_played") + czas));

        NGUITools.SetActive(shop, true);

        yield return new WaitForSeconds(0.05f);
		labels.Render();

        iTween.CameraFadeAdd();
        {
            Hash iTweenArguments = new Hash();
            iTweenArguments.Add("amount", 1);
            iTweenArguments.Add("time", 1);
            iTweenArguments.Add("ignoretimescale", true);
            iTween.CameraFadeTo(iTweenArguments);
        }

        yield return new WaitForSeconds(1.5f);


        shopMainPanel.GetComponent<UIPanel>().enabled = true;
        TweenAlpha.Begin(shopMainPanel, 1, 1);
        store_handler.GottaShoppin();

    }


	/// <summary>
	/// Uses the shield to rewind after a collapse. Setting clickedShield and shield_used marks the
	/// shield as spent. Collision between layers 9 and 10 stays off through the 2.5 s rewind and
	/// for 2 s after it. For the same 2.5 s, the music pitch is negative and Rez is stopped.
	/// </summary>
	IEnumerator rewindCollapsed () {
		CreateSound(rewindSound, 1, 1 * soundVolume, 2.5f);
		shieldDialogShown = 0;
		clickedShield = 1;
		shield_used = true;
		Physics.IgnoreLayerCollision(9, 10, true);
		
		audio_camera.audio.pitch = -1;
		FallingBroadcast("RewindCollapse");
		((AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = -1;
		
		audio_camera_2.audio.pitch = -1;
		((AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = -1;
		
		second_chance_panel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(second_chance_panel, 1, 1);
		
		TweenPosition.Begin(rewind_stripes, 5, new Vector3(500, -6, 0));
		// The rewind runs at half speed for the 2.5 s wait below.
		RewindManager.RewindSpeed = 0.5f;
		RewindManager.StartRewind();
		CancelInvoke("Rez");
		yield return new WaitForSeconds(2.5f);
		// Restarts spawning, with the first call after rez_freq rather than at once.
		InvokeRepeating("Rez", rez_freq, rez_freq);
		
		RewindManager.StopRewind();
		((AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = 1;
		((AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = 1;
		// Restores normal time before the pitch and the falling objects are set back.
		Time.timeScale = 1;
		
		TweenAlpha.Begin(second_chance_panel, 1, 0);
		
		
		audio_camera.audio.pitch = 1;
		audio_camera_2.audio.pitch = 1;
		
		
		
		FallingBroadcast("UnRewindCollapse");
		// Keeps layers 9 and 10 from colliding for 2 s after normal play resumes.
		yield return new WaitForSeconds(2.0f);
		Physics.IgnoreLayerCollision(9, 10, false);
		second_chance_panel.GetComponent<UIPanel>().enabled = false;

	}


    /// <summary>
    /// Fades to black, removes the obstacles with dieObstacles, then fades back in. These fades
    /// don't pass ignoretimescale, and WaitForSeconds is also scaled, so both follow
    /// Time.timeScale.
    /// </summary>
    IEnumerator simulateCrash() {
        {
            Hash iTweenArguments = new Hash();
            iTweenArguments.Add("amount", 1);
            iTweenArguments.Add("time", 1);
            iTween.CameraFadeTo(iTweenArguments);
        }
        yield return new WaitForSeconds(1);
        dieObstacles();
        {
            Hash iTweenArguments = new Hash();
            iTweenArguments.Add("amount", 0);
            iTweenArguments.Add("time", 1);
            iTween.CameraFadeTo(iTweenArguments);
        }
    }

}
