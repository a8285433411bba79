// Stand-in for NGUI's UIDrawCall: the batch a widget is drawn in. Its render queue follows NGUI's
// automatic order: from 3000 up, panels by depth, and within a panel one queue per widget depth.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
    private const int StartingRenderQueue = 3000;

    private readonly UIWidget mWidget;

    internal UIDrawCall(UIWidget widget)
    {
        mWidget = widget;
    }

    public int finalRenderQueue
    {
        get
        {
            UIPanel own = mWidget.panel;
            List<UIPanel> panels = new List<UIPanel>(Object.FindObjectsOfType<UIPanel>());
            // A stable sort by depth keeps panels of equal depth in the order they were found.
            List<UIPanel> sorted = new List<UIPanel>();
            foreach (UIPanel p in panels)
            {
                int at = sorted.Count;
                while (at > 0 && sorted[at - 1].depth > p.depth)
                    at--;
                sorted.Insert(at, p);
            }
            int queue = StartingRenderQueue;
            foreach (UIPanel p in sorted)
            {
                SortedSet<int> depths = new SortedSet<int>();
                foreach (UIWidget w in p.GetComponentsInChildren<UIWidget>())
                {
                    if (w.isActiveAndEnabled && w.panel == p)
                        depths.Add(w.depth);
                }
                foreach (int d in depths)
                {
                    if (p == own && d == mWidget.depth)
                        return queue;
                    queue++;
                }
            }
            return queue;
        }
    }
}
