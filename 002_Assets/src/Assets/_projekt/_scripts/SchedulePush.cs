/*
 * Schedules a local Android notification for an absolute Unix time by turning that time into
 * seconds from now.
 */
using System;
using UnityEngine;

public class SchedulePush : MonoBehaviour {
	public string title;
	public string subtitle;
	public string tickerText;
	public string extraData;
	
	void Schedule (int timestamp) {
		// Example: timestamp 1000 at current time 940.7 truncates to 940, giving a delay of 60
		// seconds.
		EtceteraAndroid.scheduleNotification (timestamp - (long)GetUnixTime(), title, subtitle, tickerText, extraData, -1);
	}
	double GetUnixTime ()
	{
	    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	    return (DateTime.UtcNow - epoch).TotalSeconds;
	} 
}
