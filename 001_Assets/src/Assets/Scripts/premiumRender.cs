/*
 * After a half-second delay, relabels the two labels when "allbought" is stored as 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class premiumRender : MonoBehaviour {

	public GameObject label1;
	public GameObject label2;

	void Start () {
				StartCoroutine(Render());
		}

	public IEnumerator Render () {
				int stan = 0;
				stan = CryptoPlayerPrefs.GetInt("allbought");
				yield return new WaitForSeconds(0.5f);

				// For any other stored value, both labels keep their text.
				if (stan == 1)
				{
						label1.GetComponent<UILabel> ().text = "premium player";
						label2.GetComponent<UILabel> ().text = "";
				}
	}
}
