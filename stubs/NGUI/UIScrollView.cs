// Stand-in for NGUI's UIScrollView: a panel whose content (its children's widgets) moves under a
// fixed clip area. Moving the content moves the object and shifts its panel's clip offset the other
// way, so the area stays in place. It can move along the axes its movement allows, when the
// content is larger than the area there. ResetPosition aligns the content's contentPivot corner
// with the area's; RestrictWithinBounds brings content that left the area back, at once or with a
// spring on the game clock; a drag (UIDragScrollView) moves it with the pointer.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    private const float SpringStrength = 13f;

    [SerializeField] private Movement movement = Movement.Horizontal;
    [SerializeField] private bool restrictWithinPanel = true;

    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    /// <summary>Called when a drag of the content begins.</summary>
    public OnDragNotification onDragStarted;

    private UIPanel mPanel;
    private bool mPressed;
    private bool mDragStarted;
    private bool mSpringing;
    private Vector3 mSpringTarget;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
                if (mPanel == null)
                    mPanel = gameObject.AddComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    private bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    private bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    public bool shouldMoveHorizontally
    {
        get
        {
            if (!canMoveHorizontally)
                return false;
            Vector2 center;
            Vector2 size;
            panel.GetArea(out center, out size);
            return Mathf.RoundToInt(bounds.size.x - size.x) > 0;
        }
    }

    public bool shouldMoveVertically
    {
        get
        {
            if (!canMoveVertically)
                return false;
            Vector2 center;
            Vector2 size;
            panel.GetArea(out center, out size);
            return Mathf.RoundToInt(bounds.size.y - size.y) > 0;
        }
    }

    /// <summary>The content's widgets, in the scroll view's space.</summary>
    private Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform, false); }
    }

    /// <summary>Moves the content by this much in the scroll view's parent space; the area stays.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        // The area is in the scroll view's own space: it moves back by the move over the scale.
        Vector3 scale = transform.localScale;
        Vector2 offset = panel.clipOffset;
        panel.clipOffset = new Vector2(offset.x - Divide(relative.x, scale.x), offset.y - Divide(relative.y, scale.y));
    }

    /// <summary>Moves the content by a world-space amount.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Transform parent = transform.parent;
        Vector3 scale = parent != null ? parent.lossyScale : Vector3.one;
        MoveRelative(new Vector3(Divide(absolute.x, scale.x), Divide(absolute.y, scale.y), Divide(absolute.z, scale.z)));
    }

    /// <summary>Aligns the content with the area by contentPivot (top-left: the tops and the lefts meet).</summary>
    public void ResetPosition()
    {
        mSpringing = false;
        Bounds b = bounds;
        Vector2 center;
        Vector2 size;
        panel.GetArea(out center, out size);
        Vector2 pivot = NGUIMath.GetPivotOffset(contentPivot);
        Vector3 relative = Vector3.zero;
        if (canMoveHorizontally)
        {
            float wantedLeft = b.min.x + pivot.x * (b.size.x - size.x);
            float areaLeft = center.x - size.x * 0.5f;
            relative.x = -(wantedLeft - areaLeft) * transform.localScale.x;
        }
        if (canMoveVertically)
        {
            float wantedTop = b.max.y - (1f - pivot.y) * (b.size.y - size.y);
            float areaTop = center.y + size.y * 0.5f;
            relative.y = -(wantedTop - areaTop) * transform.localScale.y;
        }
        MoveRelative(relative);
    }

    /// <summary>
    /// Brings content that left the area back in (along the axes it moves on): content larger than
    /// the area covers it, smaller content stays inside it. Instant moves it now; otherwise a spring
    /// takes it there over the next frames. False when it was already in.
    /// </summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        Vector2 center;
        Vector2 size;
        panel.GetArea(out center, out size);
        Vector3 offset = Vector3.zero;
        if (canMoveHorizontally)
            offset.x = ConstrainOffset(b.min.x, b.max.x, center.x - size.x * 0.5f, center.x + size.x * 0.5f) * transform.localScale.x;
        if (canMoveVertically)
            offset.y = ConstrainOffset(b.min.y, b.max.y, center.y - size.y * 0.5f, center.y + size.y * 0.5f) * transform.localScale.y;
        if (Mathf.Abs(offset.x) < 0.001f && Mathf.Abs(offset.y) < 0.001f)
            return false;
        if (instant)
        {
            mSpringing = false;
            MoveRelative(offset);
        }
        else
        {
            mSpringTarget = transform.localPosition + offset;
            mSpringing = true;
        }
        return true;
    }

    /// <summary>Stops the spring that was bringing the content back.</summary>
    public void DisableSpring()
    {
        mSpringing = false;
    }

    /// <summary>
    /// Recomputes what depends on the content's size. The content bounds are measured each time
    /// they are needed and this scroll view has no scroll bars, so nothing is left to update.
    /// </summary>
    public void UpdateScrollbars()
    {
    }

    /// <summary>Starts (true) or ends (false) a press on the content; the end springs it back within bounds.</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            mSpringing = false;
            mPressed = true;
            mDragStarted = false;
        }
        else if (mPressed)
        {
            mPressed = false;
            mDragStarted = false;
            if (restrictWithinPanel)
                RestrictWithinBounds(false);
        }
    }

    /// <summary>Moves the pressed content with the pointer (delta in UI units).</summary>
    internal void Drag(Vector2 delta)
    {
        if (!mPressed)
            return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null)
                onDragStarted();
        }
        Vector3 relative = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
        MoveRelative(relative);
    }

    protected virtual void Awake()
    {
        mPanel = panel;
    }

    protected virtual void Update()
    {
        if (!mSpringing)
            return;
        Vector3 pos = transform.localPosition;
        float t = 1f - (float)System.Math.Exp(-SpringStrength * Time.unscaledDeltaTime);
        Vector3 next = Vector3.Lerp(pos, mSpringTarget, t);
        if (Mathf.Abs(next.x - mSpringTarget.x) < 0.01f && Mathf.Abs(next.y - mSpringTarget.y) < 0.01f)
        {
            next = mSpringTarget;
            mSpringing = false;
        }
        MoveRelative(next - pos);
    }

    /// <summary>How much to move [min, max] so that it fits [areaMin, areaMax] as described above.</summary>
    private static float ConstrainOffset(float min, float max, float areaMin, float areaMax)
    {
        float contentSize = max - min;
        float areaSize = areaMax - areaMin;
        if (contentSize > areaSize)
        {
            // The content must cover the area: no gap at either side.
            if (min > areaMin)
                return -(min - areaMin);
            if (max < areaMax)
                return areaMax - max;
        }
        else
        {
            // The content must stay inside the area.
            if (min < areaMin)
                return areaMin - min;
            if (max > areaMax)
                return -(max - areaMax);
        }
        return 0f;
    }

    private static float Divide(float a, float b)
    {
        return b == 0f ? 0f : a / b;
    }
}
