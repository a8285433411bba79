// Stand-in for NGUI's UIProgressBar: a value from 0 to 1 shown by its foreground widget (a sprite's
// fill amount). A change of value runs onChange with UIProgressBar.current set to the bar; Start
// runs it once too, so that listeners see the starting value.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    /// <summary>The bar whose onChange is running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private UIWidget mFG;
    [SerializeField] private float mValue = 1f;

    public UIWidget foregroundWidget
    {
        get { return mFG; }
        set
        {
            mFG = value;
            ShowValue();
        }
    }

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    /// <summary>Sets the value (clamped to 0..1); notify runs onChange when it changed.</summary>
    public void Set(float val, bool notify = true)
    {
        val = Mathf.Clamp01(val);
        if (mValue == val)
            return;
        mValue = val;
        ShowValue();
        if (notify)
            Notify();
    }

    /// <summary>Shows the starting value and tells the listeners about it.</summary>
    public void Start()
    {
        ShowValue();
        Notify();
    }

    internal static void Reset()
    {
        current = null;
    }

    private void Notify()
    {
        if (current != null)
            return;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = null;
        }
    }

    private void ShowValue()
    {
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null)
            sprite.fillAmount = mValue;
    }
}
