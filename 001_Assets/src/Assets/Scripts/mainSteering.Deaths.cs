/*
 * Ends a run for each game mode and builds the matching game-over screen, as one part of the
 * partial mainSteering class. CountDown is the entry point shown here: after a two-second
 * real-time grace period it routes to TrueSingleDead, TruePlatformDead, TrueCustomDead,
 * TrueRealTimeDead or TrueMultiDead according to the mode flags. Each end routine stops play in a
 * similar way (playing set to 0, isGameover set, vehicle rigidbody made kinematic, the UI
 * coroutine stopped), then fills its own panel, stores stats in PlayerPrefs or CryptoPlayerPrefs
 * and posts results. Real-time races add a messaging path through realtimeManager: thisIsRealTime
 * starts periodic position and score sends, and the rival's death, departure or a 15-second
 * timeout decides the verdict.
 */
using UnityEngine;
using System.Collections;

public partial class mainSteering : MonoBehaviour {
    /// <summary>
    /// Closes a custom challenge run. The challengeType branches (1 score, 2 distance, 3 near
    /// misses, 4 timer, 5 top speed) share one pattern: show the prize, show my result, then either
    /// wait for the opponent when iamCreator is 1 or compare against customOpScore. Each branch
    /// posts its own metric, cast to int, through PostCustom. Any other challengeType leaves the
    /// prize label at "prize: " and skips PostCustom.
    /// </summary>
    public virtual void TrueCustomDead() {
        TweenAlpha.Begin(notSoDeadPanel, 0.2f,0);

        if(iamCreator == 1) { 
            // Only the player who created the challenge sends the creation request; a joining
            // player skips it.
            StartCoroutine(getChallenges.SendCreateCustomChallenge());
        }
        realtimeManager.SendMessage("singleGameEnd");


        isGameover = true;
        playing = 0;
            
        // Runs before the score doubling in the score branch below, so total_score receives the
        // undoubled score.
        PlayerPrefs.SetInt("total_score", PlayerPrefs.GetInt("total_score") + score);

        // StopCoroutine by string only stops coroutines that were started with that same string
        // name.
        StopCoroutine("RenderGameUI");
        CancelInvoke("InvokeMultiEvents");
        
        NGUITools.SetActive(customGameOverPanel, true);
        customGameOverPanel.GetComponent<UIPanel>().enabled = true;	
        TweenAlpha.Begin(customGameOverPanel,1,1);

        this.isGameover = true;
        this.isCombo = false;
        this.combo_value = 0;
        
        TweenAlpha.Begin(near_miss_panel,0.2f,0);
        this.multiplayerRez.StopRezzing();
        this.playing = 0;
        
        this.isGameover = true;
        this.vehicle.rigidbody.isKinematic = true;
        this.swiatlo.GetComponent<Light>().color = Color.white;
        
        //gdzieniegdzie displayuje poziomy challanga/wyniki porownawcza do przeciwnika


        customPrizeLabel.text = "prize: ";
         if(challengeType == 1) { // SCORE CHALLENGE
            if(customPrizeType != 0) customPrizeLabel.text += "V$ "; //there gotta be better way to do this
            // The shown prize is the stake scaled by 1.7 and floored, e.g. customPrize 100 gives
            // 170, and WinCash credits this same amount. customPrizeType 0 adds a " credits"
            // suffix; any other value adds a "V$ " prefix.
            customPrizeLabel.text += Mathf.Floor(customPrize * 1.7f).ToString("f0");
            if(customPrizeType == 0) customPrizeLabel.text += " credits";
            // score_module 1 always doubles; otherwise one stored score_doubler is consumed and
            // the decremented count is written back, so it is spent once. Doubling happens before
            // the labels and PostCustom, so they all see the doubled value.
            if(score_module == 1) { //double the score
                score *= 2;
                multiYourScore.GetComponent<UILabel>().text = score.ToString();
            } else if(score_doubler > 0) {
                score *= 2;
                multiYourScore.GetComponent<UILabel>().text = score.ToString();
                score_doubler--;
                CryptoPlayerPrefs.SetInt("score_doubler",score_doubler);
            }
            customMyScoreLabel.text = score.ToString();
            
            if(iamCreator == 1) {//czeka sie na przeciwnika
                customOpScoreLabel.text = "waiting";
                customLoseOrWinLabel.alpha = 0;
                } else { //sprawdzamy czy przegraliscie czy nie
                     customOpScoreLabel.text = customOpScore.ToString();
                     // Strict comparison: an opponent's 500 against my 500 reaches the else
                     // branch, so a tie counts as a win and pays out.
                     if(customOpScore > score) customLoseOrWinLabel.text = "you lost";
                     else { customLoseOrWinLabel.text = "you won!"; WinCash(); }
                    }
           // PostCustom receives the metric of the chosen challenge; here it is the score after
           // any doubling.
           this.StartCoroutine(this.getChallenges.PostCustom(multiChid,score));
         } else if(challengeType == 2) { // DISTANCE CHALLENGE
            if(customPrizeType != 0) customPrizeLabel.text += "V$ "; //there gotta be better way to do this
            customPrizeLabel.text +=  Mathf.Floor(customPrize * 1.7f).ToString("f0");
            if(customPrizeType == 0) customPrizeLabel.text += " credits";
            customMyScoreLabel.text = (distance).ToString("f0") + " meters";
            if(iamCreator == 1) {//czeka sie na przeciwnika
                customOpScoreLabel.text = "waiting";
                customLoseOrWinLabel.alpha = 0;
                } else { //sprawdzamy czy przegraliscie czy nie
                     customOpScoreLabel.text = customOpScore + " meters";
                     if(customOpScore > distance) customLoseOrWinLabel.text = "you lost";
                     else { customLoseOrWinLabel.text = "you won!"; WinCash(); }
                    }     
            // distance is truncated for posting, e.g. 123.9 meters is sent as 123, while the label
            // above rounds it to 124.
            this.StartCoroutine(this.getChallenges.PostCustom(multiChid,(int)distance));
        } else if(challengeType == 3) { // NEAR MISS CHALLENGE
            if(customPrizeType != 0) customPrizeLabel.text += "V$ "; //there gotta be better way to do this
            customPrizeLabel.text += Mathf.Floor(customPrize * 1.7f).ToString("f0");
            if(customPrizeType == 0) customPrizeLabel.text += " credits";
            customMyScoreLabel.text = near_miss_count + " misses";
            if(iamCreator == 1) {//czeka sie na przeciwnika
                customOpScoreLabel.text = "waiting";
                customLoseOrWinLabel.alpha = 0;
                } else { //sprawdzamy czy przegraliscie czy nie
                     customOpScoreLabel.text = customOpScore + " misses";
                     if(customOpScore > near_miss_count) customLoseOrWinLabel.text = "you lost";
                     else { customLoseOrWinLabel.text = "you won!"; WinCash(); }
                    }     
            this.StartCoroutine(this.getChallenges.PostCustom(multiChid,near_miss_count));
        } else if(challengeType == 4) { // Timer CHALLENGE
            if(customPrizeType != 0) customPrizeLabel.text += "V$ "; //there gotta be better way to do this
            customPrizeLabel.text += Mathf.Floor(customPrize * 1.7f).ToString("f0");
            if(customPrizeType == 0) customPrizeLabel.text += " credits";
            customMyScoreLabel.text = multiTimer.ToString("f1") + " seconds";
            if(iamCreator == 1) {//czeka sie na przeciwnika
                customOpScoreLabel.text = "waiting";
                customLoseOrWinLabel.alpha = 0;
                } else {//sprawdzamy czy przegraliscie czy nie
                     customOpScoreLabel.text = customOpScore + " seconds";
                     // A larger multiTimer beats the opponent, so lasting longer wins in this
                     // mode; e.g. an opponent's 40 against my 41.5 seconds is a win.
                     if(customOpScore > multiTimer) customLoseOrWinLabel.text = "you lost";
                     else { customLoseOrWinLabel.text = "you won!"; WinCash(); }
                    }    
            this.StartCoroutine(this.getChallenges.PostCustom(multiChid,(int)multiTimer));
        } else if(challengeType == 5) { // TOP SPEED CHALLENGE
            if(customPrizeType != 0) customPrizeLabel.text += "V$ "; //there gotta be better way to do this
            customPrizeLabel.text += Mathf.Floor(customPrize * 1.7f).ToString("f0");
            if(customPrizeType == 0) customPrizeLabel.text += " credits";
            customMyScoreLabel.text = top_speed.ToString("f1") + " km/h";
            if(iamCreator == 1) {//czeka sie na przeciwnika
                customOpScoreLabel.text = "waiting";
                customLoseOrWinLabel.alpha = 0;
                } else {//sprawdzamy czy przegraliscie czy nie
                     customOpScoreLabel.text = customOpScore + " km/h";
                     if(customOpScore > top_speed) customLoseOrWinLabel.text = "you lost";
                     else { customLoseOrWinLabel.text = "you won!"; WinCash(); }
                    }    
            this.StartCoroutine(this.getChallenges.PostCustom(multiChid,(int)top_speed));
        }
        
        // Posted for every challenge type with the current score and truncated distance.
        this.StartCoroutine(DataspinManager.PostRace(score,(int)distance)); //dataspin race event
        StartCoroutine(music_fade());
    }
    
    /// <summary>
    /// Credits the floored 1.7-times stake to the currency picked by customPrizeType: any nonzero
    /// value adds to the "cash" key, 0 adds to the "c" key. The read, add and write happen in one
    /// expression, e.g. cash 1000 and customPrize 50 give 1085.
    /// </summary>
    public virtual void WinCash() {
       if(customPrizeType != 0)     CryptoPlayerPrefs.SetInt("cash",(int)(CryptoPlayerPrefs.GetInt("cash") + Mathf.Floor(customPrize * 1.7f)));
        else CryptoPlayerPrefs.SetInt("c",(int)(CryptoPlayerPrefs.GetInt("c") + Mathf.Floor(customPrize * 1.7f)));    
    }
    
      /// <summary>
      /// Coroutine, started from CountDown, that closes a platform-war run, shows the two sides'
      /// average scores as a bar and posts this run's metric with PostPlatform.
      /// </summary>
      public virtual IEnumerator TruePlatformDead() {
        realtimeManager.SendMessage("singleGameEnd");
        // Restoring the time scale before the yield lets the WaitForSeconds below run at normal
        // speed.
        Time.timeScale = 1;
        isGameover = true;
        playing = 0;
        // An ad is requested when play_count is even, e.g. 4 gives (4-2)%2 == 0 while 3 gives 1,
        // and the "qwerty" preference is 0, which is also what GetInt returns when the key is
        // unset.
        if((play_count-2)%2==0 && PlayerPrefs.GetInt("qwerty") == 0) {
            GameObject.Find("Ads").SendMessage("ShowAd");
            yield return new WaitForSeconds(0.2f);
        }
        var percentage=0.0f;
        	NGUITools.SetActive(platformWarGameOver, true);
        	platformWarGameOver.GetComponent<UIPanel>().enabled = true;	
        	TweenAlpha.Begin(platformWarGameOver, 1.0f, 1.0f);
        StopCoroutine("RenderGameUI");
        
        StartCoroutine(music_fade());
        this.isCombo = false;
        this.combo_value = 0;
        
        TweenAlpha.Begin(near_miss_panel,0.2f,0);
        this.multiplayerRez.StopRezzing();
        this.playing = 0;


        this.isGameover = true;
        this.vehicle.rigidbody.isKinematic = true;
        this.swiatlo.GetComponent<Light>().color = Color.white;
        
        CancelInvoke("InvokeMultiEvents");
        
        // Share of side 1 in the combined averages, e.g. 300 and 100 give 0.75; the sum check
        // avoids dividing by zero and leaves the bar at 0 when both are 0.
        if(platformWarAvgScore_2 + platformWarAvgScore_1 > 0) percentage = platformWarAvgScore_1 * 1.0f/(platformWarAvgScore_2 + platformWarAvgScore_1);
        
        platformWarBar.GetComponent<UISlider>().sliderValue = percentage;
        
        platformWarPrizeLabel.text = platformWarPrize + " credits to win!";
        platformWarAvgScoreLabel_1.GetComponent<UILabel>().text = platformWarAvgScore_1.ToString("f0");
        platformWarAvgScoreLabel_2.GetComponent<UILabel>().text = platformWarAvgScore_2.ToString("f0");
    
     if(challengeType == 1) { //score challenge
         // Each branch shows and posts the metric that matches challengeType, with float metrics
         // truncated to int.
         platformWarYourScore.GetComponent<UILabel>().text = "+" + przecinek.Dodaj(score);
         this.getChallenges.PostPlatform(multiChid,score);
     } else if(challengeType == 2) { // distance challenge
         platformWarYourScore.GetComponent<UILabel>().text = "+" + przecinek.Dodaj((int)distance);
         this.getChallenges.PostPlatform(multiChid,(int)distance);
     } else if(challengeType == 3) { //near-misses challenge
         platformWarYourScore.GetComponent<UILabel>().text = "+" + przecinek.Dodaj(near_miss_count);
         this.getChallenges.PostPlatform(multiChid,near_miss_count);
     } else if(challengeType == 4) { //timer challenge
         platformWarYourScore.GetComponent<UILabel>().text = "+" + przecinek.Dodaj((int)multiTimer);
         this.getChallenges.PostPlatform(multiChid,(int)multiTimer);
     } else if(challengeType == 5) { //tp challenge
         platformWarYourScore.GetComponent<UILabel>().text = "+" + przecinek.Dodaj((int)top_speed);
         this.getChallenges.PostPlatform(multiChid,(int)top_speed);
     }


// Only a strictly higher side 1 average selects the first sentence; equal averages select the
// second.
if(platformWarAvgScore_1 > platformWarAvgScore_2) platformWarMotivationSentence.text = "come on android! kick igamers asses!"; else platformWarMotivationSentence.text = "come on igamers! kick droid gamers asses!";

    	platformWarGameOver.GetComponent<UIPanel>().enabled = true;	
        TweenAlpha.Begin(platformWarGameOver, 1, 1);
        
        NGUITools.SetActive(recruitPanel, true);
            recruitPanel.GetComponent<UIPanel>().enabled = true;
            TweenAlpha.Begin(recruitPanel, 1, 1);
    }
    
    /// <summary>
    /// Compares with the stored highscore, which GetInt returns as 0 when never saved, so any
    /// positive first score is a new record; a tie only shows the old best.
    /// </summary>
    public virtual void computeHighscore() {
    if(score > PlayerPrefs.GetInt("highscore")) {
            highscore_label.GetComponent<UILabel>().text = "new highscore!";
            PlayerPrefs.SetInt("highscore",score);
        } else highscore_label.GetComponent<UILabel>().text = "best score: " + PlayerPrefs.GetInt("highscore");

    
    }
    
    /// <summary>
    /// Closes a single-player run: opens the game-over, leaderboard and briefing panels, fills run
    /// statistics, submits leaderboards, applies doublers, awards experience and cash, and adds the
    /// run to lifetime totals in PlayerPrefs.
    /// </summary>
    public virtual void TrueSingleDead() {
        Time.timeScale = 1;
        realtimeManager.SendMessage("singleGameEnd");
        StopCoroutine("GrabPowerup");
        TweenAlpha.Begin(notSoDeadPanel, 0.2f,0);

        NGUITools.SetActive(gameoverpanel_gameObject, true);
        NGUITools.SetActive(leaderboards_panel, true);
        
        

            briefing_panel.GetComponent<UIPanel>().enabled = true;

            
            leaderboards_panel.GetComponent<UIPanel>().enabled = true;
            
            NGUITools.SetActive(briefing_panel, true);
            
        StopCoroutine("RenderGameUI");
        evolvePoints = 0;
        isGameover = true;
        // The 1.0f factor forces floating-point division for the fps value.
        fps = klatki * 1.0f / czas;
        if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("GameOver");
        TweenAlpha.Begin(near_miss_panel,0.2f,0);
        this.gameover_panel.enabled = true;
       this.event_survived_panel.GetComponent<UIPanel>().enabled = false;
       
        
        // Counts consecutive runs with no bonuses; any run with a bonus resets the counter to 0.
        if(bonusesGained == 0) PlayerPrefs.SetInt("runsWithoutBonuses",PlayerPrefs.GetInt("runsWithoutBonuses")+1);
        else PlayerPrefs.SetInt("runsWithoutBonuses",0);
        
        
        CancelInvoke("InvokeEvents");

        TweenAlpha.Begin(gameoverpanel_gameObject, 2,1);
            TweenAlpha.Begin(leaderboards_panel, 2,1);
            TweenAlpha.Begin(briefing_panel, 2,1);
        TweenAlpha.Begin(UI_gameObject, 1, 0);
        
        and_flew.text = distance.ToString("n2");
        nearMissesLabel.text = "near misses: " + near_miss_count;
        eventsSurvivedLabel.text = "events survived: " + events_survived;
        bonusesGainedLabel.text = "bonuses gained: " + bonusesGained;
        // Share of aggressive actions as a percentage, e.g. 3 aggressive and 1 passive give 75%.
        // Mathf.Max keeps the divisor at least 1, so two zeros show 0%. The value is not rounded,
        // so 1 and 2 print 33.33333%.
        agresivenessLabel.text = "agressiveness: " + (agressive * 1.0f/Mathf.Max(1, agressive + passive) *100) + "%";
        topSpeedLabel.text = "high speed points: " + total_tp_points;
        // Leaderboard submissions are attempted only while signed in to Play Games; the long casts
        // truncate distance and top speed.
        if(PlayGameServices.isSignedIn()) {
            PlayGameServices.submitScore("LEADERBOARD_ID_SCORE",score);
            PlayGameServices.submitScore("LEADERBOARD_ID_DISTANCE",(long)distance);
            PlayGameServices.submitScore("LEADERBOARD_ID_TOP_SPEED",(long)top_speed);
            PlayGameServices.submitScore("LEADERBOARD_ID_NEAR_MISSES",near_miss_count);
            PlayGameServices.submitScore("LEADERBOARD_ID_BIGGEST_COMBO",biggestCombo);
        }


//doubler test
if(scoreUsed == true) {
    // Doubling comes before Write, computeHighscore, the cash credit and the later posts, so all
    // of them use the doubled score.
    score *= 2;
    multiYourScore.GetComponent<UILabel>().text = score.ToString();
    
} else doubler.GetComponent<UILabel>().alpha = 0;
        Write();
		computeHighscore();
if(expUsed == true) { 
// Experience is the truncated distance, doubled when expUsed is set, e.g. 250.7 meters gives 501
// instead of 250.
this.StartCoroutine(levelSystem.AddExp((int)(distance * 2)));
 doubler_b.GetComponent<UILabel>().alpha = 1;
} else {
    this.StartCoroutine(levelSystem.AddExp((int)distance));
    doubler_b.GetComponent<UILabel>().alpha = 0;
}

      gPlusShareScoreButton.SendMessage("setScore",score);
      this.dailyChallenge.Sprawdz();
	 amount_cash.text = "V$ " + przecinek.Dodaj(score);
	 StartCoroutine(music_fade());
       swiatlo.GetComponent<Light>().color = Color.white;
       isGameover = true;
       vehicle.rigidbody.isKinematic = true;
       playing = 0;
       GameObject.Find("gPlusSocialListener").SendMessage("getPoints",score.ToString());
     PlayerPrefs.SetInt("total_events_survived",PlayerPrefs.GetInt("total_events_survived")+events_survived);
       PlayerPrefs.SetInt("passiveee",PlayerPrefs.GetInt("passiveee")+passive);
       PlayerPrefs.SetInt("agressiveee",PlayerPrefs.GetInt("agressiveee")+agressive);
       // Adds the score to the cash field's value rather than to a fresh read of the key; the
       // label below shows the same sum.
       CryptoPlayerPrefs.SetInt("cash",cash+score);
        totalCash.text = "V$" + przecinek.Dodaj((cash+score));
        totalCr.text = CryptoPlayerPrefs.GetInt("c") + " credits"; 
       CancelInvoke("InvokeEvents");
       this.StartCoroutine(DataspinManager.PostRace(score,(int)distance)); //dataspin race event
       this.StartCoroutine(DataspinManager.AddCoins(score,"GAME","false")); //dataspin coin event
       combo_value = 0;
       
    //session stats
    PlayerPrefs.SetInt("total_score", PlayerPrefs.GetInt("total_score") + score);
    // The float distance is added and the sum truncated, so the fractional meters of each run are
    // dropped from the stored total.
    PlayerPrefs.SetInt("total_distance",(int)(PlayerPrefs.GetInt("total_distance")+distance));
    PlayerPrefs.SetInt("total_misses",PlayerPrefs.GetInt("total_misses")+near_miss_count);
    facebookButton.SendMessage("GetScore",score);
    this.submitPlay.Submit();
    	CalculateUpgrades(); 
       this.facebook.SendMessage("PostScore",score);
       
    
    }
    /// <summary>
    /// Two-second grace period measured with realtimeSinceStartup, so it keeps running whatever
    /// Time.timeScale is. fillAmount drains from 1 to 0, e.g. 0.5 s in gives 0.75.
    /// </summary>
    public virtual IEnumerator CountDown() { 
            Debug.Log("shieldDialogShowing!");
            var startTime = Time.realtimeSinceStartup;
		        while( startTime + 2.0f > Time.realtimeSinceStartup ) {
		            var fill= 1 -( (Time.realtimeSinceStartup-startTime)/2);
		            notSoDeadCircle.GetComponent<UISprite>().fillAmount = fill;
				   yield return null;
				   }
				Debug.Log("koniec czasu!");
				
			     Debug.Log("clickedShiled: " + clickedShield + ", startedBuying: " + startedBuying + ", isGameover: " + isGameover);
			     
				 // The run ends only if nothing intervened during the countdown: still not game
				 // over, the shield not clicked and no purchase started. The mode flags are
				 // checked in the order multiplayerGame, platformWar, customChallenge,
				 // realTimeGame, with TrueMultiDead as the fallback. TruePlatformDead is a
				 // coroutine, so it is started rather than called.
				 if(isGameover == false && clickedShield == 0 && startedBuying != 1) { 
				     (notSoDeadPanel.GetComponent("UIPanel") as UIPanel).alpha = 0;
				      if(multiplayerGame == 0) TrueSingleDead();
                   else { //multi
                    if(platformWar == 1)StartCoroutine(TruePlatformDead());
                   else { if(customChallenge == 1)TrueCustomDead();
                        else { if(realTimeGame == 1) TrueRealTimeDead();
                        else TrueMultiDead(); } }
                   } 
			              Time.timeScale = 1;
				 }
				 // The quick shop is hidden whenever no purchase began, even if the run continued.
				 if(startedBuying == 0) (quickShopPanel.GetComponent("UIPanel") as UIPanel).alpha = 0;
				 
				 Debug.Log("koniec!");
				 
		    }


    

      
	/// <summary>
	/// Set this before thisIsRealTime. InvokeRepeating there takes the interval as its delay and
	/// period at the moment it is called, so later changes do not affect repeats already running.
	/// </summary>
	public virtual void setRealTimeDataInterval(float interval) {
        realtimeDataInterval = interval;
        }
    /// <summary>
    /// Marks the run as real-time with a live rival. It then sends position and score every
    /// realtimeDataInterval seconds until TrueRealTimeDead or TrueRealTimeLeave cancels both
    /// invokes.
    /// </summary>
    public virtual void thisIsRealTime() {
         realTimeGame = 1;
         realtimeRivalAlive = true;
         InvokeRepeating("sendParticipantPositionInfo",realtimeDataInterval,realtimeDataInterval);		
         InvokeRepeating("sendParticipantScoreInfo",realtimeDataInterval,realtimeDataInterval);     

    }
    public virtual void sendParticipantPositionInfo() {
        realtimeManager.SendMessage("sendMyPosition",transform.position);
    }
    public virtual  void sendParticipantScoreInfo() {
            realtimeManager.SendMessage("sendMyScore",score);
    }
      /// <summary>
      /// Final score and position, sent when this player's race ends.
      /// </summary>
      public virtual  void realTimeRaceEnded() {
          realtimeManager.SendMessage("sendGameOverScore",score);
        realtimeManager.SendMessage("sendGameOverPosition",transform.position);
        
    }   
    
    /// <summary>
    /// Expects tab as [my name string, my texture, rival name string, rival texture]; a shorter
    /// array or other element types throw on the index or cast. The game-over panel is switched on
    /// for the assignments and left inactive afterward.
    /// </summary>
    public virtual void setNamesAndPics(object[] tab) {
      NGUITools.SetActive(realTimeGameOver_panel, true);
      realtimeMyName.text = (string)tab[0];
      realtimeMyPic.mainTexture = (Texture)tab[1];
      
      realtimeRivalName.text = (string)tab[2];
      realtimeRivalPic.mainTexture = (Texture)tab[3];
      
      NGUITools.SetActive(realTimeGameOver_panel, false);
    }
    
    public virtual void createExplosion(Vector3 pos) {
        } 
        
    /// <summary>
    /// Ignored unless a run is in progress and not over. Below 30 on timerFloat the race counts as
    /// left ("game failed", no prize). From 30 on it counts as the rival's surrender, a win with a
    /// prize; e.g. 45 gives rivalSurrender.
    /// </summary>
    public virtual void rivalLeft() {
        if(playing != 0) {
            if(isGameover) { } else //<- just a safety [if statement]
            { 
                if(timerFloat < 30) TrueRealTimeLeave("rivalLeave"); else TrueRealTimeLeave("rivalSurrender");
                
            } 
        }
    }
       /// <summary>
       /// Cancels the 15-second wait started by name in TrueRealTimeDead, records the rival's final
       /// score and marks the rival dead so realtimeWinOrLose can decide.
       /// </summary>
       public virtual void rivalDied(long rivalScore) {
        StopCoroutine("rivalLeaveTimer");

        realtimeRivalIntScore = ((int)rivalScore);
        realtimeRivalAlive = false;
        realtimeRivalScore.text = przecinek.Dodaj((int)rivalScore); 
        if(isGameover) realtimeWinOrLose(); // still racing: the verdict comes when my run ends
    }
    
        /// <summary>
        /// Decides only once the rival is dead; otherwise it does nothing. A higher rival score is
        /// a loss and an equal one is a draw. Only a strictly lower rival score gives a win, shows
        /// the prize labels and asks realtimeManager to calculate the prize.
        /// </summary>
        public virtual void realtimeWinOrLose() {
        if(realtimeRivalAlive == false) {
            StartCoroutine(DataspinManager.CustomEvent(374));
        
        if(realtimeRivalIntScore > score) { //<- you lost
           
           realtimeWinOrLoseLabel.text = "you lose";
            realtimePrizeWonLabel.alpha = 0;
            realtimePrizeLabel.alpha = 0;
            realtimeMyFrame.color = new Color(1,0,0); //czerwony
            realtimeRivalFrame.color = new Color(0.4f,1,0); //zielony
            
        
        }
        else { 
            if(realtimeRivalIntScore == score) { //<- its draw :/
                    realtimePrizeWonLabel.alpha = 0;
                    realtimePrizeLabel.alpha = 0;
                    realtimeWinOrLoseLabel.text = "draw!";
                    realtimeMyFrame.color = new Color(0.22f,0.675f,1); //niebieski
                    realtimeRivalFrame.color = new Color(0.22f,0.675f,1); //niebieski
            }
            else {
                realtimePrizeWonLabel.alpha = 1; //:D 
                realtimePrizeLabel.alpha = 1;
                realtimeWinOrLoseLabel.text = "you win!";
                realtimeMyFrame.color = new Color(0.4f,1,0); //zielony
                realtimeRivalFrame.color = new Color(1,0,0); //czerwony 
                //tu policz nagrode                  
                realtimeManager.SendMessage("calculatePrize");                
                
            }           
            
        
         }
        }
    }
    public virtual IEnumerator rivalLeaveTimer() {
        var time = 0;
        while(time < 15f) {
            // WaitForSeconds uses scaled time; TrueRealTimeDead sets timeScale to 1 before
            // starting this.
            yield return new WaitForSeconds(1);
            time++;
        }
        
                realtimePrizeWonLabel.alpha = 1;
                realtimePrizeLabel.alpha = 1;
                realtimeRivalScore.text = "m.i.a.";
                realtimeWinOrLoseLabel.text = "you win!";
                realtimeMyFrame.color = new Color(0.4f,1,0); //zielony
                realtimeRivalFrame.color = new Color(1,0,0); //czerwony   
                realtimeManager.SendMessage("calculatePrize");
    }
    /// <summary>
    /// Ends my real-time run only once: the first call clears playing and sets isGameover, so the
    /// checks make repeat calls do nothing. If the rival has already died the verdict is shown at
    /// once; otherwise rivalLeaveTimer waits for the rival's result.
    /// </summary>
    public virtual void TrueRealTimeDead() {
        if(isGameover == false) {
            if(playing == 1) {
                playing = 0;
                realtimeManager.SendMessage("stopRezzing");
                //send the game over positioning
                realTimeRaceEnded();
                
                
                isGameover = true;
                realtimeMyScore.text = (score).ToString();
                StartCoroutine("music_fade");
                Time.timeScale = 1;
                StopCoroutine("GrabPowerup");
                
        StopCoroutine("RenderGameUI");

                NGUITools.SetActive(realTimeGameOver_panel, true);
                realTimeGameOver_panel.GetComponent<UIPanel>().enabled = true;	
                TweenAlpha.Begin(realTimeGameOver_panel, 1, 1);
                TweenAlpha.Begin(UI_gameObject,0.5f,0);
                vehicle.rigidbody.isKinematic = true;
                CancelInvoke("sendParticipantPositionInfo");
                CancelInvoke("sendParticipantScoreInfo");
                TweenAlpha.Begin(timerPanel,0.5f,0);
            if(realtimeRivalAlive == false) realtimeWinOrLose ();
            else StartCoroutine("rivalLeaveTimer");
            }
            }
        }
        
    /// <summary>
    /// Same teardown as TrueRealTimeDead, but the verdict comes from reason instead of a score
    /// comparison. leave and rivalLeave show "game failed" without a prize, surrender is a loss,
    /// and only rivalSurrender wins and requests the prize. Any other reason string leaves the
    /// result labels unchanged.
    /// </summary>
    public virtual void TrueRealTimeLeave(string reason /* leave, surrender, rivalSurrender*/) {
        if(isGameover == false) {
            if(playing == 1) {
                playing = 0;
                realtimeManager.SendMessage("stopRezzing");
                //send the game over positioning
                realTimeRaceEnded();
                
                
                isGameover = true;
                StartCoroutine("music_fade");
                Time.timeScale = 1;
                StopCoroutine("GrabPowerup");
                
        StopCoroutine("RenderGameUI");

                NGUITools.SetActive(realTimeGameOver_panel, true);
                realTimeGameOver_panel.GetComponent<UIPanel>().enabled = true;	
                TweenAlpha.Begin(realTimeGameOver_panel, 1, 1);
                TweenAlpha.Begin(UI_gameObject,0.5f,0);
                vehicle.rigidbody.isKinematic = true;
                CancelInvoke("sendParticipantPositionInfo");
                CancelInvoke("sendParticipantScoreInfo");
                TweenAlpha.Begin(timerPanel,0.5f,0);
            if(reason == "leave") {
                realtimeWinOrLoseLabel.text = "game failed";
                realtimePrizeWonLabel.alpha = 0;
                realtimePrizeLabel.alpha = 0;
                realtimeMyScore.text = "left";
                realtimeMyFrame.color = new Color(1,0,0); //czerwony
                realtimeRivalFrame.color = new Color(0.4f,1,0); //zielony
            } else if(reason == "surrender") {
                realtimeWinOrLoseLabel.text = "you lose";
                realtimeMyScore.text = "m.i.a.";
                realtimePrizeWonLabel.alpha = 0;
                realtimePrizeLabel.alpha = 0;
                realtimeMyFrame.color = new Color(1,0,0); //czerwony
                realtimeRivalFrame.color = new Color(0.4f,1,0); //zielony
                
            } else if(reason == "rivalSurrender") {
                realtimeWinOrLoseLabel.text = "you win";
                realtimePrizeWonLabel.alpha = 1;
                realtimePrizeLabel.alpha = 1;
                realtimeMyScore.text = (score).ToString();
                realtimeRivalScore.text = "m.i.a.";
                realtimeRivalFrame.color = new Color(1,0,0); //czerwony
                realtimeMyFrame.color = new Color(0.4f,1,0); //zielony
                realtimeManager.SendMessage("calculatePrize");
            } else if(reason == "rivalLeave") {
                realtimeWinOrLoseLabel.text = "game failed";
                realtimePrizeWonLabel.alpha = 0;
                realtimePrizeLabel.alpha = 0;
                realtimeMyScore.text = (score).ToString();
                realtimeRivalScore.text = "left";
                
                realtimeRivalFrame.color = new Color(1,0,0); //czerwony
                realtimeMyFrame.color = new Color(0.4f,1,0); //zielony
            }
            }
            }
        }
        /// <summary>
        /// Picks the currency word by amount: below 100 shows credits and 100 or more shows V$,
        /// e.g. 99 reads credits and 100 reads V$.
        /// </summary>
        public  virtual void realtimePrizeValue(int howMany) {
            if(howMany < 100) realtimePrizeWonLabel.text = "credits won: "; else realtimePrizeWonLabel.text = "V$ won: ";
            realtimePrizeLabel.text = howMany.ToString();
        } 
    }
