/*
 * Runs a popup for picking or assembling a battle and launching it. Awake fills a battle-ID
 * dropdown and several character dropdowns, hooks their change callbacks and the OK/Cancel
 * buttons, and hides the first child, which holds the visible window. Picking a battle ID copies
 * that battle's characters into the character dropdowns. Editing a character dropdown instead
 * builds a new battle and sets the ID list to "#Custom#". OK hides the window and passes the
 * current battle data to BattleLauncher, and Shift+B toggles the window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DeadIn
{
	/// <summary>
	/// Custom battle window.
	/// </summary>
	public class CustomBattlePopup : TPBehavior
	{
		[SerializeField] protected UIScrollablePopupList _battleIDList;
		[SerializeField] protected UIPopupList[] _battleCharacterIDLists;

		[SerializeField] protected UIButton _okButton;
		[SerializeField] protected UIButton _cancelButton;

		#region Data
		/// <summary>
		/// Battle that OK launches. It is set either by the battle-ID lookup or rebuilt from the
		/// character dropdowns, and it stays null when the lookup returns nothing.
		/// </summary>
		protected Battle.DataBattle _battleData;

		/// <summary>
		/// True while OnBattleIDSelectionChanged writes into the character dropdowns, so
		/// OnBattleCharacterIDSelectionChanged ignores those writes instead of replacing
		/// _battleData and switching the ID list to "#Custom#".
		/// </summary>
		protected bool _inBattleIDSelectionChangedCallback;

		#region Debug
		[Space(10)]
		public CustomBattlePopupDebug DbgDataCustomBattlePopup;
		#region Debug Data
		[System.Serializable]
		public class CustomBattlePopupDebug
		{

		}
		#endregion // Debug Data
		#endregion // Debug
		#endregion // Data

		#region Behavior
		// Awake
		protected override void Awake()
		{
			base.Awake();

			if (_battleIDList != null)
			{
				List<string> battleIDs = Battle.DataBattlesList.GetAllBattleIDs();
				_battleIDList.items = battleIDs;
				_battleIDList.onChange.Add(new EventDelegate(OnBattleIDSelectionChanged));
			}

			if (_battleCharacterIDLists != null)
			{
				// Every character dropdown gets this same list instance, with "#None#" first as
				// the empty-slot choice.
				List<string> npcIDs = new List<string> { "#None#" };
				npcIDs.AddRange( Battle.DataBattlesList.GetAllNpcIDs() );
				for (int i = 0; i < _battleCharacterIDLists.Length; i++)
				{
					_battleCharacterIDLists[i].items = npcIDs;
					_battleCharacterIDLists[i].onChange.Add(new EventDelegate(OnBattleCharacterIDSelectionChanged));
				}
			}

			if (_okButton != null)
			{
				_okButton.onClick.Add(new EventDelegate(OnOKButtonClicked));
			}

			if (_cancelButton != null)
			{
				_cancelButton.onClick.Add(new EventDelegate(OnCancelButtonClicked));
			}

			// The window starts hidden. Display, Hide and Toggle all act on this first child
			// rather than on this object, so this object itself stays active.
			transform.GetChild(0).gameObject.SetActive(false);
		}

		// Display
		public void Display()
		{
			transform.GetChild(0).gameObject.SetActive(true);
			// Resets the battle selection each time the window opens.
			_battleIDList.value = "#None#";
		}

		// Hide
		public void Hide()
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}

		// Toggle
		public void Toggle()
		{
			if (transform.GetChild(0).gameObject.activeSelf)
				Hide();
			else
				Display();
		}

		// When battle ID selection changed
		protected void OnBattleIDSelectionChanged()
		{
			// A battle id has been selected
			if (_battleIDList.value != "#Custom#")
			{
				// Get data
				_inBattleIDSelectionChangedCallback = true;
				_battleData = Battle.DataBattlesList.GetDataBattle(_battleIDList.value);

				// Update char IDs
				if (_battleCharacterIDLists != null)
				{
					// Both loops share i. The first fills one dropdown per Player2 character and
					// ignores characters beyond the dropdown count; the second clears the rest.
					// Example: with 2 characters and 4 dropdowns, dropdowns 0-1 come from the
					// battle and 2-3 become "#None#". With null data, all 4 become "#None#".
					int i = 0;

					if (_battleData != null)
					{
						for (; i < _battleData._Player2Characters.Count; i++)
						{
							if (i < _battleCharacterIDLists.Length)
								_battleCharacterIDLists[i].Set(_battleData._Player2Characters[i]._CharacterID, true);
						}
					}

					for (; i < _battleCharacterIDLists.Length; i++)
					{
						_battleCharacterIDLists[i].Set("#None#", true);
					}
				}
				_inBattleIDSelectionChangedCallback = false;
			}
		}

		// When battle character ID selection changed
		protected void OnBattleCharacterIDSelectionChanged()
		{
			// This is skipped while the battle-ID handler fills the dropdowns. Otherwise any
			// manual change rebuilds the whole battle from all dropdowns and sets the ID list to
			// "#Custom#", which OnBattleIDSelectionChanged leaves alone, so the new data is kept.
			if (!_inBattleIDSelectionChangedCallback)
			{
				// Construct new battle data
				_battleData = new Battle.DataBattle();
				for (int i = 0; i < _battleCharacterIDLists.Length; i++)
				{
					// Only real picks are added, in dropdown order, so empty slots between them
					// are dropped.
					if (_battleCharacterIDLists[i].value != "#None#")
						_battleData.AddPlayer2Character(_battleCharacterIDLists[i].value);
				}

				// Update list
				if (_battleIDList != null)
					_battleIDList.value = "#Custom#";
			}
		}

		// When OK button clicked
		protected void OnOKButtonClicked()
		{
			Hide();
			// Nothing launches if no battle was chosen or built, or if the lookup returned null;
			// the window closes either way.
			if (_battleData != null)
				TPSingleton<BattleLauncher>.Get().TryLaunchBattle(_battleData, null);
		}

		// When cancel button clicked
		protected void OnCancelButtonClicked()
		{
			Hide();
		}

		// DebugInputs
		protected override void DebugInputs()
		{
			base.DebugInputs();

			// Shift+B toggles the window.
			if (Input.GetKey(KeyCode.LeftShift))
			{
				if (Input.GetKeyDown(KeyCode.B))
				{
					Toggle();
				}
			}
		}
		#endregion // Behavior
	}
}
