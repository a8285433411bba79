// Stand-in for NGUI's UIInput: a text field. It holds its value (never null), shows it on its
// label in the active text colour, or the label's own starting text in the default colour while
// empty. A changed value runs onChange; submitting (Enter, or the host's NGUIStandIn.Submit) runs
// onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public Color activeTextColor = Color.white;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] private string mValue = string.Empty;

    private string mDefaultText = string.Empty;
    private Color mDefaultColor = Color.white;
    private bool mInitDone;
    private UILabel mInitLabel;
    private readonly List<List<EventDelegate>> mRunning = new List<List<EventDelegate>>();

    public string value
    {
        get
        {
            Init();
            return mValue;
        }
        set { Set(value, true); }
    }

    /// <summary>The colour of the label while the field is empty: the label's own colour until set.</summary>
    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
            UpdateLabel();
        }
    }

    /// <summary>Sets the value (null is empty); notify runs onChange when it changed.</summary>
    public void Set(string value, bool notify = true)
    {
        Init();
        if (value == null)
            value = string.Empty;
        if (mValue == value)
            return;
        mValue = value;
        UpdateLabel();
        if (notify)
            Run(onChange);
    }

    /// <summary>Submits the current value: runs onSubmit, as pressing Enter in the field does.</summary>
    internal void Submit()
    {
        if (!isActiveAndEnabled)
            return;
        Init();
        Run(onSubmit);
    }

    protected virtual void Awake()
    {
        Init();
    }

    /// <summary>Takes the label's starting text and colour as the empty field's (again if the label was linked later).</summary>
    private void Init()
    {
        if (mInitDone && mInitLabel == label)
            return;
        mInitDone = true;
        mInitLabel = label;
        if (label != null)
        {
            mDefaultText = label.text;
            mDefaultColor = label.color;
        }
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        if (label == null)
            return;
        if (string.IsNullOrEmpty(mValue))
        {
            label.text = mDefaultText;
            label.color = mDefaultColor;
        }
        else
        {
            label.text = mValue;
            label.color = activeTextColor;
        }
    }

    /// <summary>Runs the delegates, unless that list is already running (a callback setting the value again).</summary>
    private void Run(List<EventDelegate> list)
    {
        if (mRunning.Contains(list))
            return;
        mRunning.Add(list);
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            mRunning.Remove(list);
        }
    }
}
