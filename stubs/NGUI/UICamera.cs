// Stand-in for NGUI's UICamera: the component that turns the pointer into messages (OnHover,
// OnPress, OnClick, OnDrag...) sent to the object under it. Here the host's input arrives through
// NGUIStandIn, which fills the touch state below as a real click or drag would; the game reads it
// (which button, what is hovered, the object under the touch) and can be told of every click
// through the static onClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public enum ControlScheme
    {
        Mouse,
        Touch,
        Controller,
    }

    /// <summary>A pointer's state: the object it is over.</summary>
    public class MouseOrTouch
    {
        public GameObject last;
    }

    /// <summary>The layers this camera sends events to.</summary>
    public LayerMask eventReceiverMask = new LayerMask { value = -1 };

    /// <summary>The touch being processed: -1 left, -2 right, -3 middle mouse button.</summary>
    public static int currentTouchID = -100;

    /// <summary>The pointer being processed; null outside of an event.</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>Called on every click, before the clicked object hears OnClick.</summary>
    public static VoidDelegate onClick;

    private static GameObject mHover;
    private static ControlScheme mScheme = ControlScheme.Mouse;

    /// <summary>The object under the pointer.</summary>
    public static GameObject hoveredObject
    {
        get { return mHover; }
        internal set { mHover = value; }
    }

    /// <summary>How the player is steering the UI: the host plays with a mouse.</summary>
    public static ControlScheme currentScheme
    {
        get { return mScheme; }
        internal set { mScheme = value; }
    }

    /// <summary>Forgets the pointer state and the click listeners (NGUIStandIn.Reset).</summary>
    internal static void Reset()
    {
        currentTouchID = -100;
        currentTouch = null;
        onClick = null;
        mHover = null;
        mScheme = ControlScheme.Mouse;
    }

    /// <summary>Whether the object is the one under the pointer.</summary>
    public static bool IsHighlighted(GameObject go)
    {
        return go != null && mHover == go;
    }

    /// <summary>Sends the message (with its argument) to the object, if it is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
