// Stand-in for NGUI's UITable: lays its children out as a table whose cells fit the children's
// widgets. Reposition places the (active) children, in hierarchy order, in rows of `columns`
// cells (0: one row), each column as wide and each row as tall as its largest child, going down
// from the table's origin. It repositions once at Start.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public int columns = 0;

    [SerializeField] private bool hideInactive = true;

    protected virtual void Start()
    {
        Reposition();
    }

    /// <summary>The children the table lays out, in order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> result = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
                result.Add(child);
        }
        return result;
    }

    /// <summary>Places each child so that its widgets' top-left corner is at its cell's (z kept).</summary>
    public void Reposition()
    {
        List<Transform> children = GetChildList();
        int count = children.Count;
        if (count == 0)
            return;
        int cols = columns > 0 ? columns : count;
        int rows = (count + cols - 1) / cols;

        Bounds[] bounds = new Bounds[count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i], !hideInactive);
            Vector3 scale = children[i].localScale;
            float w = bounds[i].size.x * Mathf.Abs(scale.x);
            float h = bounds[i].size.y * Mathf.Abs(scale.y);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], w);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], h);
        }

        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols; c++)
            {
                int i = r * cols + c;
                if (i >= count)
                    break;
                Transform t = children[i];
                Vector3 scale = t.localScale;
                // The child's top-left corner (its bounds' min x and max y, scaled) goes to (x, y).
                float left = bounds[i].min.x * scale.x;
                float top = bounds[i].max.y * scale.y;
                t.localPosition = new Vector3(x - left, y - top, t.localPosition.z);
                x += colWidth[c];
            }
            y -= rowHeight[r];
        }
    }
}
