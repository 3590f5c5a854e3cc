/*
 * Holds the target-score display. setNewTarget passes targetScore to mainSteering and writes it to
 * targetScoreLabel, and reportDefeated replaces that label text. Start clears randomIds, loads ten
 * milestone values and leaves the module disabled. targetScore must be assigned before
 * setNewTarget is called.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class targetScoreModule : MonoBehaviour
{
    public GameObject targetWidget;
    public UITexture targetUITexture;
    public UILabel targetNameLabel;
    public UILabel targetScoreLabel;
    public Texture2D defaultProfilePic;
    public mainSteering mainSteering;
    public bool isEnabled;
    public int targetScore;
    public UnityScript.Lang.Array randomIds;
    public double skill;
    public float[] milestones;
    public int milestoneInterator;

    public virtual void log(string msg) => UnityEngine.Debug.Log(RuntimeServices.op_Addition("TargetModule: ", msg));

    public virtual void getNewTarget()
    {
        return;
    }

    public virtual void setNewTarget()
    {
        // mainSteering is told first, so the game logic and the label show the same number.
        this.mainSteering.setNewTarget(this.targetScore);
        this.targetScoreLabel.text = this.targetScore.ToString();
        return;
    }

    public virtual void reportDefeated()
    {
        this.targetScoreLabel.text = "Defeated!";
        return;
    }

    public virtual void Start()
    {
        this.randomIds = new UnityScript.Lang.Array();
        this.milestones = new float[10];
        // The first 10-slot array is replaced at once by this literal. It holds ten ascending
        // values from 0.25 to 25.
        this.milestones = new float[]{0.25f, 0.5f, 0.75f, 1f, 1.5f, 2f, 2.5f, 5f, 10f, 25f};
        this.isEnabled = false;
        return;
    }
}
