// Stand-in for NGUI's UIToggle: a checkbox or tab with an on/off value. A left click flips it; in a
// group (group != 0) turning one on turns the others of the group off, and a click can't turn the
// active one off. Each change runs onChange with UIToggle.current set to the toggle. Before its
// Start the value is only stored; Start then applies it like a change.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    private static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>Toggles of the same non-zero group are exclusive.</summary>
    public int group = 0;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    // The value set up in the scene (or before Start), and whether the toggle may be turned off in
    // its group.
    [SerializeField] private bool startsActive = false;
    [SerializeField] private bool optionCanBeNone = false;

    private bool mIsActive;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else if (group == 0 || value || optionCanBeNone)
                Set(value, true);
        }
    }

    /// <summary>Sets the value; notify runs onChange when it changed (after Start).</summary>
    public void Set(bool state, bool notify = true)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state)
            return;

        if (group != 0 && state)
        {
            UIToggle[] others = list.ToArray();
            for (int i = 0; i < others.Length; i++)
            {
                UIToggle other = others[i];
                if (other != this && other != null && other.group == group)
                    other.Set(false, notify);
            }
        }

        mIsActive = state;

        if (notify && current == null)
        {
            UIToggle previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    internal static void Reset()
    {
        list.Clear();
        current = null;
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this))
            list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Start()
    {
        if (mStarted)
            return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive, true);
    }

    private void OnClick()
    {
        if (!enabled || UICamera.currentTouchID == -2)
            return;
        Collider col = GetComponent<Collider>();
        if (col != null && !col.enabled)
            return;
        value = !value;
    }
}
