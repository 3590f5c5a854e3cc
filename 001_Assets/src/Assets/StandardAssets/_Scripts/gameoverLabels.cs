/*
 * Drives the game-over summary. PassParameters stores the run's counts and activates the panels
 * while they are still invisible. Render, run as a coroutine, fades the panel in and counts each
 * stat up row by row with ticking sounds, then fades it out and reveals the share tools. Przestan
 * clears the ticking flag, hides both panels and calls ReSetup, which zeroes the counters and
 * reads the rank title from levelSystem. DodajExp and FloatIter animate progressBar toward
 * experienceUp as a fraction of the current level cap.
 */
using System;

[Serializable]
public class gameoverLabels : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Total seconds one row's count-up takes, split evenly across its steps by Iteruj; also how
	/// long a zero row is held.
	/// </summary>
	public float czasPetli;
	/// <summary>
	/// Pause in seconds after each row before the next MoveDown.
	/// </summary>
	public float czasOdstepu;
	/// <summary>
	/// Vertical distance per MoveDown unit; the row index multiplies it.
	/// </summary>
	public float yStep;
	/// <summary>
	/// Base tween duration: Render fades in over twice this and out over eight times this.
	/// </summary>
	public float moveCzas;
	public float volume;
	public float pitch;
	public UnityEngine.GameObject controller;
	public UnityEngine.GameObject panel;

	public UILabel nearMissCount;
	public UILabel bonusesCount;
	public UILabel eventCount;
	public UILabel agresivenessCount;
	public UILabel highspeedCount;

	public UnityEngine.AudioClip tickingSound;
	public int near_misses;
	public int events;
	public int bonuses;
	public float agressive;
	public float highspeedPoints;
	/// <summary>
	/// 1 while a summary is live; Zagraj only ticks when it is 1, so Przestan setting 0 silences
	/// counters still running.
	/// </summary>
	public int inProgress;
	public UnityEngine.GameObject rankNameLabel;
	public UnityEngine.GameObject rankLevel;
	public UISlider progressBar;
	public UILabel untilLevelUp;
	/// <summary>
	/// Experience gained this run; DodajExp divides it by the current level cap to get the bar's
	/// target fill.
	/// </summary>
	public int experienceUp;
	/// <summary>
	/// Subtracted from current_level in FloatIter to pick the cap of the level the bar is filling.
	/// </summary>
	public int levelUpsCount;
	public string rankName;
	public levelSystem levelSystem;
	public UnityEngine.AudioClip levelUpSound;
	public UnityEngine.GameObject shareTools;
	/// <summary>
	/// Set by ReadyForShare and cleared by ReSetup.
	/// </summary>
	public bool rdyForShare;
	public mainSteering mainSteering;


	public gameoverLabels() {}

		public void Start()
        {
		}

		/// <summary>
		/// Returns the summary to its idle, hidden state and clears every counter, ready for the
		/// next PassParameters.
		/// </summary>
		public void ReSetup()
		{
				NGUITools.SetActive(panel, false);
				NGUITools.SetActive(shareTools, false);

				this.rdyForShare = false;
				((UIPanel)this.panel.GetComponent(typeof(UIPanel))).alpha = 0f;
				((UIPanel)this.panel.GetComponent(typeof(UIPanel))).enabled = false;
				((UIPanel)this.panel.GetComponent(typeof(UIPanel))).alpha = 0f;
				((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).alpha = 0f;
				((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).enabled = false;
				((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).alpha = 0f;
				// Puts the rows back at the origin so the next Render's MoveDown offsets start
				// from the same place.
				this.controller.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
				this.near_misses = 0;
				this.events = 0;
				this.bonuses = 0;
				this.agressive = 0;
				this.highspeedPoints = 0;
				this.experienceUp = 0;
				this.levelUpsCount = 0;
				// Uses current_level as an index into titles, so it must be within that array's
				// range.
				this.rankName = this.levelSystem.titles[this.levelSystem.current_level];
		}


		/// <summary>
		/// Activates both panels but keeps their alpha at 0 so Render can fade the panel in;
		/// setting inProgress enables ticking.
		/// </summary>
		public void PassParameters(int nears, int @event, int bonus, float agr, float highspeed)
		{
				NGUITools.SetActive(panel, true);
				NGUITools.SetActive(shareTools, true);

				this.inProgress = 1;
				this.near_misses = nears;
				this.events = @event;
				this.bonuses = bonus;
				this.agressive = agr;
				((UIPanel)this.panel.GetComponent(typeof(UIPanel))).alpha = 0f;
				((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).alpha = 0f;
				this.highspeedPoints = highspeed;
		}

	public System.Collections.IEnumerator FloatIter(float from, float to, float time, float step){
		// Wait per step is time divided by the step count; from 0.2 to 0.7 with step 0.02 gives 25
		// steps, each waiting time/25.
		float deltaTime = time / ((to - from) / step);
		// Ends once from reaches or passes to, so the last step can overshoot the target by less
		// than one step.
		while(from < to) {
			from += step;
			this.progressBar.sliderValue = from;
			// Remaining distance is cap minus fraction times cap; with a cap of 1000 and from at
			// 0.4 it shows 600.
			this.untilLevelUp.text = this.levelSystem.levelCaps[this.levelSystem.current_level - this.levelUpsCount] - from * this.levelSystem.levelCaps[this.levelSystem.current_level - this.levelUpsCount] + " meters until level up";
			yield return new UnityEngine.WaitForSeconds(deltaTime);
		}
		// The final text uses the exact experienceUp instead of the stepped fraction, so any
		// overshoot does not show.
		this.untilLevelUp.text = this.levelSystem.levelCaps[this.levelSystem.current_level - this.levelUpsCount] - this.experienceUp + " meters until level up";
	} //floatiter

	public System.Collections.IEnumerator DodajExp()
        {
                // Target fill is a fraction of the cap: 300 experience with a 1000 cap gives 0.3.
                float to = (float)this.experienceUp / this.levelSystem.levelCaps[this.levelSystem.current_level];
                UnityEngine.MonoBehaviour.print("bez level upa, az dp: " + to);
		// Splits the distance into 25 equal steps; if the target is not above the current value,
		// FloatIter's loop body never runs.
		float step = (to - this.progressBar.sliderValue) / 25f;
                yield return this.StartCoroutine_Auto(this.FloatIter(this.progressBar.sliderValue, to, this.moveCzas, step));
        }

        public System.Collections.IEnumerator Render()
        {
                ((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).alpha = 0f;
                ((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).enabled = false;

                ((UIPanel)this.panel.GetComponent(typeof(UIPanel))).enabled = true;

                this.nearMissCount.text = "near misses: 0";

                // Fades in over two moveCzas, then waits three so the fade finishes before
                // counting starts.
                TweenAlpha.Begin(this.panel, this.moveCzas * 2f, 1f);
                yield return new UnityEngine.WaitForSeconds(this.moveCzas * 3f);
                this.controller.transform.localPosition = new UnityEngine.Vector3(0, -1, 0);

                // A zero row skips Iteruj, whose wait per count divides by the count, and just
                // holds fixed text for czasPetli.
                if(this.near_misses == 0) {
                        this.nearMissCount.text = "near misses: 0";
                        yield return new UnityEngine.WaitForSeconds(this.czasPetli);
                }
                else
                {
                        yield return this.StartCoroutine_Auto(this.Iteruj(this.near_misses, this.nearMissCount, "Near misses: "));
                }

                yield return new UnityEngine.WaitForSeconds(this.czasOdstepu);

                // Each MoveDown is relative to the controller's position when it is called, with
                // the row index scaling the offset.
                this.MoveDown(1);
                if(this.events == 0) {
                        this.eventCount.text = "events: 0";
                        yield return new UnityEngine.WaitForSeconds(this.czasPetli);
                }
                else
                {
                        yield return this.StartCoroutine_Auto(this.Iteruj(this.events, this.eventCount, "Events: "));
                }

                yield return new UnityEngine.WaitForSeconds(this.czasOdstepu);

                this.MoveDown(2);
                if(this.bonuses == 0) {
                        this.bonusesCount.text = "bonuses: 0";
                        yield return new UnityEngine.WaitForSeconds(this.czasPetli);
                }
                else
                {
                        yield return this.StartCoroutine_Auto(this.Iteruj(this.bonuses, this.bonusesCount, "Bonuses: "));
                }

                yield return new UnityEngine.WaitForSeconds(this.czasOdstepu);

		this.MoveDown(3);
                if(this.agressive == 0) {
                        this.agresivenessCount.text = "Passive in 100%";
                        yield return new UnityEngine.WaitForSeconds(this.czasPetli);
                }
                else
                {
                        // Dividing by 24 gives 24 equal increments; for example, 48 counts up in
                        // steps of 2.
                        yield return this.StartCoroutine_Auto(this.Iteruj(this.agressive, this.agressive / 24, this.agresivenessCount, "Agressive in ", "%"));
                }

		yield return new UnityEngine.WaitForSeconds(this.czasOdstepu);

		this.MoveDown(4);
                if(this.highspeedPoints == 0) {
                        this.highspeedCount.text = "Highspeed points: 0";
                        yield return new UnityEngine.WaitForSeconds(this.czasPetli);
                }
                else
                {
                        // Dividing by 27 gives 27 increments; the null suffix adds no unit after
                        // the number.
                        yield return this.StartCoroutine_Auto(this.Iteruj(this.highspeedPoints, this.highspeedPoints / 27, this.highspeedCount, "High speed Points: ", null));
                }

		yield return new UnityEngine.WaitForSeconds(czasOdstepu);
                // Fades out over eight moveCzas and waits the same time before disabling the
                // panel.
                TweenAlpha.Begin(this.panel, this.moveCzas * 8, 0);
                yield return new UnityEngine.WaitForSeconds(this.moveCzas * 8);

                ((UIPanel)this.panel.GetComponent(typeof(UIPanel))).enabled = false;
                ((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).enabled = true;

                // The share tools appear only after the summary panel is disabled.
                TweenAlpha.Begin(this.shareTools, 0.5f, 1);
        }

	public void ReadyForShare(){
		this.rdyForShare = true;
	}

        /// <summary>
        /// Counts one by one, waiting czasPetli/to per count; with czasPetli 2 and to 10, each
        /// count waits 0.2 s.
        /// </summary>
        public System.Collections.IEnumerator Iteruj(int to, UILabel label, string prefix)
        {
                float deltaTime = this.czasPetli / to;
                UnityEngine.MonoBehaviour.print(deltaTime);

                int i = 0;
                while(i < to) {
                        i++;
                        label.text = prefix + i;
                        yield return new UnityEngine.WaitForSeconds(deltaTime);
                        // Above 20 counts, ticks sound only on even counts; for example, 30 counts
                        // give 15 ticks.
                        if(to > 20) {
                                if(i % 2 == 0) {
                                        this.Zagraj();
                                }
                        }
                        else
                        {
                                this.Zagraj();
                        }
                }
        }

        public System.Collections.IEnumerator Iteruj(float to, float step, UILabel label, string prefix, string suffix)
        {
                // Combined with the step*deltaTime wait, each step waits step*czasPetli/to, so the
                // whole count still lasts about czasPetli.
                float deltaTime = this.czasPetli / to;

                float from = 0;
                int iterator = 0;

                while(from < to) {
                        from += step;
                        iterator++;
                        // Two decimal places, because the float steps rarely land on whole
                        // numbers.
                        label.text = prefix + from.ToString("f2");
                        if(suffix != null) {
                                label.text = label.text + suffix;
                        }
                        yield return new UnityEngine.WaitForSeconds(step * deltaTime);
                        // to/step is the step count; Render passes to/24 and to/27, giving more
                        // than 20 steps, so it ticks every second step.
                        if(to / step <= 20) {
                                this.Zagraj();
                        }
                        else
                        {
                                if(iterator % 2 == 0) {
                                        this.Zagraj();
                                }
                        }
                }
        }

        public void AddExpVisual(int from, int to)
        {
        }

        public void MoveDown(int step)
        {
                // Tweens to the current world position offset on y by yStep times step, over
                // moveCzas.
                TweenPosition.Begin(this.controller, this.moveCzas, this.controller.transform.position + new UnityEngine.Vector3(0, this.yStep * step, 0));
        }

        public void Zagraj()
        {
                if(this.inProgress == 1) {
                        NGUITools.PlaySound(this.tickingSound, this.volume, this.pitch);
                }
        }

        /// <summary>
        /// Aborts the summary: it clears inProgress first so no more ticks play, stops Render by
        /// name, hides both panels, then resets.
        /// </summary>
        public void Przestan()
        {
		this.inProgress = 0;
                this.StopCoroutine("Render");

                ((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).alpha = 0f;
                ((UIPanel)this.shareTools.GetComponent(typeof(UIPanel))).enabled = false;

                ((UIPanel)this.panel.GetComponent(typeof(UIPanel))).enabled = false;
                ((UIPanel)this.panel.GetComponent(typeof(UIPanel))).alpha = 0f;

                this.ReSetup();
        }

        public void Main()
        {
        }

}
