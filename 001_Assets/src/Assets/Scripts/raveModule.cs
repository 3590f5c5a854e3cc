using UnityEngine;

// The rave module: when it is owned (CryptoPlayerPrefs "rave_module" 1), the run's light cycles through the colours
// (near_miss leaves the light alone in rave mode); Check runs at the start of a single run.
public class raveModule : MonoBehaviour
{
	public Light swiatlo;
	public float hue;

	public void Check()
	{
		enabled = CryptoPlayerPrefs.GetInt("rave_module") == 1;
	}

	public void Update()
	{
		hue = Mathf.Repeat(hue + Time.deltaTime / 2, 1);
		swiatlo.color = HSBColor.ToColor(new HSBColor(hue, 1, 1));
	}
}
