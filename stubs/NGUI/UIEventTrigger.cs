// Stand-in for NGUI's UIEventTrigger: runs the delegate lists of the messages its object receives
// (click, hover over and out, drag start, drag, drag end, drag over and out).
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onHoverOver = new List<EventDelegate>();
    public List<EventDelegate> onHoverOut = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();
    public List<EventDelegate> onDragOver = new List<EventDelegate>();
    public List<EventDelegate> onDragOut = new List<EventDelegate>();

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }

    private void OnHover(bool isOver)
    {
        EventDelegate.Execute(isOver ? onHoverOver : onHoverOut);
    }

    private void OnDragStart()
    {
        EventDelegate.Execute(onDragStart);
    }

    private void OnDrag(Vector2 delta)
    {
        EventDelegate.Execute(onDrag);
    }

    private void OnDragEnd()
    {
        EventDelegate.Execute(onDragEnd);
    }

    private void OnDragOver(GameObject dragged)
    {
        EventDelegate.Execute(onDragOver);
    }

    private void OnDragOut(GameObject dragged)
    {
        EventDelegate.Execute(onDragOut);
    }
}
