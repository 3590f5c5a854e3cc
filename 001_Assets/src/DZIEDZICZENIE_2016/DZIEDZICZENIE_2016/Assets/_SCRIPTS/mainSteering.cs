using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using Boo.Lang;


public partial class mainSteering : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        IEnumerator TriggerRoutine()
        {

            distWithoutBonuses -= distance;
            if (col.gameObject.tag == "points")
            {
                bonus_points_label.GetComponent<UILabel>().text = "+" + (500 + points_level * 100) + "points!";
                CreateSound(bonusSound, 1, 1 * soundVolume, 0);
                bonuses_gained++;
                bonusesGained++;
                ThinksquirrelSoftware.Utilities.CameraShake.Shake();
                glitch();
                score += (500 + points_level * 100);
                particle_1.particleSystem.Play();
                particle_2.particleSystem.Play();
                bonus_points_label.GetComponent<UILabel>().enabled = true;
                StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f, bonus_points_label.transform.localScale + new Vector3(10, 10, 10), bonus_points_label.transform.localScale));
                TweenAlpha.Begin(bonus_points_label, 0.25f, 1);
                yield return new WaitForSeconds(0.1f);
                particle_1.particleSystem.Stop();
                particle_2.particleSystem.Stop();
                yield return new WaitForSeconds(1);
                particle_1.particleSystem.Clear();
                particle_2.particleSystem.Clear();
                TweenAlpha.Begin(bonus_points_label, 0.25f, 0);
                yield return new WaitForSeconds(0.25f);
            }
            else if (col.gameObject.tag == "harvest")
            {

                bonus_points_label.GetComponent<UILabel>().text = "+1 credit!";
                CreateSound(bonusSound, 1, 1 * soundVolume, 0);
                bonuses_gained++;
                bonusesGained++;
                ThinksquirrelSoftware.Utilities.CameraShake.Shake();
                glitch();
                CryptoPlayerPrefs.SetInt("c", CryptoPlayerPrefs.GetInt("c") + 1);
                StartCoroutine(DataspinManager.AddCoins(1, "HARV", "false"));
                particle_1.particleSystem.Play();
                particle_2.particleSystem.Play();
                bonus_points_label.GetComponent<UILabel>().enabled = true;
                StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f, bonus_points_label.transform.localScale + new Vector3(10, 10, 10), bonus_points_label.transform.localScale));
                TweenAlpha.Begin(bonus_points_label, 0.25f, 1);
                yield return new WaitForSeconds(0.1f);
                particle_1.particleSystem.Stop();
                particle_2.particleSystem.Stop();
                yield return new WaitForSeconds(1);
                particle_1.particleSystem.Clear();
                particle_2.particleSystem.Clear();
                TweenAlpha.Begin(bonus_points_label, 0.25f, 0);
                yield return new WaitForSeconds(0.25f);

            }
            else if (col.gameObject.tag == "slowmo")
            {
                   CreateSound(slowmoSound, 1, 1 * soundVolume, 0);
                ((AudioSource)audio_camera.GetComponent(typeof (AudioSource))).pitch = 0.7f;
                ((AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = 0.7f;
                StopCoroutine("SlowMotion");
                yield return 0;
                StartCoroutine("SlowMotion");
                bonuses_gained++;
                slowmosGained++;
            }
            else if (col.gameObject.tag == "immune")
            {
                StopCoroutine("Immune");
                yield return 0;
                StartCoroutine("Immune");
                bonuses_gained++;
            }
            else if (col.gameObject.tag == "checkpoint")
            {
                StopCoroutine("EndEvent");
                StartCoroutine("EndEvent");

            }

            else if (col.gameObject.name == "lewo")
            {

                if (allowance == 1) StartCoroutine(firstRun.TutorialThird());
            }

            else if (col.gameObject.name == "prawo")
            {
                StartCoroutine(firstRun.TutorialSecondFailed());
                allowance = 0;
            }

            else if (col.gameObject.name == "dobrze")
            {
                if (allowance == 2)
                {
                        StartCoroutine(firstRun.TutorialFourth());
                        allowance = 3;
                }
            }


            else if (col.gameObject.name == "zle")
            {
                if (allowance != 3)
                {
                    StartCoroutine(firstRun.TutorialThirdFailed());
                    allowance = 0;
                }
            }

                else if (col.gameObject.name == "pointsFailed")
            {
                if (allowance == 5) StartCoroutine(firstRun.TutorialPointsFailed());
            }

            else if (col.gameObject.name == "pointsTutorial(Clone)")
            {

                allowance = 6;
                Debug.Log("pointstutorial!");
                bonus_points_label.GetComponent<UILabel>().text = "+" + (500 + points_level * 100) + "points!";
                CreateSound(bonusSound, 1, 1 * soundVolume, 0);
                bonuses_gained++;
                bonusesGained++;
                ThinksquirrelSoftware.Utilities.CameraShake.Shake();
                score += (500 + points_level * 100);
                particle_1.particleSystem.startColor = light_colour;
                particle_1.particleSystem.Play();
                particle_2.particleSystem.startColor = light_colour;
                particle_2.particleSystem.Play();
                bonus_points_label.GetComponent<UILabel>().enabled = true;
                StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f, bonus_points_label.transform.localScale + new Vector3(10, 10, 10), bonus_points_label.transform.localScale));
                TweenAlpha.Begin(bonus_points_label, 0.25f, 1);
                yield return new WaitForSeconds(0.1f);
                particle_1.particleSystem.Stop();
                particle_2.particleSystem.Stop();
                yield return new WaitForSeconds(1);
                particle_1.particleSystem.Clear();
                particle_2.particleSystem.Clear();
                TweenAlpha.Begin(bonus_points_label, 0.25f, 0);
                yield return new WaitForSeconds(1);
                StartCoroutine(firstRun.TutorialSixth());
            }

        }

        StartCoroutine(TriggerRoutine());
       
    }

IEnumerator Collpase()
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


        PlayerPrefs.SetInt("time_played", PlayerPrefs.GetInt("time_played") + czas);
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
        yield return 0;


        {
            {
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
            fwd_speed = default_velocity + currentLevel*2;
            event_now_panel.GetComponent<UIPanel>().alpha = 0;
            slowmotion = 1;

            slowmo_panel.GetComponent<UIPanel>().enabled = false;
            is_slowmo_inprogress = 0;
            isGameover = false;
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



            CancelInvoke("Rez");
            CancelInvoke("Bonus_Rez");
            CancelInvoke("zmien_trudnosc");
            CancelInvoke("RezFalling");
            CancelInvoke("RezGrowing");


            StartCoroutine("RenderGameUI");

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

            shieldCount = CryptoPlayerPrefs.GetInt("shield_count");

            yield return new WaitForSeconds(0.2f);
            
        }
        audio_camera.audio.Play();
        audio_camera_2.audio.Play();
         event_now_panel.GetComponent<UIPanel>().alpha = 0;

    }


    IEnumerator EndEvent() {



        StartCoroutine(cooldown(2));
        isCombo = false;
        combo_value = 0;
        miss_label.GetComponent<UILabel>().color = Color.red;
        Wibruj();
        miss_label.GetComponent<UILabel>().text = "Combo lost";
        yield return new WaitForSeconds(2);
        if (isCombo == false) near_miss_panel.GetComponent<UIPanel>().enabled = false;

    }


    IEnumerator start_shop()
    {
        Time.timeScale = 1;

        PlayerPrefs.SetInt("time_played", PlayerPrefs.GetInt("time_played") + czas);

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
		RewindManager.RewindSpeed = 0.5f;
		RewindManager.StartRewind();
		CancelInvoke("Rez");
		yield return new WaitForSeconds(2.5f);
		InvokeRepeating("Rez", rez_freq, rez_freq);
		
		RewindManager.StopRewind();
		((AudioSource)audio_camera.GetComponent(typeof(AudioSource))).pitch = 1;
		((AudioSource)audio_camera_2.GetComponent(typeof(AudioSource))).pitch = 1;
		Time.timeScale = 1;
		
		TweenAlpha.Begin(second_chance_panel, 1, 0);
		
		
		audio_camera.audio.pitch = 1;
		audio_camera_2.audio.pitch = 1;
		
		
		
		FallingBroadcast("UnRewindCollapse");
		yield return new WaitForSeconds(2.0f);
		Physics.IgnoreLayerCollision(9, 10, false);
		second_chance_panel.GetComponent<UIPanel>().enabled = false;

	}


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
