// Stand-in for NGUI's UIPopupList: a drop-down list of items with the selected one as its value.
// Choosing another item (the host's NGUIStandIn.Select, or value) runs onChange. At Start it
// selects its value again, or its first item, and tells the listeners.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSelectedItem;

    private bool mNotifying;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string value
    {
        get { return mSelectedItem; }
        set { Set(value, true); }
    }

    /// <summary>Selects the item; notify runs onChange when the selection changed to an item.</summary>
    public void Set(string value, bool notify = true)
    {
        if (mSelectedItem == value)
            return;
        mSelectedItem = value;
        if (mSelectedItem != null && notify)
            TriggerCallbacks();
    }

    protected virtual void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem))
        {
            if (items != null && items.Count > 0)
                value = items[0];
        }
        else
        {
            string selected = mSelectedItem;
            mSelectedItem = null;
            value = selected;
        }
    }

    private void TriggerCallbacks()
    {
        if (mNotifying)
            return;
        mNotifying = true;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            mNotifying = false;
        }
    }
}
