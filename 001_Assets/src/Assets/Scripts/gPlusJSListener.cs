/*
 * Receives profile JSON as string messages and turns each item into a grid cell.
 * getGooglePlusProfilesCallbac stores the parsed reply and its items array, destroys earlier cells
 * and resets i. ShowItems then builds cells from i up to a limit, and fetchMore calls it again to
 * page further. id, displayNames, mordki and komorki share the index i. GetPic encodes a
 * screenshot as JPEG, posts it, and on success hands the returned link to recieveLinkToPic and
 * PublishPic on this object.
 */
using UnityEngine;
using System.Collections;
using System;
[System.Serializable]
public class gPlusJSListener : MonoBehaviour
{
	public string familyName;
	public string givenName;
	public string myId;
	public string myDisplayName;
	public string myImageUrl;
	public GameObject panel;
	public GameObject panel_b;
	public GameObject panel_c;
	public UILabel statusLabel;
	public GameObject parentCell;
	public GameObject fetchMoreCell;
	public UITexture texture;
	
	public json itemsArray;

	/// <summary>
	/// Never allocated in this class, so its length, like that of id, displayNames and komorki,
	/// must cover every index ShowItems writes.
	/// </summary>
	public string[] mordki;
	public string[] displayNames;
	public  string[] id;
	/// <summary>
	/// Count of items already turned into cells, which is also the next index ShowItems fills.
	/// </summary>
	public int i;
	
	public json @object;
	public json parsed;
	
	public GameObject[] komorki;
	public virtual void getGooglePlusUserInf (string msg)
	{
		json profile=json.fromString(msg);
		this.myId=profile.getString("id");
		json fullName=profile.getObject("name");
		this.familyName=fullName.getString("familyName");
		this.givenName=fullName.getString("givenName");
		this.myDisplayName=profile.getString("displayName");
		this.myImageUrl=profile.getObject("image").getString("url");
	}
	

	public virtual void getGooglePlusProfilesCallbac (string msg)
	{
		
		NGUITools.SetActive(this.panel,true);
		NGUITools.SetActive(this.panel_b,true);
		parsed=(json.fromString(msg));
		this.itemsArray=parsed.getArray("items");
		// Clears cells from an earlier list before i goes back to 0, so a repeated callback starts
		// from an empty grid.
		foreach(GameObject ui in komorki)
		{
			Destroy(ui);
		}
		this.i=0;
		
		// Builds up to 50 cells, or fewer if totalItems is smaller, before Reposition lays them
		// out.
		ShowItems(50);
		
		this.panel.GetComponent<UIGrid>().Reposition();
		
		TweenAlpha.Begin(this.panel,1,1);
		this.panel.GetComponent<UIPanel>().enabled = true;
		TweenAlpha.Begin(this.panel_b,1,1);
		this.panel_b.GetComponent<UIPanel>().enabled = true;
		
	}

	public virtual void PrzerobUrl (string url)
	{
		url=WWW.EscapeURL(url);
		Debug.Log(url);
		this.myImageUrl=url;
	}
	

	/// <summary>
	/// Downloads the image at url and sets it as the mainTexture of obrazek's UITexture once the
	/// request finishes.
	/// </summary>
	public virtual IEnumerator  WezObrazek (string url, GameObject obrazek)
	{
		WWW www=new WWW(url);
		yield return www;
		obrazek.GetComponent<UITexture>().mainTexture= www.texture;
	}

	public virtual IEnumerator  GetPic (Texture2D screenshot)
	{
		this.panel_c.GetComponent<UIPanel>().enabled = true;
		this.panel_c.GetComponent<UIPanel>().alpha = 1;
		this.statusLabel.text="Uploading...";
		// Polls isDone once a frame until encoding has finished.
		JPGEncoder encoder= new JPGEncoder(screenshot, 80f);
		while (!encoder.isDone) yield return null;
		byte[] bytes=encoder.GetBytes();
		string ciong=Convert.ToBase64String(bytes);
		string url="http://uploads.example/store_picture.php";
		WWWForm form= new WWWForm();
		form.AddField("bd",ciong);
		// A random number below 10000000 joined to the device id by an underscore, for example
		// 4821_ followed by the id.
		form.AddField("un",UnityEngine.Random.Range(0,10000000)+"_"+SystemInfo.deviceUniqueIdentifier);
		form.AddField("e","jpg");
		form.AddField("c","YOUR_UPLOAD_KEY");
		WWW w= new WWW(url,form);
		yield return w;
		// Both a request error and a reply whose result is not OK show "fail!" for two seconds and
		// then hide the panel.
		if(!String.IsNullOrEmpty(w.error)) 
		{
			print(w.error);
			this.statusLabel.text="fail!";
			yield return StartCoroutine(WaitInTimescaleZero(2));
			this.panel_c.GetComponent<UIPanel>().enabled = false;
			this.panel_c.GetComponent<UIPanel>().alpha = 0;
		}
		else{
			print(w.text);
			json reply=json.fromString(w.text);
			if(reply.getString("result")=="OK")
			{
				string link=reply.getString("link");
				this.statusLabel.text="Uploaded!";
				yield return StartCoroutine(WaitInTimescaleZero(2));
				this.panel_c.GetComponent<UIPanel>().enabled = false;
				this.panel_c.GetComponent<UIPanel>().alpha = 0;
				// The link is sent before PublishPic, so it has already been received when
				// PublishPic runs.
				this.gameObject.SendMessage("recieveLinkToPic",link);
				this.gameObject.SendMessage("PublishPic");
			}else{
				this.statusLabel.text="fail!";
				yield return StartCoroutine(WaitInTimescaleZero(2));
				this.panel_c.GetComponent<UIPanel>().enabled = false;
				this.panel_c.GetComponent<UIPanel>().alpha = 0;
			}
			
		}
		
		
	}

	/// <summary>
	/// Uses wall-clock DateTime instead of scaled time, so the pause still ends when Time.timeScale
	/// is 0.
	/// </summary>
	public virtual IEnumerator  WaitInTimescaleZero (float time)
	{
		DateTime timeToShowNextElement=DateTime.Now.AddSeconds(time);
		
		while (DateTime.Now < timeToShowNextElement)
		{
			yield return null;
		}
		
	}

	/// <summary>
	/// Creates cells for indices i through to-1, with to capped at totalItems, then appends a new
	/// zfetchMore cell. Example: totalItems 120, i 100 and to 150 give cells 100 through 119.
	/// </summary>
	public virtual void ShowItems (int to)
	{
		// Removes the previous fetch-more cell so that only one exists.
		Destroy(GameObject.Find("zfetchMore"));
		if(to>this.parsed.getNumber("totalItems"))
		{
			to=(int)this.parsed.getNumber("totalItems");
		}
		// Returns with nothing new to show, after the old fetch-more cell is gone, so none is
		// added past the last item.
		if(i==to)
		{
			return;
		}
		
		while(to>this.i)
		{
			this.@object=this.itemsArray.getObject(this.i);
			this.id[this.i]=this.@object.getString("id");
			this.displayNames[this.i]=this.@object.getString("displayName");
			this.mordki[this.i]=this.@object.getObject("image").getString("url");
			
			GameObject cell=(GameObject) Instantiate(parentCell,transform.position,Quaternion.identity);
			this.komorki[this.i]=cell;
			cell.transform.parent=this.panel.transform;
			cell.transform.localScale=new Vector3(1,1,1);
			cell.transform.localPosition=new Vector3(1,1,1);
			// The friendName child gets the label text and share data. Every other transform gets
			// a WezObrazek download of this item's picture, which needs a UITexture on it.
			Component[] dzieci=cell.GetComponentsInChildren(typeof(Transform));
			foreach(Transform ui in dzieci)
			{
				if(ui.gameObject.name=="friendName")
				{
					ui.gameObject.GetComponent<UILabel>().text=displayNames[this.i];
					ui.gameObject.GetComponent<gPlusClickToShare>().id=id[this.i];
					ui.gameObject.GetComponent<gPlusClickToShare>().displayName=displayNames[this.i];
					continue;
				}
				
				
				StartCoroutine(WezObrazek(mordki[this.i],ui.gameObject));
			}
			this.i=this.i+1;
		}
		
		// Parented after the item cells and named zfetchMore so that the next ShowItems call can
		// find and replace it.
		GameObject fetchMore=(GameObject) Instantiate(fetchMoreCell,transform.position,Quaternion.identity);
		fetchMore.name="zfetchMore";
		fetchMore.transform.parent=this.panel.transform;
		fetchMore.transform.localScale=new Vector3(1,1,1);
		fetchMore.transform.localPosition=new Vector3(1,1,1);
	}

	public virtual void Main ()
	{
		
	}
	
}
