/*
 * Shows the saved V$ with thousands commas once at Start, while the credits and player level are
 * re-read from saved prefs every frame.
 */
using UnityEngine;

// The menu widget with the player's V$, credits and level.
public class cashAndCreditsLevel : MonoBehaviour
{
	public UILabel vsLabel;
	public UILabel crLabel;
	public UILabel levelLabel;

	public void Start()
	{
		SetVS(CryptoPlayerPrefs.GetInt("cash"));
		UpdateCr();
	}

	public void Update()
	{
		UpdateCr();
	}

	public void SetVS(int vs)
	{
		vsLabel.text = "V$ " + przecinek.Dodaj(vs);
	}

	public void UpdateCr()
	{
		crLabel.text = CryptoPlayerPrefs.GetInt("c") + " credits";
		levelLabel.text = "level " + PlayerPrefs.GetInt("player_level");
	}
}
