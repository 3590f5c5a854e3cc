/*
 * On click, builds a tracking URL from the device id and campaign values, then picks a share
 * message by a random index.
 */
using UnityEngine;
[System.Serializable]
public class gPlusServicesShare : MonoBehaviour
{
	
	public virtual void OnClick ()
	{
		
		string shareMsg=null;
		string s=null;
		
		s="http://prod.dataspin.io/iu.php?a=YOUR_DATASPIN_APP_ID&d=";
		s=s+SystemInfo.deviceUniqueIdentifier;
		s=s+"&c="+ "YOUR_DATASPIN_CAMPAIGN_ID";
		s=s+"&p="+ "a";

		
		
		
		int los =Random.Range(0,2);
		if(los==0)
		{
			shareMsg="Just played Voxel Rush. Awesome! Check it out. #voxelrush";
		}
		else if(los==1)
		{
			shareMsg ="Wow! Rush indeed! A must-play game! #voxelrush";
		}else{
			shareMsg ="Had loads of fun playing this! Awesome game! #voxelrush";
		}
		
	}

	public virtual void Main ()
	{
		
	}
	
}
