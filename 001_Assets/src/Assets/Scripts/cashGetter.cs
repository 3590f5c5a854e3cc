/*
 * Start copies the encrypted "cash" and "c" balances into public fields once; Render does nothing.
 */
using UnityEngine;

[System.Serializable]
public class cashGetter : MonoBehaviour {
	public int cash;
	public int credits;
	
	public virtual void Start () {
		
		
		this.cash = CryptoPlayerPrefs.GetInt("cash");
		this.credits = CryptoPlayerPrefs.GetInt("c");
	}
	
	public virtual void Render () {
	
	}
	
}
