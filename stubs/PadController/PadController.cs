// Stand-in for NVIDIA's gamepad helper: the PadController component (on "ControllerObject") and its enums. It reads the
// host's input by each member's canonical name:
//   axes (Input.SetAxis, -1..1):  LeftStickX  LeftStickY  RightStickX  RightStickY
//   buttons (Input.Press, for one frame):  B  X  DPadUp  DPadDown  DPadLeft  DPadRight
//                                          LeftBumper  RightBumper
using UnityEngine;

public enum ControllerAnalogs
{
    LeftStickX, LeftStickY, RightStickX, RightStickY,
}

public enum ControllerButtons
{
    B, X, DPadUp, DPadDown, DPadLeft, DPadRight, LeftBumper, RightBumper,
}

public class PadController : MonoBehaviour
{
    static readonly string[] analogNames = { "LeftStickX", "LeftStickY", "RightStickX", "RightStickY" };
    static readonly string[] buttonNames = { "B", "X", "DPadUp", "DPadDown", "DPadLeft", "DPadRight", "LeftBumper", "RightBumper" };

    public static string NameOf(ControllerAnalogs a) => analogNames[(int)a];
    public static string NameOf(ControllerButtons b) => buttonNames[(int)b];

    public float getAnalog(ControllerAnalogs analog) => Mathf.Clamp(Input.GetAxis(NameOf(analog)), -1f, 1f);
    public bool isPressed(ControllerButtons button) => Input.GetButton(NameOf(button));
}
