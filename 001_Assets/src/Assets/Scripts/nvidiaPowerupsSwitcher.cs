/*
 * Decides once at start whether the special event is on. It is on when the current UTC time lies
 * strictly inside a fixed window, or when the CryptoPlayerPrefs value nvidia_event is 667. When
 * on, it sets the matching flag on the scene's mainSteering, shows the sponsored object and
 * deactivates every cell.
 */
using System;
using UnityEngine;

[Serializable]
public class nvidiaPowerupsSwitcher : MonoBehaviour
{
    public bool nvidia_event;
    public GameObject[] cells;
    public GameObject nvidiaSponsoredGameObject;

    public virtual void Start()
    {
        DateTime a = new DateTime(2014, 9, 26, 17, 0, 0, 0, DateTimeKind.Utc);
        DateTime b = new DateTime(2014, 9, 28, 16, 59, 59, 0, DateTimeKind.Utc);
        // Both comparisons are strict, so the exact start and end instants fall outside the
        // window.
        if ((DateTime.UtcNow > a && b > DateTime.UtcNow))
        {
            this.nvidia_event = true;
        }

        // This check can switch the event on outside the time window, but it never switches it
        // off.
        if ((CryptoPlayerPrefs.GetInt("nvidia_event") == 667))
        {
            this.nvidia_event = true;
        }

        if ((this.nvidia_event))
        {
            ((mainSteering)UnityEngine.Object.FindObjectOfType(typeof(mainSteering))).nvidia_event = true;
            NGUITools.SetActive(this.nvidiaSponsoredGameObject, true);
            int index = 0;
            GameObject[] cells = this.cells;
            for (int count = cells.Length; index < count; index++)
            {
                GameObject cell = cells[index];
                NGUITools.SetActive(cell, false);
            }
        }
    }
}
