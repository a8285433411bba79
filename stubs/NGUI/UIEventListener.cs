// Stand-in for NGUI's UIEventListener: passes the OnClick, OnHover and OnPress messages its object
// receives to the delegates other scripts registered, with the object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;

    private void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    private void OnHover(bool isOver)
    {
        if (onHover != null)
            onHover(gameObject, isOver);
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null)
            onPress(gameObject, isPressed);
    }
}
