/*
 * Wraps a button that is clickable and highlighted only when its enabled flag is set and the
 * inventory holds at least one "Orichalcum Bead". Clicks are forwarded through the Clicked event.
 */
using System;
using UnityEngine;

public class CustomizeButton : TPBehavior
{
	#region Fields

	[SerializeField]
	private ItemStock _itemStock;
	[SerializeField]
	private UIButton _button;
	[SerializeField]
	private UISprite _highlight;

	private bool _enabled;

	#endregion

	#region Main

	protected override void Awake()
	{
		base.Awake();
		//
		_itemStock.AssignedItemId = "Orichalcum Bead";
		//
		_button.onClick.Add(new EventDelegate(this.Button_OnClick));
	}

	#endregion

	#region Events

	public event Action Clicked;

	#endregion

	#region Interface

	public void Refresh()
	{
		// refresh stock
		_itemStock.RefreshQuantityContent();
		// refresh enabled
		Enabled = _enabled;
	}

	public bool Enabled
	{
		get { return _enabled && TPSingleton<Inventory>.Get().GetItemQuantity("Orichalcum Bead") >= 1; }
		// The requested flag is stored apart from the effective state so Refresh can apply it
		// again after the bead count changes. With zero beads, setting true stores true but leaves
		// the button disabled.
		set
		{
			_enabled = value;
			value = value && TPSingleton<Inventory>.Get().GetItemQuantity("Orichalcum Bead") >= 1;
			//
			_button.isEnabled = value;
			_highlight.gameObject.SetActive(value);
		}
	}

	#endregion

	private void Button_OnClick()
	{
		if (Clicked != null)
			Clicked();
	}
}
