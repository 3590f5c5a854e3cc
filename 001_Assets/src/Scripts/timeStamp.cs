/*
 * Converts Unix timestamps in seconds to UTC DateTime values and builds countdown text against the
 * current UTC time. Each method rebuilds the date from the 1970 epoch and marks it as UTC.
 */
using UnityEngine;

public class timeStamp : MonoBehaviour 
{	
	/// <summary>
	/// Only prints the end time and returns nothing.
	/// </summary>
	public static void CalcEndTime(int timestamp)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime utcDate = System.DateTime.SpecifyKind(date, System.DateTimeKind.Utc);
		print("czas konca: "+utcDate);
	}
	
	public static string CalcTimeLeft(int timestamp)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime utcDate = System.DateTime.SpecifyKind(date, System.DateTimeKind.Utc);
		
		// A time at or before now yields closed. For example, 90061 seconds ahead gives time left:
		// 1days 1h 1mins.
		if (System.DateTime.Compare(utcDate,System.DateTime.UtcNow)<=0) return "closed";
		else 
		{
			string text = "time left: ";
			// Days appear only when at least one full day remains. Hours and minutes are the parts
			// left after whole days, not totals, and each Subtract reads UtcNow again.
			if((utcDate.Subtract(System.DateTime.UtcNow).Days)>0)text+=(utcDate.Subtract(System.DateTime.UtcNow).Days)+"days ";
			text+=(utcDate.Subtract(System.DateTime.UtcNow).Hours)+"h "+(utcDate.Subtract(System.DateTime.UtcNow).Minutes)+"mins";
			return text;
		}
		
	}
	
	public static string timeToWarStart(int timestamp)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime utcDate = System.DateTime.SpecifyKind(date, System.DateTimeKind.Utc);
		// The int timestamp is compared with fractional seconds, so even the current whole second
		// counts as past and gives the about-to-start text.
		if(!(timestamp>=TimestampNow()))
			{
				Debug.Log(utcDate+"_"+System.DateTime.UtcNow);
				return ("war about to start");
				
			}
		else
			{
				string text = "Start in: ";
				if((utcDate.Subtract(System.DateTime.UtcNow).Days)>0)text+=(utcDate.Subtract(System.DateTime.UtcNow).Days)+"days ";
			    text+=(utcDate.Subtract(System.DateTime.UtcNow).Hours)+"h "+(utcDate.Subtract(System.DateTime.UtcNow).Minutes)+"mins";
				return text;
			}
	}
	
	/// <summary>
	/// Returns seconds since the epoch as a double, including the fractional part.
	/// </summary>
	public static double TimestampNow()
	{
		System.DateTime epoch = new System.DateTime (1970, 1, 1, 0, 0, 0,System.DateTimeKind.Utc);
		return (System.DateTime.UtcNow - epoch).TotalSeconds;
	}
	
	public static System.DateTime timestampToDate(int timestamp)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime utcDate = System.DateTime.SpecifyKind(date, System.DateTimeKind.Utc);
		return utcDate;
	}
}
