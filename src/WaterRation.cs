/*
 * A draggable water ration UI slot of a given water type and quantity. Refresh decides whether the
 * slot is available and keeps the collider, sprite tint, sprite name and quantity label in step
 * with that. A stocked ration depends on the WaterSupplies stock, and an unstocked one on its
 * quantity being positive. Touch input raises DragStarted, Dropped and DragEnded for an outside
 * controller. DOTween sequences, kept in _tween so FinishInstantly can complete them, shrink or
 * fade unstocked rations. The tooltip turns the ration's hydration from WaterSupplies into
 * localized text.
 */
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;

public class WaterRation : TPBehavior 
{
	#region Variable Declarations
    [SerializeField]
	protected E_WaterType _waterType;
	[SerializeField]
	protected float _waterQuantity;
	[SerializeField]
	protected bool _stocked;

	[Header("Parameters")]
	[SerializeField]
	protected DataFloatToStringTable _maxWaterQuantityToSpriteName;
	[SerializeField]
	protected Color _disabledColor;
	[Header("Refs")]
	[SerializeField]
	protected UILabel _waterQuantityLabel;
	[SerializeField]
	protected UISprite _rationDisplay;
	[SerializeField]
	protected Collider _tooltipCollider;

	/// <summary>
	/// The collider on this object. _Available switches it on and off, so an unavailable ration
	/// cannot be dragged.
	/// </summary>
	protected Collider _collider;
	protected bool _available = true;

	protected Sequence _tween;

	#region Debug
	public FoodSlotDebug CustomDebug;

	[System.Serializable]
	public class FoodSlotDebug { }
	#endregion
	#endregion

	#region Contextual 
	public E_WaterType _WaterType
	{
		get { return _waterType; }
	}

	public float _WaterQuantity
	{
		get { return _waterQuantity; }
	}

	public bool _Stocked
	{
		get { return _stocked; }
	}
	
	/// <summary>
	/// Setting this also enables or disables _collider to match.
	/// </summary>
	public bool _Available
	{
		get { return _available; }
		protected set 
		{
			_available = value;
			if (_collider != null)
				_collider.enabled = _available;
		}
	}
	#endregion

	#region Events
	public event UnityAction<WaterRation> DragStarted;
	public event UnityAction Dropped;
	public event UnityAction<bool> DragEnded;
	#endregion

	#region Class Methods
	protected override void Awake()
	{
		base.Awake();
		_collider = GetComponent<Collider>();
		Refresh();
	}

	protected override void OnEnable() 
	{
		base.OnEnable();
		// Resets the scale that PlayDrinkAnimation shrinks to zero, so a reactivated slot shows at
		// full size.
		_rationDisplay.transform.localScale = Vector3.one;
		Refresh();
	}

	public void SetWaterRation(E_WaterType waterType, float waterQuantity)
	{
		_waterType = waterType;
		_waterQuantity = waterQuantity;
		Refresh();
	}

	/// <summary>
	/// Example: a stocked ration of 2 with a supply Value of 1.5 becomes unavailable, gets tinted
	/// _disabledColor and has its collider disabled. An unstocked ration is available whenever its
	/// quantity is above 0.
	/// </summary>
	public void Refresh()
	{
		if (_stocked)
			_Available = (TPSingleton<WaterSupplies>.Get().GetSupplies(_waterType).Value >= _waterQuantity);
		else
			_Available = (_waterQuantity > 0);

		if (_rationDisplay != null)
		{
			_rationDisplay.spriteName = _maxWaterQuantityToSpriteName.GetStringForValue(_waterQuantity);
			_rationDisplay.color = _Available ? Color.white : _disabledColor;
		}
		if (_waterQuantityLabel != null)
			_waterQuantityLabel.text = string.Format("{0}", _waterQuantity);
	}

	/// <summary>
	/// With disable true, both colliders are turned off. With false, the tooltip collider comes
	/// back and the drag collider returns to _available, so an unavailable ration stays
	/// undraggable.
	/// </summary>
	public void ForceDisableAllColliders(bool disable)
	{
		if (_collider != null)
			_collider.enabled = disable ? false : _available;
        if (_tooltipCollider != null)
            _tooltipCollider.enabled = !disable;
	}

    /// <summary>
    /// Only unstocked rations animate: the sprite scales to zero over duration. Stocked rations
    /// finish at once.
    /// </summary>
    public IEnumerator PlayDrinkAnimation(float duration)
	{
		if (!_Stocked)
		{
			_tween = DOTween.Sequence();
			_tween.Append(DOTween.To(() => { return _rationDisplay.transform.localScale; }, (v) => { _rationDisplay.transform.localScale = v; }, Vector3.zero, duration).SetEase(Ease.InOutSine));
			yield return _tween.WaitForCompletion();
			_tween = null;
		}
		yield break;
	}

	/// <summary>
	/// Fades the first child UIWidget's alpha to 0. The final callback deactivates the object and
	/// restores the original colour, so the slot looks normal when it is re-enabled.
	/// </summary>
	public IEnumerator FadeOut(float duration)
	{
		if (!_Stocked)
		{
			UIWidget widget = GetComponentInChildren<UIWidget>();
			Color initialColor = widget.color;
			_tween = DOTween.Sequence();
			_tween.Append(DOTween.To(() => { return widget.color.a; }, (a) => { widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, a); }, 0.0f, duration).SetEase(Ease.InOutSine));
			_tween.AppendCallback(() => { gameObject.SetActive(false); widget.color = initialColor; });
			yield return _tween.WaitForCompletion();
			_tween = null;
		}
		yield break;
	}

	/// <summary>
	/// Completing the sequence fires its callbacks, so a fade still deactivates the object and
	/// restores the colour.
	/// </summary>
	public void FinishInstantly()
	{
		if (_tween != null)
			_tween.Complete(true);
	}
	#region Input
	protected void StartDrag()
	{
		if (DragStarted != null)
			DragStarted(this);
	}
	protected void Drop()
	{
		if (Dropped != null)
			Dropped();
	}
	public void EndDrag(bool cancel)
	{
		UICamera.onClick -= UICameraOnClick;
		if (DragEnded != null)
			DragEnded(cancel);
	}

	/// <summary>
	/// A Tap0 click begins a drag and listens for the next click anywhere, which either drops or
	/// cancels.
	/// </summary>
	void OnClick()
	{
		if (UICamera.currentTouchID == (int)TouchId.Tap0)
		{
			StartDrag();
			UICamera.onClick += UICameraOnClick;
		}
	}
	/// <summary>
	/// A later Tap1 click drops the ration. A Tap0 click cancels the drag and unsubscribes, through
	/// EndDrag.
	/// </summary>
	private void UICameraOnClick(GameObject clickedObject)
	{
		if (UICamera.currentTouchID == (int)TouchId.Tap1)
			Drop();
		if (UICamera.currentTouchID == (int)TouchId.Tap0)
			EndDrag(true);
	}

	/// <summary>
	/// A Tap0 drag uses the same click-listening mode as OnClick. A Tap1 drag is finished in
	/// OnDragEnd.
	/// </summary>
	private void OnDragStart() 
	{
		if (UICamera.currentTouchID == (int)TouchId.Tap1)
		{
			StartDrag();
		}
		else if (UICamera.currentTouchID == (int)TouchId.Tap0)
		{
			StartDrag();
			UICamera.onClick += UICameraOnClick;
		}
	}
	/// <summary>
	/// Only a Tap1 drag ends here, by dropping and then ending without cancel.
	/// </summary>
	private void OnDragEnd() 
	{
		if (UICamera.currentTouchID == (int)TouchId.Tap1)
		{
			Drop();
			EndDrag(false);
		}
	}
    #endregion

	#region Tooltip
	/// <summary>
	/// Example: hydration 2.5 gives Part1 with 100 and 2, plus Part2 with 50 for the fractional
	/// part. Hydration 0.4 gives Part1 with 40 and 1, with no Part2. Hydration of 0 or less shows
	/// no tooltip.
	/// </summary>
	protected void OnTooltip(bool show)
	{
		if (show)
		{
			float hydration = TPSingleton<WaterSupplies>.Get().GetHydration(_waterQuantity);
		 	if (hydration > 0)
			{
				string tootltipText = Localization.Format("WaterRation_Tooltip_Part1", 
		                                            Mathf.Round(100.0f * Mathf.Clamp01(hydration)),
		                                            Mathf.Max(1, (int)hydration));

				float fraction = hydration - (int)hydration;
				if (hydration > 1 && fraction > 0)
				{
					tootltipText += "\n" + Localization.Format("WaterRation_Tooltip_Part2", Mathf.Round(100.0f * fraction));
				}
		        UITooltip.Show(tootltipText);
			}
		}
		else
			UITooltip.Hide();
	}
	#endregion

	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion // Class Methods
}
