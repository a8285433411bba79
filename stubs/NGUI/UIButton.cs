// Stand-in for NGUI's UIButton: a button that runs its onClick delegates when clicked with the
// left button (the OnClick message UICamera sends) while it is enabled. Disabling it turns its
// collider off (or the component, without a collider) and shows the disabled colour; its sprite
// shows the normal or hover sprite name by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private string mNormalSprite;
    [SerializeField] private string mHoverSprite;

    private UISprite mSprite;

    /// <summary>
    /// Whether the button can be clicked: the component is enabled and so is its collider, when it
    /// has one.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider col = GetComponent<Collider>();
            if (col != null)
                return col.enabled;
            Collider2D col2D = GetComponent<Collider2D>();
            if (col2D != null)
                return col2D.enabled;
            return true;
        }
        set
        {
            if (isEnabled == value)
                return;
            Collider col = GetComponent<Collider>();
            Collider2D col2D = col == null ? GetComponent<Collider2D>() : null;
            if (col != null)
                col.enabled = value;
            else if (col2D != null)
                col2D.enabled = value;
            else
                enabled = value;
            if (!value)
                SetState(State.Disabled);
            else
                SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal);
        }
    }

    public string normalSprite
    {
        get
        {
            InitSprite();
            return mNormalSprite;
        }
        set
        {
            InitSprite();
            mNormalSprite = value;
            if (mState == State.Normal || mState == State.Disabled || mState == State.Pressed
                || (mState == State.Hover && string.IsNullOrEmpty(mHoverSprite)))
                SetSprite(value);
        }
    }

    public string hoverSprite
    {
        get
        {
            InitSprite();
            return mHoverSprite;
        }
        set
        {
            InitSprite();
            mHoverSprite = value;
            if (mState == State.Hover)
                SetSprite(value);
        }
    }

    protected override bool isEnabledState
    {
        get { return isEnabled; }
    }

    protected override void OnInit()
    {
        base.OnInit();
        InitSprite();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (!isEnabled)
            SetState(State.Disabled);
    }

    protected override void SetState(State state)
    {
        base.SetState(state);
        InitSprite();
        if (state == State.Hover && !string.IsNullOrEmpty(mHoverSprite))
            SetSprite(mHoverSprite);
        else
            SetSprite(mNormalSprite);
    }

    private void OnClick()
    {
        // Right (-2) and middle (-3) clicks don't press a button.
        if (isEnabled && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
            EventDelegate.Execute(onClick);
    }

    private void InitSprite()
    {
        if (mSprite != null)
            return;
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        mSprite = target.GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite))
            mNormalSprite = mSprite.spriteName;
    }

    private void SetSprite(string spriteName)
    {
        if (mSprite != null && !string.IsNullOrEmpty(spriteName))
            mSprite.spriteName = spriteName;
    }
}
