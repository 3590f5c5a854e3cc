// Stand-ins for Unity's Standard Assets image effects MotionBlur, FastBloom and Bloom: components the game switches on
// and off (enabled). Nothing is drawn here.
using UnityEngine;

/// <summary>
/// Empty: nothing is drawn, unlike the Standard Assets effects, which render in OnRenderImage.
/// </summary>
public class MotionBlur : MonoBehaviour { }
public class FastBloom : MonoBehaviour { }
public class Bloom : MonoBehaviour { }
