using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class TPOverlay : TPSingleton<TPOverlay>
{
#region Inspector
	/// <summary>
    /// This will be executed if the Overlay is the one that was
    /// clicked by the player.
    /// </summary>
	public List<EventDelegate>	OnClickDel;

	[System.Serializable]
	public class TPOverlayDebug
	{}
	public TPOverlayDebug	CustomDebug;

	public UIPanel	Panel;
	public float	FadeDuration = 0.2f;
#endregion

#region Public Members
	public Color Tint
	{
		get
		{
			// Alpha is reported as at least one 8-bit step, so a fade-in started from a faded-out
			// sprite still targets a visible value.
			return new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, Mathf.Clamp(_sprite.color.a, __MIN_ALPHA_WHEN_ENABLED, 1.0f));
		}
		set
		{
			// A fully transparent tint is stored as the minimum alpha, keeping later fade-ins from
			// targeting zero.
			if (value.a == 0.0f)
			{
				value.a = __MIN_ALPHA_WHEN_ENABLED;
			}
			
			_sprite.color = value;
		}
	}
	
	public TPBehavior _LastEnablingBehavior { get; private set; }
#endregion
#region Private Members
	private UISprite		_sprite;
	private Collider		_blockingCollider;
	private UIRoot			_uiRoot;
	private int				_backupDepth;
#endregion
	// tween alpha behaviour flaw: if disabling the overlay and immediately enabling it again with a new owner, the following will happen :
	// - the tween will set alpha to zero because it has to be disabled (without waiting 
	// - the new owner will setup the depth and the waiting blocking collider
	// - the alpha will be set to zero too, so the owner which will be the last will have its behaviour available without seeing it
	// Solution : avoid the alpha to zero when the last enabling setter is not null
	private bool			_dontSetAlphaToZeroOnTweenStart;
	
	// constants
	private const float	__MIN_ALPHA_WHEN_ENABLED = 1.0f / 255.0f; // 0.003921569
	
	protected override void Awake()
	{
		base.Awake();
		
		_sprite				= GetComponent<UISprite>();
		_blockingCollider	= GetComponent<Collider>();
		_uiRoot				= TPHelpers.FindInParents<UIRoot>(gameObject);

		if (!Panel)
		{
			Panel = transform.parent.GetComponent<UIPanel>();
		}
	}
	
	/// <summary>
	/// Resizes the sprite every frame to cover the whole UI: the screen size under Flexible
	/// scaling, otherwise the root's manual size.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		
		int	scaledWidth = 0;
		int	scaledHeight = 0;
		if (_uiRoot == null)
		{
			TPDebug.LogError("TPOverlay can't work without a UIRoot.", this);
			return;
		}

		if (_uiRoot.scalingStyle == UIRoot.Scaling.Flexible)
		{
			scaledWidth = Screen.width;
			scaledHeight = Screen.height;
		}
		else
		{
			scaledWidth = _uiRoot.manualWidth;
			scaledHeight = _uiRoot.manualHeight;
		}

		if (_sprite.width != scaledWidth)
		{
			_sprite.width = scaledWidth;
		}
		if (_sprite.height != scaledHeight)
		{
			_sprite.height = scaledHeight;
		}
	}
	
	/// <summary>
	/// Passing fadeDuration -1 uses FadeDuration; an overrideDepth of 0 or more is used as is,
	/// otherwise the panel sits one below the firer's panel. firer is dereferenced when no override
	/// is given, so it must not be null then.
	/// </summary>
	public void	Enable(bool enable, TPBehavior firer, float fadeDuration = -1.0f, int overrideDepth = -1)
	{
		_dontSetAlphaToZeroOnTweenStart = false;
		if (enable)
		{
			// Enabling while another owner holds the overlay starts from the minimum alpha instead
			// of zero, per the flaw described above.
			if (_LastEnablingBehavior != null)
			{
				_dontSetAlphaToZeroOnTweenStart = true;
			}
			_LastEnablingBehavior = firer; 
			_blockingCollider.enabled = true;
		}
		else
		{
			_LastEnablingBehavior = null;
			// Disabling drops every click delegate, so callers must register again after each
			// enable.
			OnClickDel.Clear();
		}
		
		if (Panel != null)
		{
			if (overrideDepth > -1)
			{
				Panel.depth = overrideDepth;
			}
			else
			{
				UIPanel panel = firer.GetComponent<UIPanel>();
				if (panel != null)
				{
					Panel.depth = panel.depth - 1;
				}
			}
		}
		else
		{
			TPDebug.LogWarning("Panel not specified for the overlay", this);
		}

		float			currentAlpha = Tint.a;
		// Fade-in runs from near zero up to the current tint alpha; fade-out runs from the current
		// alpha down to zero.
		_sprite.alpha = enable ? (_dontSetAlphaToZeroOnTweenStart ? __MIN_ALPHA_WHEN_ENABLED : 0.0f) : currentAlpha;
		TweenAlpha	tweenAlpha = TweenAlpha.Begin(gameObject, fadeDuration == -1.0f ? FadeDuration : fadeDuration, enable ? currentAlpha : 0.0f, 0.0f);
		
		if (!enable)
		{
			// The collider stays on until the fade-out finishes, so clicks stay blocked during the
			// fade.
			tweenAlpha.AddOnFinished(OnTweenFinished);
		}
	}
	
	private void OnTweenFinished()
	{
		_blockingCollider.enabled = false;
	}

	/// <summary>
	/// EventDelegate.Set replaces any delegate already in the list; oneShot removes it after its
	/// first run.
	/// </summary>
	public void	SetOnClickDelegate(EventDelegate.Callback onClickCallback, bool oneShot = true)
	{
		EventDelegate del = new EventDelegate(onClickCallback);
		del.oneShot = oneShot;
		EventDelegate.Set(OnClickDel, del);
	}
	
	/// <summary>
	/// Ignored unless currentOwner is the behaviour that last enabled the overlay.
	/// </summary>
	public void TransferOwnership(TPBehavior currentOwner, TPBehavior newOwner)
	{
		if (_LastEnablingBehavior != currentOwner)
		{
			if (_extendedDebug.Logs)
			{
				TPDebug.LogWarning(string.Format("Trying to transfer ownership from {0} to {1}, but the current owner is {2}. Aborting...", currentOwner, newOwner, _LastEnablingBehavior), this);
			}
			return;
		}

		_LastEnablingBehavior = newOwner;
	}
	
	public void OnClick()
	{
		if (EventDelegate.IsValid(OnClickDel))
		{
			EventDelegate.Execute(OnClickDel);
		}
	}
#region Debug enabler
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
#endregion
}
