using System.Collections;
using UnityEngine;

// Tweens there and back: SizeTween grows an object to a scale and returns it; AlphaTween shows a panel or widget at
// one alpha, holds it, and fades it to another.
public static class PingPongTween
{
	public static IEnumerator SizeTween(GameObject obiekt, float czasTam, float czasPowrot, Vector3 skalaTam, Vector3 skalaPowrot)
	{
		TweenScale.Begin(obiekt, czasTam, skalaTam);
		yield return new WaitForSeconds(czasTam);
		TweenScale.Begin(obiekt, czasPowrot, skalaPowrot);
	}

	public static IEnumerator AlphaTween(GameObject obiekt, float czasTweenu, float czasPokazu, float alphaTam, float alphaPowrot)
	{
		NGUITools.SetActive(obiekt, true);
		UIPanel panel = obiekt.GetComponent<UIPanel>();
		if (panel != null) panel.enabled = true;
		TweenAlpha.Begin(obiekt, czasTweenu, alphaTam);
		yield return new WaitForSeconds(czasTweenu + czasPokazu);
		TweenAlpha.Begin(obiekt, czasTweenu, alphaPowrot);
	}
}
