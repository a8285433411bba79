// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, measured in another
// transform's space, from their plain geometry (position, scale, width, height, pivot). Also the
// small geometry helpers the other NGUI stand-ins share.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// The box holding the corners of the widgets of content (and of its children when
    /// considerChildren), in relativeTo's local space. Inactive or disabled widgets count only when
    /// considerInactive. An empty box at the origin when there is no widget.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren = true)
    {
        if (content == null || relativeTo == null)
            return new Bounds(Vector3.zero, Vector3.zero);

        UIWidget[] widgets = considerChildren
            ? content.GetComponentsInChildren<UIWidget>(considerInactive)
            : content.GetComponents<UIWidget>();

        bool any = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        for (int i = 0; i < widgets.Length; i++)
        {
            UIWidget w = widgets[i];
            if (w == null || (!considerInactive && !w.isActiveAndEnabled))
                continue;
            Vector3[] corners = w.worldCorners;
            for (int c = 0; c < 4; c++)
            {
                Vector3 p = WorldToLocal(relativeTo, corners[c]);
                if (!any)
                {
                    min = p;
                    max = p;
                    any = true;
                }
                else
                {
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
            }
        }
        if (!any)
            return new Bounds(Vector3.zero, Vector3.zero);
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Where a pivot sits in its rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    internal static Vector2 GetPivotOffset(UIWidget.Pivot pivot)
    {
        float x = 0.5f;
        float y = 0.5f;
        if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft)
            x = 0f;
        else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight)
            x = 1f;
        if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight)
            y = 1f;
        else if (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight)
            y = 0f;
        return new Vector2(x, y);
    }

    /// <summary>A point of t's local space in world space.</summary>
    internal static Vector3 LocalToWorld(Transform t, Vector3 local)
    {
        return t.position + t.TransformVector(local);
    }

    /// <summary>A world point in t's local space.</summary>
    internal static Vector3 WorldToLocal(Transform t, Vector3 world)
    {
        Vector3 offset = world - t.position;
        Vector3 scale = t.lossyScale;
        return new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
    }

    private static float Divide(float a, float b)
    {
        return b == 0f ? 0f : a / b;
    }
}
