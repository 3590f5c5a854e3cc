// Stand-in for Thinksquirrel's CameraShake (ThinksquirrelSoftware.Utilities): Shake() swings the main camera back and
// forth and puts it back; the component is added to the main camera on first use. This stand-in's own model: a shake
// is numberOfShakes swings of 10/speed seconds each, out along a random direction and back, by shakeAmount * distance
// (units) and rotationAmount * distance * 10 (degrees), each swing smaller by the factor (1 - decay); game time when
// multiplyByTimeScale, else real time.
using System.Collections.Generic;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        sealed class Run { public int swings, swing = -1; public Vector3 move, turn, dir, turnDir; public float swingTime, decay, t; public bool scaled; }
        static readonly System.Random rng = new System.Random(); // not UnityEngine.Random: the game's seeded draws stay its own
        readonly List<Run> runs = new List<Run>();
        Vector3 appliedMove;
        Quaternion appliedTurn = Quaternion.identity;

        public static void Shake() => Shake(2, Vector3.one, Vector3.one, 0.1f, 50f, 0.2f, 1f, true);
        public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed,
                                 float decay, float guiShakeModifier, bool multiplyByTimeScale)
        {
            Camera cam = Camera.main;
            if (cam == null) { Debug.Log("[CameraShake] no main camera to shake"); return; }
            var shaker = cam.GetComponent<CameraShake>() ?? cam.gameObject.AddComponent<CameraShake>();
            shaker.runs.Add(new Run { swings = numberOfShakes, move = shakeAmount * distance, turn = rotationAmount * (distance * 10f),
                                      swingTime = speed > 0f ? 10f / speed : 0.2f, decay = Mathf.Clamp01(decay), scaled = multiplyByTimeScale });
        }
        static Vector3 Direction() => new Vector3((float)rng.NextDouble() - 0.5f, (float)rng.NextDouble() - 0.5f, (float)rng.NextDouble() - 0.5f).normalized;

        void LateUpdate()
        {
            // Take back last frame's offset, then add this frame's.
            transform.localPosition -= appliedMove;
            transform.localRotation = transform.localRotation * Quaternion.Inverse(appliedTurn);
            appliedMove = Vector3.zero;
            appliedTurn = Quaternion.identity;
            foreach (var r in runs.ToArray())
            {
                r.t += r.scaled ? Time.deltaTime : Time.unscaledDeltaTime;
                int swing = (int)(r.t / r.swingTime);
                if (swing >= r.swings) { runs.Remove(r); continue; }
                if (swing != r.swing) { r.swing = swing; r.dir = Direction(); r.turnDir = Direction(); }
                float size = Mathf.Pow(1f - r.decay, swing) * Mathf.Sin(Mathf.PI * (r.t / r.swingTime - swing));
                appliedMove += Vector3.Scale(r.move, r.dir) * size;
                appliedTurn = appliedTurn * Quaternion.Euler(Vector3.Scale(r.turn, r.turnDir) * size);
            }
            transform.localPosition += appliedMove;
            transform.localRotation = transform.localRotation * appliedTurn;
        }
    }
}
