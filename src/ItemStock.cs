/*
 * Shows one item's sprite, name and current inventory quantity, and can animate changes to that
 * quantity. Assigning an item ID re-applies the auto-refresh settings, which adds or removes the
 * inventory-change listener, and then redraws the sprite, name and count. With auto-refresh on, a
 * change to the assigned item either redraws the count or runs TweenTo as a coroutine. TweenTo
 * builds a DOTween sequence that floats a coloured +N/-N label, punches the count label and swaps
 * in the new quantity partway through. It then waits, plays an optional disappear animation and
 * may destroy the object. Init sets the old quantity that is shown until that swap.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class ItemStock : TPBehavior
{
	#region Variables
	[SerializeField] protected string _assignedItemId;
	[SerializeField] protected AutoRefreshInfo _autoRefreshInfo;

	[SerializeField] protected int _underThisAmountIsBad;

	[SerializeField] protected TweenParams _tweenParams;
	
	[SerializeField] protected float _posYOffsetAnim;
	
	[Header("Appear Anim")]
	[Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField] protected TweenType _appearAnimType;
	[Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField] protected TweenType _disappearAnimType;
	
	[SerializeField] protected UISprite _itemSprite;
	[SerializeField] protected UILabel _quantityLbl;
	[SerializeField] protected UILabel _addedQuantityLbl;
	[SerializeField] protected UILabel _itemNameLbl;
	[SerializeField] protected GameObject _lblsContainer;
	
	[FormerlySerializedAs("_animationCurve")]
	[SerializeField] protected DataAnimationCurve _animationCurveLblMove;
	
	[SerializeField] protected AudioSource _itemAddedSfx, _itemRemovedSfx;

    [Tooltip("If set, will use this duration; else, will use the default one from EffectsLog (also taking skipMode into account)")]
    [SerializeField] protected float _overrideAppearDuration = -1;
    [Tooltip("If set, will use this duration; else, will use the default one from EffectsLog (also taking skipMode into account)")]
    [SerializeField] protected float _overrideDisappearDuration = -1;
    #endregion
	
	#region Properties
	protected Tween _tween = null;

	protected int _oldQuantity;
	
	protected bool _finishInstantly = false;
	#endregion
	
	#region Main Workflow
	protected override void Awake()
	{
		base.Awake();

		if (!string.IsNullOrEmpty(_assignedItemId))
		{
			AssignedItemId = _assignedItemId;
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Auto-refreshing stocks are redrawn by inventory events, so only the others refresh on
		// enable.
		if(!_autoRefreshInfo.AutoRefresh)
		{
			RefreshContent();
		}
	}

	private void OnDestroy()
	{
		Inventory inventory = Inventory.Get(true);
		if(_autoRefreshInfo.AutoRefresh && inventory != null)
		{
			// Removes the listener so the inventory event stops calling into this destroyed
			// component.
			inventory._OnInventoryChanged.RemoveListener(OnInventoryChanged);
		}
	}

	public void Init(string itemId, int oldQuantity)
	{
		AssignedItemId = itemId;
		// Set after AssignedItemId, whose refresh already shows the current quantity; _oldQuantity
		// is only displayed once TweenTo starts.
		_oldQuantity = oldQuantity;
	}

	#endregion
	
	#region Refresh
	public virtual void RefreshContent()
	{
		RefreshQuantityContent();
	}
	
	public virtual void RefreshAssignedItemContent()
	{
		var item = DataLookup.GetItem(_assignedItemId);
		
		if(item == null)
		{
			if(_itemSprite != null)
			{
				// A missing item still gets a visible placeholder sprite before the error is
				// logged.
				_itemSprite.spriteName = "placeholder";
			}
			
			TPDebug.LogError("RefreshAssignedItemContent() => ITEM " + _assignedItemId + " NOT FOUND", this);
			return;
		}
		
		if(_itemSprite != null)
		{
			_itemSprite.spriteName = (string.IsNullOrEmpty(item._SpriteName)) ? "placeholder" : item._SpriteName;
		}

		if (_itemNameLbl)
		{
			_itemNameLbl.text = item._Name;
		}
		
		RefreshQuantityContent();
	}
	
	public virtual void RefreshQuantityContent()
	{
		DataItem item = DataLookup.GetItem(_assignedItemId);
		
		if(item == null)
		{
			return;
		}
		
		int quantity = Inventory.Get(false).GetItemQuantity(_assignedItemId);
		
		if(_quantityLbl != null)
		{
			// Quantities below the threshold get the NGUI colour tag [FF0000]; for example, a
			// threshold of 1 and a quantity of 0 give a red 0.
			_quantityLbl.text = ((quantity < _underThisAmountIsBad) ? "[FF0000]" : string.Empty) + quantity;
		}
	}
	#endregion
	
	#region Setters
	public virtual string AssignedItemId
    {
        get { return _assignedItemId; }
        set
        {
			_assignedItemId = value;
			
			// Re-applying the current settings removes the existing listener before adding it
			// again, so repeated assignments do not add extra subscriptions.
			SetAutoRefreshSettings(_autoRefreshInfo.AutoRefresh, _autoRefreshInfo.TweenOnRefresh);
			
            RefreshAssignedItemContent();
        }
    }
	
	public virtual int UnderThisAmountIsBad
    {
        get { return _underThisAmountIsBad; }
        set
        {
			_underThisAmountIsBad = value;
			
			RefreshContent();
        }
    }
	
	public virtual void SetAutoRefreshSettings(bool autoRefresh, bool tweenOnRefresh)
	{
		// The listener is removed only if the current settings added it, which keeps removals and
		// additions paired.
		if(_autoRefreshInfo.AutoRefresh)
		{
			Inventory.Get(false)._OnInventoryChanged.RemoveListener(OnInventoryChanged);
		}
		
		//Parameters
		_autoRefreshInfo.AutoRefresh = autoRefresh;
		_autoRefreshInfo.TweenOnRefresh = tweenOnRefresh;
		
		//Re-subscribe
		if(_autoRefreshInfo.AutoRefresh)
		{
			Inventory.Get(false)._OnInventoryChanged.AddListener(OnInventoryChanged);
		}
	}
	#endregion
	
	#region Tween
	public IEnumerator TweenTo(int quantityToAdd, float duration = -1, float waitDuration = -1)
	{
		_finishInstantly = false;

		//Prepend the _appearAnimType if any. Very bad since it uses DL's animation type but we won't mess with the current tween else ->
		Tween tweenToPrepend = null;
		if(_appearAnimType != TweenType.None)
		{
			// An override of -1 means the EffectsLog default appear duration is used.
			tweenToPrepend = EffectsLog.Get(false).TweenForType(gameObject, _appearAnimType, true, 0, 1, _overrideAppearDuration != -1 ? _overrideAppearDuration : EffectsLog.Get(false)._DLE_AppearDuration);
		}
		
		//Kill OUR OWN TWEEN if it's running ("the old one")
		if(_tween != null && _tween.IsPlaying())
		{
			// Kill(true) completes the previous sequence first, so its callbacks, including the
			// quantity refresh, run before the new sequence replaces it.
			_tween.Kill(true);
		}
		
		bool isPositive = quantityToAdd > 0;

		// A value of -1 for either argument falls back to the serialized tween parameters.
		if(duration == -1) { duration = _tweenParams.Duration; }
		if(waitDuration == -1) { waitDuration = _tweenParams.PostTweenWaitDuration; }
		
		PlayTweenSfx(isPositive);
		
		Sequence seq = DOTween.Sequence();
		
		//So the old quantity and the new one are applied at the proper timings
		_tween = seq;
		
		float currentTweenDuration = 0;
		float startTweenTime = 0;
		
		//Move animation over the added quantity
		if(_addedQuantityLbl != null)
		{
			_addedQuantityLbl.text = ((isPositive) ? "[119000]" : "[FF0000]") + (isPositive ? "+" : string.Empty) + quantityToAdd + "[-]";

			if (_lblsContainer == null)
			{
				_lblsContainer = _addedQuantityLbl.gameObject;
			}
			
			if(_lblsContainer)
			{
				// The label starts at zero scale so it pops in through the OutBack scale during
				// the first quarter of the duration.
				_lblsContainer.transform.localScale = Vector3.zero;
				
				//Pos
				seq.Insert(0, _lblsContainer.transform.DOLocalMoveY((isPositive) ? _posYOffsetAnim : -_posYOffsetAnim, duration).SetRelative().SetEase(_animationCurveLblMove.Curve));

				//Scale
				seq.Insert(0, _lblsContainer.transform.DOScale(1, (duration * 0.25f)).SetEase(Ease.OutBack));
			}
			
			if(_quantityLbl)
			{
				// The count label keeps the old quantity until the inserted callback swaps in the
				// current one.
				_quantityLbl.text = _oldQuantity.ToString();
			}
			
			// Example: with a duration of 1, the punch below starts at 0.5 and each half-loop
			// lasts (1 - 0.8) * 0.5 = 0.1, so the count changes at 0.6. Without the added label,
			// the punch starts at 0 with half-loops of 0.5.
			currentTweenDuration = duration * 0.8f;
			startTweenTime = duration * 0.5f;
		}
		
		//Punch scale over the new quantity
		if(_quantityLbl != null)
		{
			float loopDuration = (duration - currentTweenDuration) * 0.5f;
			// Gains enlarge the label and losses shrink it, and the Yoyo second loop brings it
			// back to its starting scale.
			float targetScale = (quantityToAdd > 0) ? 1.2f : 0.8f; //ref : 1
			
			seq.Insert(startTweenTime, 
				_quantityLbl.transform.DOScale(targetScale, loopDuration).SetLoops(2, LoopType.Yoyo).SetEase(_tweenParams.Easing).SetSpeedBased(_tweenParams.SpeedBased)
			);
			// The refresh is placed at the end of the first half-loop, when the label is at its
			// largest or smallest.
			seq.InsertCallback(loopDuration + startTweenTime, RefreshQuantityContent).OnComplete(OnTweenFinished);
		}

        //"Extra tweens" (if needed)
        if (tweenToPrepend != null)
        {
            // Prepending pushes everything already inserted to start after the appear animation.
            seq.Prepend(tweenToPrepend);
        }

		// _tween is the same object as seq, so this waits for the whole sequence, including the
		// prepended part.
		yield return _tween.WaitForCompletion();

		//Can be multipy by SkipMode so 0 is maximum speed
		yield return new WaitForSeconds((_finishInstantly) ? waitDuration / SettingsManager.Get(false)._DLE_SpeedMultMax : waitDuration);

		if(_disappearAnimType != TweenType.None)
		{
			Tween tween = EffectsLog.Get(false).TweenForType(gameObject, _disappearAnimType, 
				false, 1, 0, _overrideDisappearDuration != -1 ? _overrideDisappearDuration : EffectsLog.Get(false)._DLE_DisappearDuration);
			
			if (tween != null)
			{
				yield return tween.WaitForCompletion();
			}
		}
		
		// Any destruction comes last, so the wait and the disappear animation play out first.
		yield return OnTweenIsCompletelyFinished();
	}
	
	public IEnumerator TweeningRefresh(int offset)
	{
		if(_quantityLbl == null)
		{
			// Without a count label nothing is animated and the count is not refreshed either.
			yield break;
		}
		
		//Tween
		yield return TweenTo(offset);
	}
	
	public void OnLoop()
	{
		// The count is refreshed only when exactly one loop has completed.
		if(_tween != null && _tween.CompletedLoops() == 1)
		{
			//Change the quantity in the middle of the tween
			RefreshQuantityContent();
		}
	}
	
	public void OnTweenFinished()
	{
		
	}
	
	protected IEnumerator OnTweenIsCompletelyFinished()
	{
		if(_tweenParams.DestroyOnTweenEnd)
		{
			Destroy(gameObject);
		}
		
		yield break;
	}
	
	public void FinishInstantly()
	{
		// Jumps the running sequence to its end with callbacks, so the count is updated, and marks
		// the following wait to be shortened.
		_tween.Complete(true);

		_finishInstantly = true;
	}

	protected void PlayTweenSfx(bool isPositive)
	{
		if(isPositive && _itemAddedSfx != null)
		{
			_itemAddedSfx.Play();
		}
		else if(!isPositive && _itemRemovedSfx != null)
		{
			_itemRemovedSfx.Play();
		}
	}
	#endregion
	
	#region Callbacks
	//Inventory
    protected virtual void OnInventoryChanged(DataInventoryEntry inventoryEntry, int offset)
	{
		// Events for other items are ignored.
		if(inventoryEntry.ItemId == AssignedItemId)
		{
			// A coroutine cannot be started on an inactive object, so inactive stocks just redraw
			// without the animation.
			if(_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
			{
				StartCoroutine(TweeningRefresh(offset));
			}
			else
			{
				RefreshQuantityContent();
			}
		}
	}
	
	protected virtual void OnTooltip(bool show)
	{
		if(show)
		{
			DataItem item = DataLookup.GetItem(_assignedItemId);
			if(item != null)
			{
				// The tooltip text is built from the item's data and the current inventory count.
				UITooltip.Show(item.GetTooltipText(Inventory.Get(false).GetItemQuantity(_assignedItemId)));
			}
		}
		else
		{
			UITooltip.Hide();
		}
	}
	#endregion
}
