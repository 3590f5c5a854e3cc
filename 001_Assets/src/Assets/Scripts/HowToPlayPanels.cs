/*
 * Pages through a row of how-to-play category panels with the left and right arrow keys or two
 * gamepad horizontal axes. Input is read only while escapeHW.activePanel is 10. Each axis fires
 * one step per push, using a latch that resets inside a dead zone. selectButton keeps the index
 * inside the array, fades the new panel in at once, and starts a coroutine that fades the old one
 * out. That coroutine disables the old panel's UIPanel after half a second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HowToPlayPanels : MonoBehaviour
{
    public escapeHW escapeHW;
    public GameObject[] categories;
    public int activePanelIndex;
    public bool isConsole;
    public bool isDebug;
    /// <summary>
    /// Latches for the shieldHorizontal and 2ndAxisHorizontal axes. Each is true from the frame its
    /// axis reaches ±0.5 until the axis returns inside ±0.1.
    /// </summary>
    public bool firstReachedX;
    public bool secondReachedX;

    public virtual void Start()
    {
        // Any connected joystick name marks the run as console. Otherwise isDebug is cleared only
        // on Android and is left as set in the Inspector elsewhere.
        if ((Input.GetJoystickNames().Length > 0))
        {
            this.isDebug = false;
            this.isConsole = true;
        }
        else
        {
            this.isConsole = false;
            if ((Application.platform == RuntimePlatform.Android))
            {
                this.isDebug = false;
            }

        }
    }

    public virtual void selectButton(Direction dir)
    {
        int previousIndex = this.activePanelIndex;
        // Every direction other than left, including up and down, moves right. The index is
        // clamped, so with 3 categories, right at index 2 stays at 2 and nothing is shown or
        // hidden.
        if ((dir != Direction.left))
        {
            if ((this.activePanelIndex < this.categories.Length - 1))
            {
                this.activePanelIndex++;
            }

        }
        else
        {
            if ((this.activePanelIndex > 0))
            {
                this.activePanelIndex--;
            }

        }

        // Show runs before Hide is started so the new panel's UIPanel is enabled while the old one
        // is still fading.
        if ((previousIndex != this.activePanelIndex))
        {
            UnityEngine.Debug.Log("category changed");
            this.Show(this.categories[this.activePanelIndex]);
            this.StartCoroutine(this.Hide(this.categories[previousIndex]));
        }
    }

    public virtual IEnumerator Hide(GameObject go)
    {
        TweenAlpha.Begin(go, 0.5f, 0f);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Skips disabling when the player has paged back to this panel during the half-second
        // fade, so a re-shown panel keeps its UIPanel enabled.
        if ((go != this.categories[this.activePanelIndex]))
        {
            (go.GetComponent(typeof(UIPanel)) as UIPanel).enabled = false;
        }
    }

    public virtual void Show(GameObject go)
    {
        (go.GetComponent(typeof(UIPanel)) as UIPanel).enabled = true;
        TweenAlpha.Begin(go, 0.5f, 1f);
    }

    public virtual void Update()
    {
        if ((this.escapeHW.activePanel == 10))
        {
            // Fires one step on crossing 0.5 and then waits. A value between 0.1 and 0.5 neither
            // fires nor releases the latch, so the stick must come back near centre before the
            // next step.
            if ((Input.GetAxis("shieldHorizontal") >= 0.5f && !this.firstReachedX))
            {
                this.firstReachedX = true;
                this.selectButton(Direction.right);
            }
            else
            {
                if ((Input.GetAxis("shieldHorizontal") <= -0.5f && !this.firstReachedX))
                {
                    this.firstReachedX = true;
                    this.selectButton(Direction.left);
                }
                else
                {
                    if ((Input.GetAxis("shieldHorizontal") > -0.1f && Input.GetAxis("shieldHorizontal") < 0.1f))
                    {
                        this.firstReachedX = false;
                    }

                }

            }

            if ((Input.GetAxis("2ndAxisHorizontal") >= 0.5f && !this.secondReachedX))
            {
                this.secondReachedX = true;
                this.selectButton(Direction.right);
            }
            else
            {
                if ((Input.GetAxis("2ndAxisHorizontal") <= -0.5f && !this.secondReachedX))
                {
                    this.secondReachedX = true;
                    this.selectButton(Direction.left);
                }
                else
                {
                    if ((Input.GetAxis("2ndAxisHorizontal") > -0.1f && Input.GetAxis("2ndAxisHorizontal") < 0.1f))
                    {
                        this.secondReachedX = false;
                    }

                }

            }

            // Key-up rather than key-down, so holding an arrow moves only one panel, on release.
            if ((Input.GetKeyUp(KeyCode.LeftArrow)))
            {
                this.selectButton(Direction.left);
            }

            if ((Input.GetKeyUp(KeyCode.RightArrow)))
            {
                this.selectButton(Direction.right);
            }

        }
    }
}

[Serializable]
public enum Direction
{
    up,
    down,
    left,
    right
}
