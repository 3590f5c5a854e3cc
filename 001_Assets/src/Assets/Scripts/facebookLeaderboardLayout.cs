/*
 * Builds up to five leaderboard rows from a JSON string whose "data" array holds objects with a
 * score and a user name and id. It instantiates the cell prefab under panel and fills each row's
 * labels by child name. Clean destroys earlier rows, and isLoaded is set after a build so that
 * later calls skip the clean and wait.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class facebookLeaderboardLayout : MonoBehaviour
{


	public json records;
	public GameObject cell;
	public GameObject panel;
	public loadingCircle loading;
	public bool isLoaded;
	public IEnumerator CreateLeaderboardGUI(string info)
	{
		// Destroy is deferred to the end of the frame, so the 0.2 s wait lets old rows go before
		// new ones are added.
		if ( isLoaded == false )
		{
			Clean();
			yield return new WaitForSeconds(0.2f);
		}		
		if ( info != null )
		{
			Component[] children = panel.GetComponentsInChildren(typeof(Transform));
			// GetComponentsInChildren includes panel's own Transform, so rows are built only when
			// panel has at least one child.
			if ( children.Length > 1 )
			{
				NGUITools.SetActive(panel, true);				
				json jsonbuffor = json.fromString(info);
				records = jsonbuffor.getArray("data");				
				int r = 0;
				int howMany = 5;
				Debug.Log( String.Concat("facebook leaderboard: ", info) );
				// The row count is capped by the record count: 8 records give 5 rows, 3 give 3.
				if (howMany > records.length()) howMany = records.length();
				Debug.Log( String.Concat("facebook mordy do zrenenderowania: ", howMany) );
				for( r = 0; r < howMany; r++ )
				{					
					GameObject instance = (GameObject) Instantiate(cell, Vector3.zero, Quaternion.identity);
					instance.transform.parent = panel.transform;
					// Rows sit 60 units apart: row 0 at y 120, row 4 at y -120.
					instance.transform.localPosition = new Vector3(480, 120 - r*60, -10);
					instance.transform.localScale = new Vector3(1, 1, 1);
					json recordBuffor = records.getObject(r);
					Debug.Log( String.Concat("facebook leaderboard obiekt nr.", r, ": ", recordBuffor.stringify()) );
					int score = (int)recordBuffor.getNumber("score");
					Debug.Log( String.Concat("facebook score: ", score.ToString()) );
					json user = recordBuffor.getObject("user");
					string name = user.getString("name");
					Debug.Log( String.Concat("facebook name: ", name.ToString()) );
					string id = user.getString("id");
					Component[] anychildren = instance.GetComponentsInChildren(typeof(Transform));
					foreach (Component child in anychildren)
					{
						// Only the first word of the name is shown, so "Ann Lee" becomes "Ann".
						// The pic child is renamed to the user id.
						if ( ((Transform) child).gameObject.name == "pos" )
						{
							((UILabel) ((Transform) child).gameObject.GetComponent(typeof(UILabel))).text = String.Concat((r + 1).ToString(), ".");
						}
						else if ( ((Transform) child).gameObject.name == "name" )
						{
							((UILabel) ((Transform) child).gameObject.GetComponent(typeof(UILabel))).text = name.IndexOf(" ") >= 0 ? name.Substring(0, name.IndexOf(" ")) : name;	
						}
						else if ( ((Transform) child).gameObject.name == "pic" )
						{
							((Transform) child).gameObject.name = id;	
						}
						else if ( ((Transform) child).gameObject.name == "score" )
						{
							((UILabel) ((Transform) child).gameObject.GetComponent(typeof(UILabel))).text = przecinek.Dodaj(score);
						}
					}
					Debug.Log( String.Concat("facebook leaderboard obiekt nr.", r, " stworzony pomyslnie") );
				}
				Debug.Log("facebook leaderboard end");
				loading.Stop();
				isLoaded = true;
			}
		}
	}

	public void Hide()
	{
		TweenAlpha.Begin(panel, 0.5f, 0);
	}
	/// <summary>
	/// Matches the prefab name and the "(Clone)" name Unity gives instantiated copies.
	/// </summary>
	public void Clean()
	{
		Component[] children = panel.GetComponentsInChildren(typeof(Transform));
		foreach (Component children_ in children)
		{
			if ( ((Transform) children_).gameObject.name == "fbcell" )
				Destroy(((Transform) children_).gameObject);		
			else if ( ((Transform) children_).gameObject.name == "fbcell(Clone)" )
				Destroy(((Transform) children_).gameObject);		
		}
	}
}
