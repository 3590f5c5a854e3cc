/*
 * Posts a message picked at random from messages to Facebook, together with link and linkName; the
 * handler logs the error or dumps the result.
 */
using UnityEngine;
using Prime31;

public class facebookInvite : MonoBehaviour {

	public string link;
	public string linkName;

	public string[] messages;

	public GameObject errorPanel;
	public UILabel msgLabel;

	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject(result);
		}
	}

	void OnClick(){
		// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
		// be picked.
		Facebook.instance.postMessageWithLink(messages[Random.Range(0, messages.Length)], link, linkName, completionHandler);
	}
}
