/*
 * Singleton that tracks the hovered entity and camp slot, shows the hovered entity's name in a
 * label, and blurs the scene around a selected entity. Selecting moves the target onto a no-blur
 * layer, enables both blur effects and tweens their shared size up. Selecting again tweens the
 * size to 0, and the finish callback restores the layer, disables blur and clears the selection.
 * Each blur entry point first completes any running blur tween. While something is selected,
 * hovers are recorded but the name label stays unchanged unless forced.
 */
using UnityStandardAssets.ImageEffects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using CydaRex;

public class EntityHighligther : TPSingleton<EntityHighligther>
{
	[System.Serializable]
	public class EntityHighligtherDebug
	{
	}

	/// <summary>
	/// Kept up to date even while a selection holds the label, so the label can be refreshed after
	/// deselecting.
	/// </summary>
	public	Entity							_hoveredTarget				{ get; protected set;	}
	public	CampEntitySlot					_HoveredCampEntitySlot		{ get; protected set;	}
	public	TPBehavior					    _LastEnablingBlurBehavior	{ get; private set;		}

	[Header("Resources")]
	public BlurOptimized		Blur;					// Blur and MaskBlur are always sync by changing their blurSize together
	public BlurOptimized		MaskBlur;
	public UILabel				EntityNameLbl;
	
	// Parameters
	public float				SelectedTransitionDuration	= 0.5f;		// For all transitions
	public float				SelectedEndBlurSize			= 3f;

	// Private
	private	Entity				_selectedTarget;

	private	Coroutine			_hoverDisplayCoroutine;
	/// <summary>
	/// True when the current tween drives the blur toward 0. The finish callbacks read it to decide
	/// whether to tear the selection down.
	/// </summary>
	private bool				_isGoingBackwards;
	private	Tweener				_blurTweener;

	// Debug
	public	EntityHighligtherDebug	CustomDebug;

	// References
	protected FollowElement		_entityNameLblFollowElement;

	#region Override Methods
	protected override void		Awake()
	{
		base.Awake();

		// The label may have no FollowElement, and DisplayEntityName checks for null before using
		// it.
		_entityNameLblFollowElement = EntityNameLbl.GetComponent<FollowElement>();
	}

	// Use this for initialization
	protected void	Start()
	{
		// When slot picking turns on, the current hover is cancelled.
		TPSingleton<CampEntitiesSlotsManager>.Get()._OnSlotPickingModeChanged.AddListener(OnSlotPickingModeChanged);

		// Hovering null schedules the label to hide on the next frame. Blur stays off until
		// something is selected.
		Hover(null);
		HoverCampEntitySlot(null);
		Blur.enabled= false;
		MaskBlur.enabled= false;
	}

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion

	#region Public API
	public void	Select(Entity target)
	{
		// Completing the old tween jumps the blur to its end value, so the new tween starts from
		// that value.
		if (_blurTweener != null && !_blurTweener.IsComplete())
		{
			_blurTweener.Complete();
		}
		
		// Deselect if needed
		if (_selectedTarget != null)
		{
			// When something is already selected, any call deselects, and the passed target is
			// ignored.
			_isGoingBackwards = true;
		}
		// Select
		else
		{
			if (target == null)
			{
				// With nothing selected and no target, no tween is started.
				return;
			}

			_selectedTarget = target;
			// The camp-slot and LUT-mask layers are passed as exceptions to the recursive layer
			// change.
			TPHelpers.SetLayerRecursively(_selectedTarget.gameObject, Constants.__LAYER_DONT_BLUR, new List<int>() { Constants.__LAYER_CAMP_SLOTS, Constants.__LAYER_LUT_MASK});

			// Do again each time to handle quest case where Enable is not called again
			Blur.enabled = true;
			MaskBlur.enabled = true;
			_isGoingBackwards = false;
		}
		
		// One tween writes both Blur and MaskBlur, so their sizes stay equal. It ends at 0 when
		// deselecting and at SelectedEndBlurSize otherwise.
		_blurTweener = DOTween.To(() => Blur.blurSize, v => {Blur.blurSize = v; MaskBlur.blurSize = v;}, _isGoingBackwards ? 0f : SelectedEndBlurSize, SelectedTransitionDuration).SetId("Blur")
																.SetEase(Ease.InOutSine)
																.OnComplete(OnBlurTweenFinished);
		
	}
	
	// Do a blur transition from an entity to another
	public IEnumerator  AnimatedBlur(Entity target, float duration)
	{
		// This works like Select, but the caller sets the duration and the caller can wait on it.
		// Its finish callback does not refresh the hover label.
		if (_blurTweener != null && !_blurTweener.IsComplete())
		{
			_blurTweener.Complete();
		}
		
		// Deselect if needed
		if (_selectedTarget != null)
		{
			_isGoingBackwards = true;
		}
		// Select
		else if (target != null)
		{
			_selectedTarget = target;
			TPHelpers.SetLayerRecursively(_selectedTarget.gameObject, Constants.__LAYER_DONT_BLUR, new List<int>() { Constants.__LAYER_CAMP_SLOTS, Constants.__LAYER_LUT_MASK});

			// Do again each time to handle quest case where Enable is not called again
			Blur.enabled = true;
			MaskBlur.enabled = true;
			_isGoingBackwards = false;
		}
		
		_blurTweener = DOTween.To(() => Blur.blurSize, v => {Blur.blurSize = v; MaskBlur.blurSize = v;}, _isGoingBackwards ? 0f : SelectedEndBlurSize, duration).SetId("Blur")
																.SetEase(Ease.InOutSine)
																.OnComplete(OnAnimatedBlurTweenFinished);

		// Callers can yield on this coroutine to wait until the blur ends.
		yield return _blurTweener.WaitForCompletion();
	}

	public void	ActivateBlur(bool enable, TPBehavior firer, float duration)
	{
		// Records who turned blur on. Turning it off clears the record, whichever behavior asks.
		_LastEnablingBlurBehavior = enable ? firer : null;
		// Because enable is a bool, this runs the bool overload of AnimatedBlur, not the Entity
		// one.
		StartCoroutine(TPSingleton<EntityHighligther>.Get().AnimatedBlur(enable, duration));
	}

	public IEnumerator AnimatedBlur(bool doBlur, float duration)
	{
		if (_blurTweener != null && !_blurTweener.IsComplete())
		{
			_blurTweener.Complete();
		}
		
		// This overload never sets a target or changes layers. Still, when unblurring,
		// OnAnimatedBlurTweenFinished resets and clears any entity that Select had chosen.
		_isGoingBackwards = !doBlur;

        // Do again each time to handle quest case where Enable is not called again
        Blur.enabled = true;
		// Both effects are enabled even when blurring out, so the tween to 0 stays visible. They
		// are switched off only in the finish callback.
		MaskBlur.enabled = true;
		
		_blurTweener = DOTween.To(() => Blur.blurSize, v => { Blur.blurSize = v; MaskBlur.blurSize = v; }, _isGoingBackwards ? 0f : SelectedEndBlurSize, duration).SetId("Blur")
																.SetEase(Ease.InOutSine)
																.OnComplete(OnAnimatedBlurTweenFinished);

		yield return _blurTweener.WaitForCompletion();
	}
	
	public void	Hover(Entity target, bool force = false)
	{
		_hoveredTarget = target;
		
		// Only display the hovered entity's name when nothing is selected
		if (_selectedTarget == null || force)
		{
			// Cancel previous coroutine so we can do this call asap
			if (_hoverDisplayCoroutine != null)
			{
				StopCoroutine(_hoverDisplayCoroutine);
			}
			// The label update runs one frame later. Stopping the previous coroutine means only
			// the last hover in a frame counts, so Hover(A) then Hover(null) hides the label and
			// never shows A.
			_hoverDisplayCoroutine = StartCoroutine(TPHelpers.DelayAction(new WaitForFrames(1), () => DisplayEntityName(target)));
		}
	}

	private void	DisplayEntityName(Entity entity)
	{
		if (entity != null)
		{
			if (_entityNameLblFollowElement != null)
			{
				_entityNameLblFollowElement.TargetAsEntity = entity;
			}

			EntityNameLbl.text = entity._Name;
			EntityNameLbl.gameObject.SetActive(true);
		}
		else
		{
			EntityNameLbl.gameObject.SetActive(false);
		}
	}

	private void	CancelCurrentHover()
	{
		if (_hoveredTarget != null)
		{
			// Tells the entity its hover ended, while _hoveredTarget itself stays set.
			_hoveredTarget.OnHover(false);
		}
	}
	
	public void	HoverCampEntitySlot(CampEntitySlot target)
	{
		_HoveredCampEntitySlot = target;
	}
	
	private void	OnBlurTweenFinished()
	{
		if (_isGoingBackwards)
		{
			// Set back target to default layer
			if (_selectedTarget != null)
			{
				TPHelpers.SetLayerRecursively(_selectedTarget.gameObject, Constants.__LAYER_DEFAULT, new List<int>() { Constants.__LAYER_CAMP_SLOTS, Constants.__LAYER_LUT_MASK});
			}
			
			Blur.enabled = false;
			MaskBlur.enabled = false;
			_selectedTarget = null;
			// Hover was held back during the selection, so the label is refreshed for whatever is
			// hovered now.
			Hover(_hoveredTarget);
		}
	}

	private void	OnAnimatedBlurTweenFinished()
	{
		if (_isGoingBackwards)
		{
			// Set back target to default layer
			if (_selectedTarget != null)
			{
				TPHelpers.SetLayerRecursively(_selectedTarget.gameObject, Constants.__LAYER_DEFAULT, new List<int>() { Constants.__LAYER_CAMP_SLOTS, Constants.__LAYER_LUT_MASK});
			}
			
			// Unlike OnBlurTweenFinished, this does not call Hover, so the name label is not
			// refreshed after the blur clears.
			Blur.enabled = false;
			MaskBlur.enabled = false;
			_selectedTarget = null;
		}
	}

	public void	OnSlotPickingModeChanged(bool slotPicking)
	{
		if (slotPicking)
		{
			CancelCurrentHover();
		}
	}
    #endregion
}
