// Stand-in for NGUI's UIWidget: a rectangle of the UI with a colour (and so an alpha), a size, a
// pivot, a depth and a material. Its corners and centre are plain geometry from its transform; the
// draw call it belongs to is the one of its panel's render order.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    private const int MinSize = 2;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Material mMat;

    private UIDrawCall mDrawCall;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(MinSize, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(MinSize, value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    internal Pivot pivot
    {
        get { return mPivot; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(mPivot);
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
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

    public Vector3 localCenter
    {
        get
        {
            Vector3[] corners = localCorners;
            return Vector3.Lerp(corners[0], corners[2], 0.5f);
        }
    }

    public Vector3 worldCenter
    {
        get { return NGUIMath.LocalToWorld(transform, localCenter); }
    }

    /// <summary>
    /// The draw call that renders this widget: the active widget's place in the render order of
    /// the panels; null while it is inactive or outside any panel.
    /// </summary>
    public UIDrawCall drawCall
    {
        get
        {
            if (!isActiveAndEnabled || panel == null)
                return null;
            if (mDrawCall == null)
                mDrawCall = new UIDrawCall(this);
            return mDrawCall;
        }
    }

    /// <summary>
    /// Asks for the widget to be drawn again. There is no renderer here and the geometry is never
    /// cached (corners and draw order are read from the current values), so nothing is stale.
    /// </summary>
    public void MarkAsChanged()
    {
    }

    /// <summary>
    /// Snaps the widget to whole pixels: its position is rounded and its scale made one (keeping
    /// the sign of a mirrored axis). Blank art has no pixel size of its own, so the size stays.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }
}
