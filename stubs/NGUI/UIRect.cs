// Stand-in for NGUI's UIRect: the base of widgets and panels, a rectangle of the UI with an alpha,
// its corners in local and world space, and the panel it belongs to (found again when its parent
// changes).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    private UIPanel mPanel;
    private bool mPanelFound;

    public abstract float alpha { get; set; }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in the rect's own space.</summary>
    public abstract Vector3[] localCorners { get; }

    /// <summary>The same corners in world space.</summary>
    public abstract Vector3[] worldCorners { get; }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    /// <summary>The nearest panel above this rect (itself included), null if none.</summary>
    internal UIPanel panel
    {
        get
        {
            if (!mPanelFound || mPanel == null)
            {
                mPanel = FindPanel();
                mPanelFound = mPanel != null;
            }
            return mPanel;
        }
    }

    /// <summary>Forgets the panel found before, so that it is looked up again under the new parent.</summary>
    public virtual void ParentHasChanged()
    {
        mPanel = null;
        mPanelFound = false;
    }

    /// <summary>
    /// Repositions the rect against its anchor targets. This stand-in's rects have no anchor
    /// targets (no caller sets one), so a rect keeps the position it was given.
    /// </summary>
    public void UpdateAnchors()
    {
    }

    private UIPanel FindPanel()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIPanel p = t.GetComponent<UIPanel>();
            if (p != null)
                return p;
        }
        return null;
    }
}
