/*
 * Tweens a target transform's scale in response to NGUI hover, press and select messages. The
 * target takes the hover scale while highlighted, the pressed scale while held, and otherwise the
 * scale recorded at Start. With AbsoluteValues set, hover and pressed are used as the final scale;
 * without it, they multiply the starting scale. Start can also run from the first input message,
 * so the base scale is always captured before any tween.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Scale")]
/// <summary>
/// Simple example script of how a button can be scaled visibly when the mouse hovers over it or it gets pressed.
/// </summary>
public class UIButtonScaleEnhanced : TPBehavior
{
#region Inspector
    /// <summary>
    /// When this is left null, Start uses this object's own transform.
    /// </summary>
    public Transform tweenTarget;
	[Tooltip("If true, the indicated values won't depend on the scale at startup")]
	public bool AbsoluteValues = true;
	public Vector3 hover = new Vector3(1.2f, 1.2f, 1.2f);
	public Vector3 pressed = new Vector3(0.9f, 0.9f, 0.9f);
	public float duration = 0.2f;
    public bool LeftClick = true;
    public bool MiddleClick = true;
    public bool RightClick = true;
	
	[Space(10)]
    public UIButtonScaleEnhancedDebug	DbgDataUIButtonScaleEnhanced;
	
	[System.Serializable]
	public class UIButtonScaleEnhancedDebug
	{}
#endregion

    /// <summary>
    /// This is the target's scale when Start ran. It is recorded once and used as the rest scale
    /// and as the base for relative values.
    /// </summary>
    private Vector3 mScale;
    private bool mStarted;

    protected void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null) tweenTarget = transform;
            mScale = tweenTarget.localScale;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        
		if (mStarted)
		{
			// This re-applies the hover state on re-enable so the scale matches whether the
			// pointer is over the button now.
			OnHover(UICamera.IsHighlighted(gameObject));
		}
    }

    protected override void OnDisable()
    {
        base.OnDisable();

		if (mStarted && tweenTarget != null)
		{
			TweenScale tweenScale = tweenTarget.GetComponent<TweenScale>();

			if (tweenScale != null)
			{
				// This snaps the target back to its rest scale and stops the tween, so a disabled
				// button does not stay enlarged or shrunk.
				tweenScale.value = mScale;
				tweenScale.enabled = false;
			}
		}
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            // NGUI mouse touch IDs are -1 for the left button, -2 for the right and -3 for the
            // middle. A press from a button whose flag is off counts as a release.
            isPressed = isPressed && ((UICamera.currentTouchID == -1 && LeftClick) ||
                (UICamera.currentTouchID == -3 && MiddleClick) ||
                (UICamera.currentTouchID == -2 && RightClick));
            // For a rest scale of (2,2,2) with pressed (0.9,0.9,0.9), relative mode tweens to
            // (1.8,1.8,1.8) and absolute mode tweens to 0.9. On release, the target returns to the
            // hover scale if still highlighted, or to the rest scale otherwise.
            TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? (AbsoluteValues ? pressed : Vector3.Scale(mScale, pressed)) :
                (UICamera.IsHighlighted(gameObject) ? (AbsoluteValues ? hover : Vector3.Scale(mScale, hover)) : mScale)).method = UITweener.Method.EaseInOut;
        }
    }

    private void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? (AbsoluteValues ? hover : Vector3.Scale(mScale, hover)) : mScale).method = UITweener.Method.EaseInOut;
        }
    }

    private void OnSelect(bool isSelected)
    {
        // Gaining selection only scales up under the controller scheme, while losing selection
        // always returns to the rest scale.
        if (enabled && (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller))
            OnHover(isSelected);
    }
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
