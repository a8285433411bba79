// Stand-in for NGUI's UIDragScrollView: put on an item of a scroll view, it passes the presses and
// drags it receives to that scroll view (its own, or the first one above it).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void FindScrollView()
    {
        if (scrollView == null)
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    protected virtual void Start()
    {
        FindScrollView();
    }

    private void OnPress(bool pressed)
    {
        FindScrollView();
        if (scrollView != null && enabled)
            scrollView.Press(pressed);
    }

    private void OnDrag(Vector2 delta)
    {
        FindScrollView();
        if (scrollView != null && enabled)
            scrollView.Drag(delta);
    }
}
