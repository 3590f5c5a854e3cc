using System.Collections;
using UnityEngine;

// Counts the upgrades whose next level the saved V$ can pay for (each upgradesFramework's costs and pref) and shows
// the count on mainSteering's "new upgrade" badges.
public class calculateUpgrades : MonoBehaviour
{
	public mainSteering mainSteering;
	public upgradesFramework[] upgrades;

	public IEnumerator GetAndSet()
	{
		yield return null;
		int cash = CryptoPlayerPrefs.GetInt("cash");
		int count = 0;
		foreach (upgradesFramework upgrade in upgrades)
		{
			int level = CryptoPlayerPrefs.GetInt(upgrade.upgradePrefName);
			if (level < 15 && upgrade.costs[level] <= cash) count++;
		}
		mainSteering.upgrcount.text = count.ToString();
		mainSteering.upgrcount2.text = count.ToString();
		mainSteering.newupgrade.alpha = count > 0 ? 1 : 0;
		mainSteering.newupgrade2.alpha = count > 0 ? 1 : 0;
	}
}
