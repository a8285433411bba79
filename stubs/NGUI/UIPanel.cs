// Stand-in for NGUI's UIPanel: a group of widgets drawn together, with a depth (its place in the
// draw order) and an alpha. Its area is its clip region (centre and size in its own space, moved by
// the clip offset a scroll view changes), or the whole UI root's screen when it does not clip.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] private int mDepth = 0;
    [SerializeField] private float mAlpha = 1f;
    // Clip region: centre and size in the panel's space; a zero size means the panel does not
    // clip and covers the screen of its UI root.
    [SerializeField] private Vector2 mClipCenter = Vector2.zero;
    [SerializeField] private Vector2 mClipSize = Vector2.zero;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>How far a scroll view moved the clip region from its base position.</summary>
    internal Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>The area the panel shows, in its own space: its centre and its size.</summary>
    internal void GetArea(out Vector2 center, out Vector2 size)
    {
        center = mClipCenter + mClipOffset;
        if (mClipSize.x > 0f && mClipSize.y > 0f)
        {
            size = mClipSize;
            return;
        }
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        size = root != null ? new Vector2(root.activeWidth, root.activeHeight) : new Vector2(Screen.width, Screen.height);
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 center;
            Vector2 size;
            GetArea(out center, out size);
            float x0 = center.x - size.x * 0.5f;
            float y0 = center.y - size.y * 0.5f;
            float x1 = x0 + size.x;
            float y1 = y0 + size.y;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < corners.Length; i++)
                corners[i] = NGUIMath.LocalToWorld(transform, corners[i]);
            return corners;
        }
    }
}
