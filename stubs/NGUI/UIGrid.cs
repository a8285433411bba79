// Stand-in for NGUI's UIGrid: lays its children out on a grid of cells. Reposition places the
// (active) children, in hierarchy order, cell by cell from the top-left: along a row of maxPerLine
// cells (0: one line) cellWidth apart, the next row cellHeight lower (columns instead of rows when
// arranged vertically). It repositions once at Start.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    [SerializeField] private Arrangement arrangement = Arrangement.Horizontal;
    [SerializeField] private float cellHeight = 200f;
    [SerializeField] private bool hideInactive = true;

    public int maxPerLine = 0;
    public float cellWidth = 200f;

    protected virtual void Start()
    {
        Reposition();
    }

    /// <summary>Puts the children on their cells (their z is kept).</summary>
    public void Reposition()
    {
        List<Transform> children = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = children[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    /// <summary>The index-th child the grid lays out; null past the end.</summary>
    public Transform GetChild(int index)
    {
        List<Transform> children = GetChildList();
        return index >= 0 && index < children.Count ? children[index] : null;
    }

    private List<Transform> GetChildList()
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
}
