/*
 * Reacts to what the car touches and to the run's UI controls. An obstacle contact either shoves
 * the car sideways or, depending on the mode flags (multiplayerGame, platformWar, customChallenge,
 * realTimeGame) and the shield state, opens the NotSoDeadBaby dialog or calls one of the
 * True...Dead methods. Trigger entries grant bonuses, restart the slow-motion, immunity and
 * event-end coroutines by name, and move the tutorial through its allowance steps. near_miss turns
 * combo_value into score and achievements, and shares isCombo and the near-miss panel with the
 * real-time penalty. The rest resumes from pause, leaves the game, keeps the two sensitivity
 * sliders in step and shows house ads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class mainSteering : MonoBehaviour {
	
	/// <summary>
	/// The dialog opens only while shieldDialogShown is 0; the first call sets it to 1, so later
	/// calls do nothing until it is 0 again. The call halves the music pitch and sets timeScale to
	/// 0 before CountDown starts.
	/// </summary>
	public void NotSoDeadBaby(){
		if(shieldDialogShown == 0){
			shieldDialogShown = 1;
			// This turns off collisions between layers 9 and 10, and nothing in this method turns
			// them back on.
			Physics.IgnoreLayerCollision(9, 10, true);
			NGUITools.SetActive(notSoDeadPanel,true);
			notSoDeadPanel.GetComponent<UIPanel>().enabled = true;
			notSoDeadPanel.GetComponent<UIPanel>().alpha = 1;
			audio_camera.GetComponent<AudioSource>().pitch = 0.5f;
			audio_camera_2.GetComponent<AudioSource>().pitch = 0.5f;
			Time.timeScale = 0;
			StartCoroutine(CountDown());
		}
	}
	
	/// <summary>
	/// Unity sends this every physics step while a contact lasts, and runs it as a coroutine
	/// because it returns IEnumerator, so a long scrape repeats the push and effects each step,
	/// each in its own coroutine.
	/// </summary>
	public IEnumerator OnCollisionStay(Collision collision) {
		// Plain obstacles lead only to the single-player path, whatever multiplayerGame is.
		if(collision.gameObject.tag == "Obstacle"){
			if(playing==1 && paused == 0){
				// A contact normal with |x| above 0.1 is a side hit and only pushes the car:
				// normal.x = 0.8 gives Vector3.left * -5000 * 0.8 = (4000, 0, 0) as a relative
				// force. Head-on hits, and every hit while crooked is not 0, go to the death
				// branch.
				if(Mathf.Abs(collision.contacts[0].normal.x) > 0.1f && crooked == 0){
					rigidbody.AddRelativeForce(Vector3.left * -5000f *  collision.contacts[0].normal.x);
					StartCoroutine(Bamp((collision.contacts[0].normal.x )* Vector3.left));
					// The white flash, shake, glitch and hit sound play only while a combo is
					// running.
					if(isCombo == true){
						swiatlo.GetComponent<Light>().color = Color.white;
						ThinksquirrelSoftware.Utilities.CameraShake.Shake();
						glitch();
						
						CreateSound(hitSound, 1.2f,1*soundVolume,0);
						StartCoroutine(schowaj_sie());
					}
				}else if(!isGameover){
					//Chance at life
					if(shield_used == false){
						// Without a shield module, the first fatal hit opens the dialog; with one,
						// the shield is spent and SecondChance runs with no dialog. Once
						// shield_used is set, the next fatal hit calls TrueSingleDead.
						if(shield_module == 0){
							NotSoDeadBaby();
						}else{
							shield_used =true;
							StartCoroutine(SecondChance());
							shield_count.text = "Shield module used";
						}
					}else{
						TrueSingleDead();
					}
				}
			}
		}
		
		// Event cubes are fatal from any side. The mode is chosen in order: single player, then
		// platformWar, customChallenge, realTimeGame and plain multiplayer. A single-player event
		// hit ignores shield_module.
		if(collision.gameObject.tag == "event_cube"){
			if(playing==1 && paused == 0){
				if(multiplayerGame == 0){
					
					if(shield_used == false ){
						NotSoDeadBaby();
					}else{
						TrueSingleDead();
					}	
					
				}else{
					if(platformWar == 1){
						if(shield_used == false ){
							NotSoDeadBaby();
						}else{
							StartCoroutine(TruePlatformDead());
						}	
					}else if (customChallenge == 1){
					if(shield_used == false ){
							NotSoDeadBaby();
						}else{
							TrueCustomDead();
						}	
					}else if(realTimeGame == 1){
						// A real-time game calls TrueRealTimeDead straight away, with no shield
						// dialog.
						TrueRealTimeDead();
					}else{
						if(shield_used == false ){
							NotSoDeadBaby();
						}else{
							TrueMultiDead();
						}	
					}
						
					//***Funkcja smierci w multiplayerze z jakimi kolwiek standardoymi przeszkodami
				}
			}
		}
		
		
		
		
		
		
		// Multiplayer-only obstacles get the same side push as above; other hits follow the mode
		// order of the event-cube branch.
		if(collision.gameObject.tag == "m_obstacle"){
			if(playing==1 && paused == 0 && multiplayerGame == 1){
				if(Mathf.Abs(collision.contacts[0].normal.x) > 0.1f && crooked == 0){
					rigidbody.AddRelativeForce(Vector3.left * -5000f *  collision.contacts[0].normal.x);
					StartCoroutine(Bamp(Vector3.left *  (collision.contacts[0].normal.x ) ));
					if(isCombo == true){
						swiatlo.GetComponent<Light>().color = Color.white;
						ThinksquirrelSoftware.Utilities.CameraShake.Shake();
						glitch();
						
						CreateSound(hitSound, 1.2f,1*soundVolume,0);
						StartCoroutine(schowaj_sie());
					}
				}else{
					if(platformWar == 1){
						if(shield_used == false ){
							NotSoDeadBaby();
						}else{
							StartCoroutine(TruePlatformDead());
						}	
					}else if (customChallenge == 1){
					if(shield_used == false ){
							NotSoDeadBaby();
						}else{
							TrueCustomDead();
						}	
					}else{
						// Here the shield check comes before realTimeGame, so unlike an event
						// cube, an m_obstacle can still open the dialog in a real-time game.
						if(shield_used == false ){
							NotSoDeadBaby();
						}else if(realTimeGame == 1){
							TrueRealTimeDead();
						}else{
							TrueMultiDead();
						}	
					}
				}
			}
		}
		
		
		// A real-time obstacle costs points here instead of ending the run. It is destroyed, the
		// combo is cleared and 500 points are taken off with no lower bound, so a score of 300
		// becomes -200.
		if(collision.gameObject.tag == "realtimeObstacle"){
			if(playing==1 && paused == 0 && multiplayerGame == 1){
				//***Funkcja osobliwej smierci w encesie CRYPTOTRACK REAL TIME
					near_miss_panel.GetComponent<UIPanel>().enabled = true;
					TweenAlpha.Begin(near_miss_panel,0.1f,1);
					swiatlo.GetComponent<Light>().color = Color.white;
				ThinksquirrelSoftware.Utilities.CameraShake.Shake();
				glitch();
				CreateSound(hitSound, 1.2f, 1 * soundVolume, 0);
					Destroy(collision.gameObject);
					
					
					StartCoroutine(cooldown(2));
					score-=500;
					isCombo = false;
					combo_value = 0;
					miss_label.GetComponent<UILabel>().color = Color.red;
					Wibruj();
					miss_label.GetComponent<UILabel>().text = "-500 points!";
					// After 2 seconds the panel is hidden only if no combo has started in the
					// meantime (isCombo still false).
					yield return new WaitForSeconds(2);
				
					if(isCombo==false)
						near_miss_panel.GetComponent<UIPanel>().enabled = false;
				
			}
		}
		
	}
	
	/// <summary>
	/// Hides the multiplayer panels behind a camera fade: the camera goes black in 0.5 s, the
	/// panels are disabled while still halfway through their 1 s alpha fade, and the camera fades
	/// back.
	/// </summary>
	public IEnumerator PrepareMulti(){
		float barrier = 0.5f;
		TweenAlpha.Begin(multiPanel_1, 1,0);
		TweenAlpha.Begin(multiPanel_2,1,0);
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5f,"ignoretimescale",true));
		// The camera fades ignore time scale, but this wait counts scaled seconds, so it ends only
		// while timeScale is above 0.
		yield return new WaitForSeconds(0.5f);
		multiPanel_2.GetComponent<UIPanel>().enabled = false;
		multiPanel_1.GetComponent<UIPanel>().enabled = false;
		iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 0.5f,"ignoretimescale",true));
		// (int)barrier truncates 0.5 to 0, so DestroyGUILayer is passed 0.
		StartCoroutine(DestroyGUILayer((int)barrier));
		
		
	}
	
	/// <summary>
	/// Undoes a pause or the dialog's slow-down: physics comes back on, timeScale returns to 1,
	/// pitch returns to 1, and the sound and music settings are read again from PlayerPrefs.
	/// </summary>
	public IEnumerator Resume() {
			vehicle.rigidbody.isKinematic = false;
			paused = 0;
			Time.timeScale = 1f;
			
			TweenAlpha.Begin(pause_panel_gameObject, 0.25f, 0);
			TweenAlpha.Begin(UI_gameObject, 0.25f, 1);
			audio_camera.audio.pitch = 1;
			audio_camera_2.audio.pitch = 1; 
		
			if(PlayerPrefs.GetInt("sounds")==0){
				soundVolume = 0;
				NGUITools.soundVolume = 0;
			}else{
				soundVolume = 1;
				NGUITools.soundVolume = 0.4f;
			}
		
			// Both tracks are restarted in every case; only their volumes decide which one is
			// heard, and crooked picks the second.
			if(PlayerPrefs.GetInt("music")==0){
				musicVolume = 0;
				audio_camera.audio.volume = 0;
				audio_camera_2.audio.volume = 0;
				audio_camera.audio.Play();
				audio_camera_2.audio.Play();
			}else{
				musicVolume = 0.8f;
				if(crooked == 0){
					audio_camera.audio.volume = 1f;
					audio_camera_2.audio.volume = 0;
				}else{
					audio_camera_2.audio.volume = 1f;
					audio_camera.audio.volume = 0;
				}
				audio_camera.audio.Play();
				audio_camera_2.audio.Play();
			}
		
		
			// pause_panel is disabled only after its 0.25 s fade-out has had time to finish.
			yield return new WaitForSeconds(0.25f);
			pause_panel.enabled = false;
		 	
	}
	
	public IEnumerator wyjscie() {
			// czas is added to the saved total and truncated before the fade: 95 plus 12.7 stores
			// 107.
			PlayerPrefs.SetInt("time_played",(int)(PlayerPrefs.GetInt("time_played")+czas));
			iTween.CameraFadeAdd(); 
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 0.5f,"ignoretimescale",true));
			yield return new WaitForSeconds(0.5f);
			Application.Quit();
	}
	
	/// <summary>
	/// After the wait, combo is compared with combo_value; this method never raises combo_value
	/// itself.
	/// </summary>
	public IEnumerator near_miss(int combo) {
		near_miss_panel.GetComponent<UIPanel>().enabled = true;
		miss_label.GetComponent<UILabel>().color = Color.black;
		HSBColor kolor = new HSBColor(Random.Range(0f,1f),1,1);
			incrementAchievement("YOUR_ACHIEVEMENT_ID_NEAR_MISS",1);
		CreateSound(nearSound, 0.6f, 1 * soundVolume, 0);
		// The two conditions are exact opposites, so one branch always runs. Either a random
		// full-bright hue colours the gradients, bar and light, or, in single-player rave mode,
		// the gradients go black and the light is left unchanged.
		if(isRave != 1 || multiplayerGame ==1){
			light_colour = HSBColor.ToColor(kolor);
			left_gradient.GetComponent<UISprite>().color = light_colour;
			right_gradient.GetComponent<UISprite>().color = light_colour;
			evolveBarForeground.color = light_colour;
			left_gradient.GetComponent<UISprite>().alpha = 0;
			right_gradient.GetComponent<UISprite>().alpha = 0;
			swiatlo.GetComponent<Light>().color =  light_colour;
			
		}else if(isRave == 1 && multiplayerGame ==0){
			left_gradient.GetComponent<UISprite>().color = Color.black;
			right_gradient.GetComponent<UISprite>().color = Color.black;
			left_gradient.GetComponent<UISprite>().alpha = 0;
			right_gradient.GetComponent<UISprite>().alpha = 0;
			
		}
		//Biggest multiplier
		if(biggestCombo < combo){
			// biggestCombo keeps the largest combo argument seen so far.
			biggestCombo = combo;
		}
		
			// Only the first near miss of a combo fades the panel in and sets isCombo.
			if(isCombo==false){
				TweenAlpha.Begin(near_miss_panel,0.2f,1);
				miss_label.GetComponent<UILabel>().text = "Near Miss x "+combo_value;
				isCombo = true;
			}
			// The achievement checks form one else-if chain, so a fifth near miss during an event
			// skips the combo checks. A x10 combo reached at that moment does not raise that day's
			// 10moveCombo count. 10moveCombo and 15moveCombo, keyed with data, are counter names
			// dailyChallenge checks. 15moveCombo is set to 1 rather than counted up.
			near_miss_count++;
			//Achievements
			if(isEventInProgress==true && near_miss_count == 5){ 
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_EVENT_NEAR_MISS");				
			}
			else if(combo_value == 3)
			{
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_COMBO_3");				
			}
			else if(combo_value == 10)
			{
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_COMBO_10");
				PlayerPrefs.SetInt("10moveCombo"+data, PlayerPrefs.GetInt("10moveCombo"+data)+1);
			}
			else if(combo_value == 20)
			{
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_COMBO_20");
			}
			else if(combo_value == 15)
			{
				PlayerPrefs.SetInt("15moveCombo"+data, 1);
			}
			// The near-miss counts unlock apart from the chain above.
			if(near_miss_count == 5){
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_NEAR_MISS_5");
			}
			else if(near_miss_count == 20){
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_NEAR_MISS_20");
			}
			else if(near_miss_count == 50){
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_NEAR_MISS_50");
			}
			else if(near_miss_count == 100){
				unlockAchievement.Unlock("YOUR_ACHIEVEMENT_ID_NEAR_MISS_100");	
			}
			miss_label.animation.Play("grow");
			
			miss_label.GetComponent<UILabel>().text = "Near Miss x "+combo_value;
				// The bonus is combo_value times the current speed factor, truncated: combo 3 at
				// fwd_speed*modifier 42.5 gives (int)127.5 = 127.
				bonus_points = (int)(combo_value * (fwd_speed*modifier));
				// The label is written before the crooked doubling, so in crooked mode it shows
				// 127 while 254 is added to score.
				equation_label.GetComponent<UILabel>().text = (fwd_speed*modifier).ToString("f2") + " speed x "+combo_value + "combo = +" + (bonus_points).ToString("f2")+"points";
			
			// Normal runs also add the bonus to evolvePoints; crooked runs double it instead and
			// add nothing to evolvePoints.
			if(crooked == 0){
				evolvePoints+=bonus_points;
			}else{
				///***READ ME
				///*** IF CROOKED POINTS ARE DOUBLED!!!!!!!!!
				bonus_points*=2;
			}
			score+=bonus_points;
			
			// comboWaitTime is the window in which another near miss keeps the combo alive.
			yield return new WaitForSeconds(comboWaitTime);
			
		
		// If combo_value changed during the wait, the combo keeps running. Otherwise it ends, and
		// the light (outside rave mode) and the panel reset.
		if(combo == combo_value){
			if(isRave != 1)
				swiatlo.GetComponent<Light>().color = Color.white;
			combo_value = 0;
			isCombo = false;
				TweenAlpha.Begin(near_miss_panel,0.01f,0);
			near_miss_panel.GetComponent<UIPanel>().enabled = false;
		}
	}
	
	public void OnSliderChange(){
		
		// A slider at 0 is put back to the saved sensitivity, so this path saves 0 only if the
		// saved value was already 0.
		if(sensitivity_bar.GetComponent<UISlider>().sliderValue == 0){  
			sensitivity =  PlayerPrefs.GetFloat ("sensitivity");
			sensitivity_bar.GetComponent<UISlider>().sliderValue = sensitivity;
		}
		
		  sensitivity = sensitivity_bar.GetComponent<UISlider>().sliderValue;  
		 sensitivity_bar.GetComponent<UISlider>().sliderValue = sensitivity;  ///-----------------usuniecie glitcha wielkosci scrollbara
		 // Both sliders get the same value, so either one shows the current setting.
		 sensitivity_bar2.GetComponent<UISlider>().sliderValue = sensitivity;  
		PlayerPrefs.SetFloat("sensitivity",sensitivity);
	}
	
		
	
	public void OnSliderChangeTwo(){
		// This mirrors OnSliderChange for the second slider.
		if(sensitivity_bar2.GetComponent<UISlider>().sliderValue == 0){  
			sensitivity =  PlayerPrefs.GetFloat ("sensitivity");
			 sensitivity_bar2.GetComponent<UISlider>().sliderValue = sensitivity;
		}
		
		  sensitivity = sensitivity_bar2.GetComponent<UISlider>().sliderValue;  
		 sensitivity_bar.GetComponent<UISlider>().sliderValue = sensitivity;  
		 sensitivity_bar2.GetComponent<UISlider>().sliderValue = sensitivity;  ///-----------------usuniecie glitcha wielkosci scrollbara
		
		PlayerPrefs.SetFloat("sensitivity",sensitivity);
	}
	
	public IEnumerator cooldown(float czas) {
		cd = true;
		yield return new WaitForSeconds(czas);
		cd = false;
	}
	
	/// <summary>
	/// timeScale goes back to 1 before the waits, because WaitForSeconds counts scaled time and
	/// would not end at the 0 that NotSoDeadBaby sets.
	/// </summary>
	public IEnumerator wyjscie_do_menu() {
			iTween.CameraFadeAdd(); 
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 1f,"ignoretimescale",true));
			Time.timeScale = 1;
			yield return new WaitForSeconds(1);
			PlayerPrefs.SetInt("time_played",(int)(PlayerPrefs.GetInt("time_played")+czas));
			yield return new WaitForSeconds(0.5f);
			// Reloading the loaded scene starts its objects over.
			Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Scrambles the label 20 times, 0.02 s apart (about 0.4 s), each time with 9 random picks from
	/// characters, then shows tekst.
	/// </summary>
	public IEnumerator losuj_litery(string tekst, GameObject objekt) {
		int z = 0;
		
		while(z<20){
			// Starting from null works because concatenating null with a char gives a
			// one-character string.
			string tekst_losowy = null;
			for (int i = 0; i < 9; i++) {
				 a = Random.Range (0, characters.Length);
				tekst_losowy = tekst_losowy + characters[a];
			}
			objekt.GetComponent<UILabel>().text=tekst_losowy;
			z++;
			yield return new WaitForSeconds(0.02f);
		}
		objekt.GetComponent<UILabel>().text=tekst;
	}
	
	
	public IEnumerator OnTriggerEnter(Collider collisionInfo) {
		// This runs for every trigger, before the tag is checked, tutorial markers and checkpoints
		// included.
		distWithoutBonuses -= distance;
		//Bonus Points
		if(collisionInfo.gameObject.tag == "points"){
			// A points pickup is worth 500 plus 100 per points_level: level 3 gives 800, which is
			// both shown and added.
			bonus_points_label.GetComponent<UILabel>().text = "+" + (500 + points_level * 100).ToString() + "points!";
			CreateSound(bonusSound, 1, 1 * soundVolume, 0);
			bonuses_gained+=1;
			bonusesGained+=1;
			
			//Camera shake for POINT bonus
			ThinksquirrelSoftware.Utilities.CameraShake.Shake();
			glitch();
			
			score=(int)(score+(500+points_level*100));
			particle_1.particleSystem.Play();
			particle_2.particleSystem.Play();
			bonus_points_label.GetComponent<UILabel>().enabled = true;
			StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f,bonus_points_label.transform.localScale + new Vector3(10,10,10),bonus_points_label.transform.localScale));
			TweenAlpha.Begin(bonus_points_label,0.25f,1);
			
			yield return new WaitForSeconds(0.1f);
			particle_1.particleSystem.Stop();
			particle_2.particleSystem.Stop();
			yield return new WaitForSeconds(1);
			particle_1.particleSystem.Clear();
			particle_2.particleSystem.Clear();
			TweenAlpha.Begin(bonus_points_label,0.25f,0);
			yield return new WaitForSeconds(0.25f);
		}else if(collisionInfo.gameObject.tag == "harvest"){
			bonus_points_label.GetComponent<UILabel>().text = "+1 credit!";
			CreateSound(bonusSound, 1, 1 * soundVolume, 0);
			bonuses_gained+=1;
			bonusesGained+=1;
			
			//Camera shake for POINT bonus
			ThinksquirrelSoftware.Utilities.CameraShake.Shake();
			glitch();
			// Harvest adds one to the saved encrypted counter and passes 1 with "HARV" to
			// DataspinManager.AddCoins.
			CryptoPlayerPrefs.SetInt("c",CryptoPlayerPrefs.GetInt("c")+1);
			StartCoroutine(DataspinManager.AddCoins(1,"HARV","false"));
			
			particle_1.particleSystem.Play();
			particle_2.particleSystem.Play();
			bonus_points_label.GetComponent<UILabel>().enabled = true;
			StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f,bonus_points_label.transform.localScale + new Vector3(10,10,10),bonus_points_label.transform.localScale));
			TweenAlpha.Begin(bonus_points_label,0.25f,1);
			
			yield return new WaitForSeconds(0.1f);
			particle_1.particleSystem.Stop();
			particle_2.particleSystem.Stop();
			yield return new WaitForSeconds(1);
			particle_1.particleSystem.Clear();
			particle_2.particleSystem.Clear();
			TweenAlpha.Begin(bonus_points_label,0.25f,0);
			yield return new WaitForSeconds(0.25f);
		}
		
		else if(collisionInfo.gameObject.tag == "slowmo"){
			CreateSound(slowmoSound, 1, 1 * soundVolume, 0);
			audio_camera.GetComponent<AudioSource>().pitch = 0.7f;
			audio_camera_2.GetComponent<AudioSource>().pitch = 0.7f;
			// A coroutine started by name can be stopped by name. Stopping it, waiting a frame and
			// starting it again makes the slow motion start over instead of two copies running.
			StopCoroutine("SlowMotion");
			yield return null;
			StartCoroutine("SlowMotion");
			bonuses_gained+=1;
			slowmosGained+=1;
		}else if(collisionInfo.gameObject.tag == "immune"){
			// Immunity is restarted the same way.
			StopCoroutine("Immune");
			yield return null;
			StartCoroutine("Immune");
			bonuses_gained+=1;
		}else if(collisionInfo.gameObject.tag == "checkpoint"){
			// EndEvent is restarted at once, without the frame wait used above.
			StopCoroutine("EndEvent");
			StartCoroutine("EndEvent");
			
		}else if(collisionInfo.gameObject.name == "lewo"){
			// allowance holds the tutorial step. lewo continues only at step 1, and prawo fails
			// and resets to 0. dobrze at step 2 moves to 3, and zle fails unless step 3 was
			// reached.
			if(allowance == 1){
				StartCoroutine(firstRun.TutorialThird());	
			}
			
		}else if(collisionInfo.gameObject.name == "prawo"){
			StartCoroutine(firstRun.TutorialSecondFailed());
			allowance = 0;	
		}else if(collisionInfo.gameObject.name == "dobrze"){
			if(allowance == 2){
				StartCoroutine(firstRun.TutorialFourth());
				allowance = 3;	
			}
		}else if(collisionInfo.gameObject.name == "zle"){
			if(allowance != 3){
				StartCoroutine(firstRun.TutorialThirdFailed());	
				allowance = 0;
			}
		}else if(collisionInfo.gameObject.name == "pointsFailed"){
			if(allowance == 5){
				StartCoroutine(firstRun.TutorialPointsFailed());
			}
			
				
		}else if(collisionInfo.gameObject.name == "pointsTutorial(Clone)"){
			// The spawned tutorial pickup keeps its (Clone) name. It sets step 6 and pays like a
			// points pickup, with particles tinted light_colour, then starts TutorialSixth a
			// second after the label fades.
			allowance=6;
			Debug.Log("pointstutorial!");
			bonus_points_label.GetComponent<UILabel>().text = "+" + (500 + points_level * 100).ToString() + "points!";
			
				CreateSound(bonusSound, 1, 1 * soundVolume, 0);
			bonuses_gained+=1;
				bonusesGained+=1;
			
			//Camera shake for POINT bonus
			ThinksquirrelSoftware.Utilities.CameraShake.Shake();
			score=(int)(score+(500+points_level*100));
			
			particle_1.particleSystem.startColor = light_colour;
			particle_1.particleSystem.Play();
			particle_2.particleSystem.startColor = light_colour;
			particle_2.particleSystem.Play();
			
			bonus_points_label.GetComponent<UILabel>().enabled = true;
			StartCoroutine(PingPongTween.SizeTween(bonus_points_label, 0.2f, 0.2f,bonus_points_label.transform.localScale + new Vector3(10,10,10),bonus_points_label.transform.localScale));
			TweenAlpha.Begin(bonus_points_label,0.25f,1);
			
			yield return new WaitForSeconds(0.1f);
			particle_1.particleSystem.Stop();
			particle_2.particleSystem.Stop();
			yield return new WaitForSeconds(1);
			particle_1.particleSystem.Clear();
			particle_2.particleSystem.Clear();
			TweenAlpha.Begin(bonus_points_label,0.25f,0);
			yield return new WaitForSeconds(1f);
			StartCoroutine(this.firstRun.TutorialSixth());
		}
	}
	
	/// <summary>
	/// Outside the tutorial, spawns slow-motion, immunity and points pickups 470, 560 and 620 units
	/// ahead of obecna_pozycja. Each gets an x offset from -300 to 299, because the int Range
	/// excludes its top.
	/// </summary>
	public void Bonus_Rez(){
		if(!isTutorial){
				
				
				Instantiate(slowmo_gameobject,obecna_pozycja+new Vector3(Random.Range(-300,300),2,470), Quaternion.identity);
				Instantiate(immune_gameobject,obecna_pozycja+new Vector3(Random.Range(-300,300),2,560), Quaternion.identity);
				Instantiate(points_gameobject,obecna_pozycja+new Vector3(Random.Range(-300,300),2,620), Quaternion.identity);
				if(harvest_module == 1)	{
					// With the harvest module, 10 of the 100 values (0, 10, ..., 90) pass, a 10%
					// chance of a harvest pickup, placed at x from -200 to 199.
					if(Random.Range(0,100)%10==0)
						Instantiate(harvest_gameobject,obecna_pozycja+new Vector3(Random.Range(-200,200),1.9f,620), Quaternion.identity);
				}
				
			}
	}
	
	public void incrementAchievement(string key, int value)
	{
		PlayGameServices.incrementAchievement(key, value);
	}
	
	/// <summary>
	/// Indexes 1 to 4 show a house panel at once, 100 fades in the login panel over 0.5 s, and any
	/// other index does nothing.
	/// </summary>
	public void HouseAd(int index){
		if(index == 1){
			Debug.Log("housead1");
			NGUITools.SetActive(house_1,true);
			house_1.GetComponent<UIPanel>().enabled = true;
			house_1.GetComponent<UIPanel>().alpha = 1;
		}else if(index == 2){
			Debug.Log("housead2");
			NGUITools.SetActive(house_2,true);
			house_2.GetComponent<UIPanel>().enabled = true;
			house_2.GetComponent<UIPanel>().alpha = 1;
		}else if(index == 3){
			Debug.Log("housead3");
			NGUITools.SetActive(house_3,true);
			house_3.GetComponent<UIPanel>().enabled = true;
			house_3.GetComponent<UIPanel>().alpha = 1;
		}else if(index == 4){
			Debug.Log("houseadTJ");
			NGUITools.SetActive(house_4,true);
			house_4.GetComponent<UIPanel>().enabled = true;
			house_4.GetComponent<UIPanel>().alpha = 1;
		}else if(index == 100){
			Debug.Log("loginPanel");
			NGUITools.SetActive(loginPanel,true);
			loginPanel.GetComponent<UIPanel>().enabled = true;
			TweenAlpha.Begin(loginPanel,0.5f,1f);
		}
		
	}
	
	/// <summary>
	/// The saved total_plays is overwritten with the in-memory count, not added to.
	/// </summary>
	public void incrementPlayCount(){
		play_count++;
		PlayerPrefs.SetInt("total_plays", play_count);
	}
}
