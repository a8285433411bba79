/*
 * Moves and re-layers an NGUI toggle's visual when it is hovered, selected or toggled. DOTween
 * slides a tween target to its default local position plus a hover offset or a toggled offset, and
 * the depth of all children shifts by a fixed amount when the toggle's value changes. Awake caches
 * the toggle, registers OnToggleChanged, applies the first depth shift and records the default
 * position that all later offsets are added to. While the toggle is on, hover is ignored and the
 * target keeps its toggled offset.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using UnityEngine.Events;

[RequireComponent(typeof(UIToggle))]
public class OffsetToggle : TPBehavior
{
    #region Inspector Fields
    [SerializeField]
    protected GameObject _tweenTarget;

    [SerializeField]
    protected Vector3 _hoveredOffset;
    [SerializeField]
    protected Vector3 _toggledOffset;
    [SerializeField]
    protected int _toggledDepthOffset;

    [SerializeField]
    protected float _duration;

    [SerializeField]
    public UnityEvent Toggled;

    #endregion Inspector Fields

    #region Fields

    protected UIToggle _toggle;
    protected Tweener _tween;

    protected Vector3 _tweenTargetDefaultPosition;

    #endregion Fields

    #region Debug
    public TabDebug CustomDebug = new TabDebug();
    [Serializable]
    public class TabDebug
    {
        // put debug vars here

    } /* end of debug vars */
    #endregion Debug

    #region Properties

    public bool _Value
    {
        get { return _toggle.value; }
    }

    #endregion Properties

    #region Initialization
    protected override void Awake()
    {
        base.Awake();

        _toggle = GetComponent<UIToggle>();
        // OnToggleChanged runs on every value change, in both directions.
        EventDelegate.Add(_toggle.onChange, (OnToggleChanged));

        // Set depth correctly
        if (!_toggle.value) // If not toggled do positive offset
        {
            _toggle.gameObject.NguiOffsetAllChildrenDepth(_toggledDepthOffset);
        }
        else // If toggled do negative offset
        {
            _toggle.gameObject.NguiOffsetAllChildrenDepth(-_toggledDepthOffset);
        }

        if (_tweenTarget != null)
            _tweenTargetDefaultPosition = _tweenTarget.transform.localPosition;
    }

    protected override void OnEnable()
    {
        if (_tweenTarget != null)
        {
            base.OnEnable();
            if (_toggle.value)
            {
                _tweenTarget.transform.localPosition = _tweenTargetDefaultPosition + _toggledOffset;
                _toggle.gameObject.NguiOffsetAllChildrenDepth(_toggledDepthOffset);
            }
            else
            {
                _tweenTarget.transform.localPosition = _tweenTargetDefaultPosition;
                OnHover(UICamera.IsHighlighted(gameObject));
            }
        }
        else
        {
            // Without a tween target the component turns itself off, and the isActiveAndEnabled
            // checks then skip all tweens.
            enabled = false;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Removes the toggled depth shift. Kill(true) completes a running tween so the target
        // lands on its end position.
        if (_toggle.value && _tweenTarget != null)
            _toggle.gameObject.NguiOffsetAllChildrenDepth(-_toggledDepthOffset);

        if (_tween != null && _tween.IsPlaying())
            _tween.Kill(true);
    }
    #endregion Initialization

    protected void OnHover(bool isOver)
    {
        if (isActiveAndEnabled)
        {
            if (!_toggle.value)
            {
                // Hovering adds _hoveredOffset, and leaving returns the target to its default
                // position.
                Vector3 newPos = isOver ? (_tweenTargetDefaultPosition + _hoveredOffset) : _tweenTargetDefaultPosition;
                _tween = DOTween.To(() => _tweenTarget.transform.localPosition,
                                        (Vector3 v) => _tweenTarget.transform.localPosition = v,
                                        newPos,
                                        _duration).SetEase(Ease.InOutSine);
            }
        }
    }

	protected void OnToggleChanged()
	{
		// Toggled fires only when the toggle turns on, never when it turns off.
		if (_toggle.value && Toggled != null)
		{
			Toggled.Invoke();
		}

		if (isActiveAndEnabled)
		{
			gameObject.NguiOffsetAllChildrenDepth(_toggle.value ? _toggledDepthOffset : -_toggledDepthOffset);

			// When toggled on, the target goes to the toggled offset. When toggled off, it goes to
			// the hover offset if the pointer is still over it, or else to the default position.
			Vector3 newPos = _toggle.value ? (_tweenTargetDefaultPosition + _toggledOffset) : (UICamera.IsHighlighted(gameObject) ? (_tweenTargetDefaultPosition + _hoveredOffset) : _tweenTargetDefaultPosition);

			// A running tween is sent to the new end value rather than restarted, so quick
			// toggling does not make the target jump.
			if (_tween == null || !_tween.IsPlaying())
			{
				_tween = DOTween.To(() => _tweenTarget.transform.localPosition,
										(Vector3 v) => _tweenTarget.transform.localPosition = v,
										newPos,
										_duration).SetEase(Ease.InOutSine);
			}

			else
			{
				_tween.ChangeEndValue(newPos, true);
			}
		}
	}


	protected void OnSelect(bool isSelected)
    {
        if (isActiveAndEnabled)
        {
            // Deselecting always clears the hover, but selecting counts as hover only under
            // controller input.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                OnHover(isSelected);
            }
        }
    }

    #region Input Functions
    /// <summary>
    /// Called by Update through TPInput. Insert any contextual inputs here
    /// </summary>
    protected override void DebugInputs()
    {
		base.DebugInputs();
    }

    #endregion Input Functions
}
