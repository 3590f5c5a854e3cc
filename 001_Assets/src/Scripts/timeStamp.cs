using UnityEngine;

public class timeStamp : MonoBehaviour 
{	
	public static void CalcEndTime(int timestamp)
	{
		System.DateTime timestampzer = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime timestamp2 = System.DateTime.SpecifyKind(timestampzer, System.DateTimeKind.Utc);
		print("czas konca: "+timestamp2);
	}
	
	public static string CalcTimeLeft(int timestamp)
	{
		System.DateTime timestampzer = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime timestamp2 = System.DateTime.SpecifyKind(timestampzer, System.DateTimeKind.Utc);
		
		if (System.DateTime.Compare(timestamp2,System.DateTime.UtcNow)<=0) return "closed";
		else 
		{
			string text = "time left: ";
			if((timestamp2.Subtract(System.DateTime.UtcNow).Days)>0)text+=(timestamp2.Subtract(System.DateTime.UtcNow).Days)+"days ";
			text+=(timestamp2.Subtract(System.DateTime.UtcNow).Hours)+"h "+(timestamp2.Subtract(System.DateTime.UtcNow).Minutes)+"mins";
			return text;
		}
		
	}
	
	public static string timeToWarStart(int timestamp)
	{
		System.DateTime timestampzer = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime timestamp2 = System.DateTime.SpecifyKind(timestampzer, System.DateTimeKind.Utc);
		if(!(timestamp>=TimestampNow()))
			{
				Debug.Log(timestamp2+"_"+System.DateTime.UtcNow);
				return ("war about to start");
				
			}
		else
			{
				string text = "Start in: ";
				if((timestamp2.Subtract(System.DateTime.UtcNow).Days)>0)text+=(timestamp2.Subtract(System.DateTime.UtcNow).Days)+"days ";
			    text+=(timestamp2.Subtract(System.DateTime.UtcNow).Hours)+"h "+(timestamp2.Subtract(System.DateTime.UtcNow).Minutes)+"mins";
				return text;
			}
	}
	
	public static double TimestampNow()
	{
		System.DateTime timestampzer = new System.DateTime (1970, 1, 1, 0, 0, 0,System.DateTimeKind.Utc);
		return (System.DateTime.UtcNow - timestampzer).TotalSeconds;
	}
	
	public static System.DateTime timestampToDate(int timestamp)
	{
		System.DateTime timestampzer = new System.DateTime (1970, 1, 1, 0, 0, 0,0).AddSeconds(timestamp);
		System.DateTime timestamp2 = System.DateTime.SpecifyKind(timestampzer, System.DateTimeKind.Utc);
		return timestamp2;
	}
}
