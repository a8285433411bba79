using UnityEngine;

/// <summary>
/// A button usable only while the inventory holds the items it requires: it is enabled or disabled
/// whenever the inventory changes and when the popup holding it is displayed. Subclasses add their
/// own conditions in RefreshState and the events those depend on in SubscribeToTargetEvents.
/// </summary>
[RequireComponent(typeof(UIButton))]
public class ItemRequiringBtn : TPBehavior
{
	#region Inspector

	[SerializeField, Tooltip("Items (and quantities) the inventory must hold for the button to be enabled.")]
	protected DataInventoryEntry[] _requiredItems;

	#endregion

	#region Fields

	protected UIButton _btn;
	private bool _subscribed;

	#endregion

	#region Unity methods

	protected override void Awake()
	{
		base.Awake();
		_btn = GetComponent<UIButton>();
	}

	protected virtual void Start()
	{
		if (!_subscribed)
		{
			_subscribed = true;
			SubscribeToTargetEvents();
		}
		RefreshState();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Before Start the managers the state reads may not be awake yet.
		if (_subscribed)
		{
			RefreshState();
		}
	}

	#endregion

	#region ItemRequiringBtn methods

	/// <summary>
	/// Listens to what the button's state depends on. Called once, at Start.
	/// </summary>
	protected virtual void SubscribeToTargetEvents()
	{
		TPSingleton<Inventory>.Get()._OnInventoryChanged.AddListener(OnInventoryChanged);

		// A popup stays active while hidden, so OnEnable doesn't come again when it is shown: the
		// state is refreshed each time the popup holding the button is displayed, for what changed
		// meanwhile without an event the button listens to (the fire, for cooking).
		FadingPopup popup = gameObject.FindInParents<FadingPopup>();
		if (popup != null)
		{
			popup.Events.OnDisplay.AddListener(RefreshState);
		}
	}

	public virtual void RefreshState()
	{
		if (_btn == null)
		{
			return;
		}

		_btn.isEnabled = _ItemsRequirementsMet;
	}

	/// <summary>
	/// True when the inventory holds at least the required quantity of every required item.
	/// </summary>
	protected bool _ItemsRequirementsMet
	{
		get
		{
			if (_requiredItems == null)
			{
				return true;
			}

			for (int i = 0; i < _requiredItems.Length; i++)
			{
				if (_requiredItems[i] != null && TPSingleton<Inventory>.Get().GetItemQuantity(_requiredItems[i].ItemId) < _requiredItems[i].Quantity)
				{
					return false;
				}
			}
			return true;
		}
	}

	protected void OnInventoryChanged(DataInventoryEntry inventoryEntry, int offset)
	{
		RefreshState();
	}

	#endregion

	#region DEBUG

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
