/*
 * Lets the player choose up to three characters for a battle. On display, it gives one card in the
 * grid to each managed character, in order, and hides the spare cards. Characters already in
 * player 1's battle data start selected and locked. Clicking a card toggles it and keeps
 * `_selectedChoices` in step. When three are chosen, all unselected cards lock; when one of the
 * three is dropped, they unlock. The validate button needs at least one selection, and a stats
 * switch on any card flips every card.
 */
using System.Collections.Generic;
using System.Linq;
using DeadIn.Battle;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DeadIn
{
	public class BattleCharactersChoicePopup : FadingPopup
	{

		// === Constants ===============================================================================================
	#region


		#endregion
		// === Inspector fields ========================================================================================
	#region

		[Header("SUBCLASS: BattleCharactersChoicePopup", order = -1)]

		[Header("Action Actors Choice Popup")]
		[SerializeField] protected UILabel _title;
		[SerializeField] protected UIGrid _grid;
		[SerializeField] protected UIButton _validateButton;
		[SerializeField] protected UIToggle _allCharactersSelectedOverlay;

	#endregion
		// === Properties ==============================================================================================
	#region

		protected List<BattleCharacterChoice> _selectedChoices = new List<BattleCharacterChoice>();
	
	#endregion
		// === Unity Methods ===========================================================================================
	#region

		protected override void Awake()
		{
			base.Awake();

			// The call leaves out inactive children, so only cards active at `Awake` get their
			// events hooked.
			foreach (BattleCharacterChoice choice in _grid.GetComponentsInChildren<BattleCharacterChoice>())
			{
				choice.Clicked += OnBattleCharacterChoiceClicked;
				choice.SwitchStatsDisplayButtonClicked += OnBattleCharacterChoiceSwitchStatsDisplayButtonClicked;
			}
		}


		public override void OnPopupDisplay()
		{
			base.OnPopupDisplay();

			// Inactive cards are included, because spare cards hidden on an earlier display must
			// be reusable.
			var choices = _grid.GetComponentsInChildren<BattleCharacterChoice>(true);
			var choosenCharacters =
				TPSingleton<BattleLauncher>.Get()._BattleData._Player1Characters;

			// Reset choice
			_selectedChoices.Clear();

			// Set UI
			_validateButton.isEnabled = choosenCharacters.Count > 0;
			// The overlay is on from three characters up; the second argument false sets it
			// without a change notification.
			_allCharactersSelectedOverlay.Set(choosenCharacters.Count >= 3, false);

			// Define _title according to content
			_title.text = Localization.Format(
				"BattleCharactersChoicePopup_Title",
				choosenCharacters.Count, 3);

			// Assumes the grid holds at least as many cards as there are managed characters.
			for (int i = 0; i < TPSingleton<CharactersManager>.Get()._Characters.Count; i++)
			{
				choices[i].SetCharacter(TPSingleton<CharactersManager>.Get()._Characters[i]);
				choices[i].gameObject.SetActive(true);

				int characterChoosenIndex = choosenCharacters.FindIndex(
					x => x._CharacterID == choices[i]._BattleCharacterData._CharacterID);

				// Characters already chosen are shown selected and locked and count in
				// `_selectedChoices`, so the running count starts at the chosen count.
				if (characterChoosenIndex >= 0)
				{
					choices[i].Selected = true;
					choices[i].Locked = true;
					_selectedChoices.Add(choices[i]);
				}
				else
				{
					choices[i].Selected = false;
					// Unchosen cards start locked when three characters are already chosen.
					choices[i].Locked = choosenCharacters.Count >= 3;
				}
			}
			
			for (int i = TPSingleton<CharactersManager>.Get()._Characters.Count; i < choices.Length; i++)
			{
				// Hide the rest of the elements
				choices[i].gameObject.SetActive(false);
			}
		}


	#endregion
		// === Public API ==============================================================================================
	#region


		public List<BattleCharacterChoice>	_SelectedChoices
		{
			get { return _selectedChoices; }
		}


	#endregion
		// === NGUI Inspector Callbacks ================================================================================
	#region

		
		public void	OnBattleCharacterChoiceClicked(BattleCharacterChoice sender)
		{
			// Unlock every unselected character when deselecting one of the 3 selected characters
			if (sender.Selected && _selectedChoices.Count == 3)
			{
				// This runs before `Selected` flips, so a selected sender with three choices means
				// one of the three is being dropped.
				foreach (var choice in _grid.GetComponentsInChildren<BattleCharacterChoice>())
				{
					if (!choice.Selected)
					{
						choice.Locked = false;
					}
				}
			}

			// Setting `Selected` also moves the card's NGUI depth up or down.
			sender.Selected = !sender.Selected;
			if (sender.Selected)
			{
				_selectedChoices.Add(sender);
			}
			else
			{
				_selectedChoices.Remove(sender);
			}

			// For example, with two selected, picking a third makes the count 3, and every
			// remaining unselected card locks.
			if (sender.Selected && _selectedChoices.Count == 3)
			{
				foreach (var choice in _grid.GetComponentsInChildren<BattleCharacterChoice>())
				{
					if (!choice.Selected)
					{
						choice.Locked = true;
					}
				}
			}

			_validateButton.isEnabled = _selectedChoices.Count > 0;
			// Unlike on display, the second argument true here lets the overlay toggle send its
			// change notification.
			_allCharactersSelectedOverlay.Set(_selectedChoices.Count >= 3, true);

			_title.text = Localization.Format(
				"BattleCharactersChoicePopup_Title",
				_selectedChoices.Count, 3, false);
		}


		public void OnBattleCharacterChoiceSwitchStatsDisplayButtonClicked()
		{
			// All cards switch together so the whole grid shows the same stats view.
			foreach (var choice in _grid.GetComponentsInChildren<BattleCharacterChoice>())
			{
				choice.SwitchStatsDisplay();
			}
		}


		#endregion
		// === DEBUG ===================================================================================================
	#region

		
		#region Debug Data
		
		[System.Serializable]
		public class DebugData
		{
		}
		
		
		#endregion
		public	DebugData	CustomDebug;


		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
	}
}
