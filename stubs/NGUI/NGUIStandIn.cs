// The host's hands on the NGUI stand-in (not part of NGUI): what the player does with the mouse
// and keyboard, delivered the way NGUI's UICamera delivers it. Click, Hover and Drag set UICamera's
// touch state and send the messages NGUI sends to the objects under the pointer (OnHover,
// OnSelect, OnPress, OnClick, OnDragStart, OnDrag, OnDragOver, OnDragOut, OnDragEnd, OnDrop,
// OnTooltip). Submit, Slide and Select stand for typing in a field, dragging a slider's thumb and
// choosing in a drop-down list. Each returns false when the object can't take that input (missing
// or inactive, or not that kind of control).
using UnityEngine;

public static class NGUIStandIn
{
    // NGUI's touch ids of the mouse buttons.
    private const int LeftButton = -1;
    private const int RightButton = -2;

    private static GameObject mSelected;
    private static GameObject mTooltipObject;

    /// <summary>The text of the tooltip shown now; null when none is shown.</summary>
    public static string Tooltip
    {
        get { return UITooltip.shownText; }
    }

    /// <summary>
    /// A left click on the object: the pointer moves over it (OnHover), then OnSelect,
    /// OnPress(true), OnPress(false), UICamera.onClick, and OnClick.
    /// </summary>
    public static bool Click(GameObject go)
    {
        return ClickWith(go, LeftButton);
    }

    /// <summary>The same click with the right mouse button (UICamera.currentTouchID -2).</summary>
    public static bool RightClick(GameObject go)
    {
        return ClickWith(go, RightButton);
    }

    /// <summary>
    /// The pointer comes over the object and rests there: OnHover(true), then its tooltip,
    /// OnTooltip(true). The pointer moving on (a click, a drag, another hover) hides the tooltip.
    /// </summary>
    public static bool Hover(GameObject go)
    {
        if (!IsLive(go))
            return false;
        PointAt(go);
        HideTooltip();
        mTooltipObject = go;
        UICamera.Notify(go, "OnTooltip", true);
        return true;
    }

    /// <summary>
    /// A drag of `from` onto `to` with the left mouse button: press on from, OnDragStart, OnDrag (by the
    /// distance between the two), OnDragOut/OnDragOver as the pointer reaches `to` (which becomes the
    /// hovered object), then on release OnDragOut, OnDragEnd (UICamera.currentTouch.last being `to`),
    /// OnPress(false), OnDrop, and the hover moving from `from` to `to`. `to` may be hidden until the
    /// drag starts (a drop zone the drag reveals); false when it is still hidden then.
    /// </summary>
    public static bool Drag(GameObject from, GameObject to)
    {
        const int touchId = LeftButton;
        if (!IsLive(from) || to == null)
            return false;
        PointAt(from);
        HideTooltip();
        BeginTouch(from, touchId);
        SelectObject(from);
        UICamera.Notify(from, "OnPress", true);
        UICamera.Notify(from, "OnDragStart", null);
        Vector3 distance = to.transform.position - from.transform.position;
        UICamera.Notify(from, "OnDrag", new Vector2(distance.x, distance.y));
        // A drop zone may show only once the drag has started (the drag reveals it); one still
        // hidden is not reached and the drop falls where the drag began.
        bool reached = IsLive(to);
        if (!reached)
            to = from;
        if (to != from)
        {
            UICamera.Notify(from, "OnDragOut", from);
            // The pointer is over `to` now; while a drag goes on, NGUI sends drag events there
            // instead of hover events.
            UICamera.currentTouch.last = to;
            UICamera.hoveredObject = to;
            UICamera.Notify(to, "OnDragOver", from);
            UICamera.Notify(to, "OnDragOut", from);
        }
        UICamera.Notify(from, "OnDragEnd", null);
        UICamera.Notify(from, "OnPress", false);
        UICamera.Notify(to, "OnDrop", from);
        UICamera.currentTouch = null;
        // Released, the hover follows the pointer again.
        if (to != from)
        {
            UICamera.Notify(from, "OnHover", false);
            UICamera.Notify(to, "OnHover", true);
        }
        return reached;
    }

    /// <summary>Types the text in the object's UIInput (its onChange runs) and presses Enter (its onSubmit runs).</summary>
    public static bool Submit(GameObject go, string text)
    {
        if (!IsLive(go))
            return false;
        UIInput input = go.GetComponent<UIInput>();
        if (input == null)
            return false;
        input.value = text;
        input.Submit();
        return true;
    }

    /// <summary>Drags the object's slider to this value (0..1); its onChange runs.</summary>
    public static bool Slide(GameObject go, float value)
    {
        if (!IsLive(go))
            return false;
        UISlider slider = go.GetComponent<UISlider>();
        if (slider == null)
            return false;
        slider.value = value;
        return true;
    }

    /// <summary>Chooses one of the items of the object's drop-down list; its onChange runs.</summary>
    public static bool Select(GameObject go, string item)
    {
        if (!IsLive(go))
            return false;
        UIPopupList popup = go.GetComponent<UIPopupList>();
        if (popup == null || popup.items == null || !popup.items.Contains(item))
            return false;
        popup.value = item;
        return true;
    }

    /// <summary>
    /// Forgets NGUI's static state (the localisation table and language, the pointer, the roots,
    /// toggles and tooltip), as a new run of the game starts without it; call it with
    /// Engine.Reset between tests.
    /// </summary>
    public static void Reset()
    {
        Localization.Reset();
        UICamera.Reset();
        UIRoot.Reset();
        UIToggle.Reset();
        UIProgressBar.Reset();
        UITooltip.Reset();
        mSelected = null;
        mTooltipObject = null;
    }

    private static bool ClickWith(GameObject go, int touchId)
    {
        if (!IsLive(go))
            return false;
        PointAt(go);
        HideTooltip();
        BeginTouch(go, touchId);
        SelectObject(go);
        UICamera.Notify(go, "OnPress", true);
        UICamera.Notify(go, "OnPress", false);
        if (UICamera.onClick != null)
            UICamera.onClick(go);
        UICamera.Notify(go, "OnClick", null);
        UICamera.currentTouch = null;
        return true;
    }

    private static bool IsLive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    private static void BeginTouch(GameObject go, int touchId)
    {
        UICamera.currentScheme = UICamera.ControlScheme.Mouse;
        UICamera.currentTouchID = touchId;
        UICamera.currentTouch = new UICamera.MouseOrTouch { last = go };
    }

    /// <summary>The pointer moves over the object: the one it leaves hears OnHover(false), this one OnHover(true).</summary>
    private static void PointAt(GameObject go)
    {
        GameObject previous = UICamera.hoveredObject;
        if (previous == go)
            return;
        HideTooltip();
        UICamera.hoveredObject = go;
        if (previous != null)
            UICamera.Notify(previous, "OnHover", false);
        UICamera.Notify(go, "OnHover", true);
    }

    /// <summary>A press selects the object: the one selected before hears OnSelect(false), this one OnSelect(true).</summary>
    private static void SelectObject(GameObject go)
    {
        GameObject previous = mSelected;
        if (previous == go)
            return;
        mSelected = go;
        if (previous != null)
            UICamera.Notify(previous, "OnSelect", false);
        UICamera.Notify(go, "OnSelect", true);
    }

    private static void HideTooltip()
    {
        GameObject tooltipObject = mTooltipObject;
        mTooltipObject = null;
        if (tooltipObject != null)
            UICamera.Notify(tooltipObject, "OnTooltip", false);
    }
}
