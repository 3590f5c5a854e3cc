// Stand-in for NGUI's UIButton: the button's highlight while a pointer or a gamepad's focus is over it (OnHover).
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isHovered;
    void OnHover(bool isOver) => isHovered = isOver;
}
