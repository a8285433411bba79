// Stand-in for NGUI's UIButtonColor: tints its target widget by the button's state: the default
// colour when normal, the hover colour under the pointer, the pressed colour while pressed, the
// disabled colour when disabled. The state changes with the OnHover and OnPress messages UICamera
// sends; the colour is applied at once (nothing is drawn, so there is no fade).
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // The object whose widget is tinted (the button's own object when not set), and the tints of
    // the hover and pressed states.
    [SerializeField] protected GameObject tweenTarget;
    [SerializeField] protected Color hover = new Color(0.9f, 0.9f, 0.9f, 1f);
    [SerializeField] protected Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);

    public Color disabledColor = Color.gray;

    protected State mState = State.Normal;
    protected UIWidget mWidget;
    private Color mDefaultColor = Color.white;
    private bool mInitDone;

    /// <summary>The colour of the normal state: the target widget's own colour until set.</summary>
    public Color defaultColor
    {
        get
        {
            if (!mInitDone)
                OnInit();
            return mDefaultColor;
        }
        set
        {
            if (!mInitDone)
                OnInit();
            mDefaultColor = value;
            if (mState == State.Normal)
                ApplyColor(value);
        }
    }

    /// <summary>Whether the control reacts to the pointer; a plain colour tint always does.</summary>
    protected virtual bool isEnabledState
    {
        get { return enabled; }
    }

    protected virtual void Awake()
    {
        if (!mInitDone)
            OnInit();
    }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null)
            tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null)
            mDefaultColor = mWidget.color;
    }

    protected virtual void OnEnable()
    {
        if (!mInitDone)
            OnInit();
        if (isEnabledState)
            SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal);
    }

    protected virtual void OnDisable()
    {
        if (mInitDone && mState != State.Disabled)
            SetState(State.Normal);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (isEnabledState && mState != State.Pressed)
            SetState(isOver ? State.Hover : State.Normal);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isEnabledState)
            return;
        if (isPressed)
            SetState(State.Pressed);
        else
            SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal);
    }

    /// <summary>Enters the state and tints the target with its colour.</summary>
    protected virtual void SetState(State state)
    {
        if (!mInitDone)
            OnInit();
        mState = state;
        switch (state)
        {
            case State.Hover:
                ApplyColor(hover);
                break;
            case State.Pressed:
                ApplyColor(pressed);
                break;
            case State.Disabled:
                ApplyColor(disabledColor);
                break;
            default:
                ApplyColor(mDefaultColor);
                break;
        }
    }

    private void ApplyColor(Color c)
    {
        if (mWidget != null)
            mWidget.color = c;
    }
}
