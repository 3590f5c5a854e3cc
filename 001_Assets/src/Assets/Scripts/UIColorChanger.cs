/*
 * Recolors a set of transforms by setting the color of a label or sprite on each one. Black and
 * White apply a fixed color. Tween makes Lerp run every 0.485 seconds, and each run gives all of
 * them the same random vivid color. StopTween and White stop those runs. Every method works over
 * the shared components array.
 */
using System;
using UnityEngine;

[Serializable]
public class UIColorChanger : MonoBehaviour
{
    public virtual void Black()
    {
        // The label is checked first, so an object that has both components only gets its label
        // recolored, and an object with neither is skipped.
        foreach (Transform ui in components)
        {
            if (ui.gameObject.GetComponent(typeof(UILabel)) != null)
            {
                try
                {
                    ((UILabel) ui.gameObject.GetComponent(typeof(UILabel))).color = Color.black;
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.Message);
                }
            }
            else if (ui.gameObject.GetComponent(typeof(UISprite)) != null)
            {
                try
                {
                    ((UISprite) ui.gameObject.GetComponent(typeof(UISprite))).color = Color.black;
                }
                catch (Exception exception2)
                {
                    Debug.Log(exception2.Message);
                }
            }
        }
    }

    public virtual void White()
    {
        // Pending Lerp runs are cancelled first, because otherwise the next tick would replace the
        // white with a random color.
        CancelInvoke("Lerp");
        CancelInvoke("Lerp");
        foreach (Transform ui in components)
        {
            if (ui.gameObject.GetComponent(typeof(UILabel)) != null)
            {
                try
                {
                    ((UILabel) ui.gameObject.GetComponent(typeof(UILabel))).color = Color.white;
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.Message);
                }
            }
            else if (ui.gameObject.GetComponent(typeof(UISprite)) != null)
            {
                try
                {
                    ((UISprite) ui.gameObject.GetComponent(typeof(UISprite))).color = Color.white;
                }
                catch (Exception exception2)
                {
                    Debug.Log(exception2.Message);
                }
            }
        }
    }

    public virtual void Tween()
    {
        // The first run comes after 0.485 seconds. Calling Tween again adds another repeating
        // invoke, and CancelInvoke with this name removes all of them.
        InvokeRepeating("Lerp", 0.485f, 0.485f);
    }

    public virtual void StopTween()
    {
        CancelInvoke("Lerp");
        CancelInvoke("Lerp");
    }

    public virtual void Lerp()
    {
        // The hue is random in the range 0 to 1, while saturation and brightness stay at 1, so
        // every color is fully saturated and bright.
        HSBColor hsb = new HSBColor(UnityEngine.Random.Range(0f, 1f), 1, 1);
        Color col = HSBColor.ToColor(hsb);
        foreach (Transform ui in components)
        {
            if (ui.gameObject.GetComponent(typeof(UILabel)) != null)
            {
                ((UILabel) ui.gameObject.GetComponent(typeof(UILabel))).color = col;
            }
            else if (ui.gameObject.GetComponent(typeof(UISprite)) != null)
            {
                ((UISprite) ui.gameObject.GetComponent(typeof(UISprite))).color = col;
            }
        }
    }

    public virtual void Main() { }

    /// <summary>
    /// This array is shared by every recoloring method, and if it is empty each of them does
    /// nothing.
    /// </summary>
    public Transform[] components;
}
