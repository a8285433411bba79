using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Trait choice popup for a level-up, either for a camp character or for a TraitsCustomizer; only
/// one of the two targets is set at a time.
/// </summary>
public class LevelUpPopup : TPBehavior
{
	#region Debug
	[Serializable]
	public class LevelPopupDebug {}
	public LevelPopupDebug CustomDebug;
	#endregion

	#region Unity Editor Params
	[Header("Not popup elements")]
	[SerializeField]
	protected UIButton _openPopupButton;
		[SerializeField]
		protected UISprite _fxLvlUpSprite;
	[SerializeField]
	protected UIButton _nextCharacterButton;
	[SerializeField]
	protected UIButton _previousCharacterButton;

	[Header("Trait selection")]
	[SerializeField]
	protected UILabel _title;
	[SerializeField]
	protected UILabel _choiceTitle;
	[SerializeField]
	protected UIScrollView _traitChoicesScrollView;
	[SerializeField]
	protected UIGrid _traitChoicesHolder;
	[SerializeField]
	protected UIButton _validateButton;

	[Header("Reroll")]
	[SerializeField]
	protected UIButton _rerollButton;
	[SerializeField]
	protected Transform _rerollDleHolder;
	[SerializeField]
	protected TraitDisplay _rerollAddTraitDleRef;

	[Space]
	[SerializeField]
	protected UIButton _closeButton;
	#endregion
	
	#region Internal References
	protected TPAnimatedDisplay _animatedDisplay;

	protected List<TraitDisplay> _traitDisplays;

	protected CharacterEntity _character;
	
	protected TraitsCustomizer _traitsCustomizer;

	protected UIToggle _currentToggle;
	protected DataTrait _selectedTrait;

	protected TraitDisplay _currentRerollDle;
	#endregion

	#region Properties
	/// <summary>
	/// Returns the currently selected character.
	/// </summary>
	public CharacterEntity TargetCharacter
	{
		get { return _character; }
		set
		{
			_character = value;
			
			// Make pop open button appear or not
			_openPopupButton.gameObject.SetActive(_character != null && _character._LevelUpCount > 0);
			_fxLvlUpSprite.gameObject.SetActive(_character != null && _character._LevelUpCount > 0);
			_closeButton.isEnabled = _character != null;

			// Setting a character clears the customizer, and the customizer setter clears the
			// character in return; null is checked so the two setters do not keep calling each
			// other.
			if (value != null)
				TraitsCustomizer = null;
		}
	}

	/// <summary>
	/// Returns the used traits customizer.
	/// </summary>
	public TraitsCustomizer TraitsCustomizer
	{
		get { return _traitsCustomizer; }
		set
		{
			_traitsCustomizer = value;
			if (value != null)
				TargetCharacter = null;
		}
	}

	/// <summary>
	/// Returns visibility status of the popup.
	/// </summary>
	public bool _Visible { get; private set; }

	public event UnityAction TraitAdded;
	#endregion

	#region Mono behaviour
	protected override void Awake()
	{
		// Parent call
		base.Awake();

		// Get refs
		_animatedDisplay = GetComponent<TPAnimatedDisplay>();
		_traitDisplays = new List<TraitDisplay>(_traitChoicesHolder.GetComponentsInChildren<TraitDisplay>(true));

		EventDelegate.Add(_openPopupButton.onClick, Display);
	}
	#endregion
	#region Data methods
	/// <summary>
	/// Resets the selected UIToggle and the selected trait.
	/// </summary>
	protected void ResetSelectedTrait()
	{
		if (_currentToggle != null)
			_currentToggle.Set(false);
		_currentToggle = null;
		_selectedTrait = null;
	}


	#endregion
	#region Display methods
	/// <summary>
	/// Sets the whole UI of the popup based on its TargetCharacter to show relevant data for the player.
	/// Starts the popup openning coroutine.
	/// </summary>
	public void Display()
	{
		// Skipped while the display animation runs, so a second click does not start another
		// opening.
		if (!_animatedDisplay._IsDisplaying)
			StartCoroutine(Display_Coroutine());
	}
	/// <summary>
	/// Popup opening coroutine to update visibility.
	/// </summary>
	protected IEnumerator Display_Coroutine()
	{
		// Make sure popup is visible
		_Visible = true;

		// Refresh UI
		Refresh();
		
		// Disable touches
		_openPopupButton.isEnabled = false;
		// Character switching is locked while the popup is open, so the target cannot change under
		// a pending choice.
		_nextCharacterButton.isEnabled = false;
		_previousCharacterButton.isEnabled = false;
		
		// Enable UI 3D
		yield return _animatedDisplay.Display(true);
		
		// Reposition UI
		_traitChoicesHolder.Reposition();
		_traitChoicesScrollView.ResetPosition();
	}

	/// <summary>
	/// Starts the popup hiding coroutine.
	/// </summary>
	public void Hide()
	{
		if (!_animatedDisplay._IsHiding)
			StartCoroutine(Hide_Coroutine());
	}
	/// <summary>
	/// Popup hiding coroutine to update visibility.
	/// </summary>
	protected IEnumerator Hide_Coroutine()
	{
		// Hide level up button
		if (TargetCharacter == null || TargetCharacter._LevelUpCount <= 0)
		{
			_openPopupButton.gameObject.SetActive(false);
			_fxLvlUpSprite.gameObject.SetActive(false);
		}
		
		// Disable UI 3D
		yield return _animatedDisplay.Display(false);
		
		// Reactivate touches
		_openPopupButton.isEnabled = true;
		_nextCharacterButton.isEnabled = true;
		_previousCharacterButton.isEnabled = true;

		// Make sure popup is not visible
		_Visible = false;
	}

	/// <summary>
	/// Refreshes the UI by setting it based on current traits selection.
	/// </summary>
	public void Refresh()
	{
		// Reset selected trait
		ResetSelectedTrait();

		// Update Title
		_title.text = (TraitsCustomizer != null) ? TraitsCustomizer.GetLevelUpPopupTitle() : Localization.Get("LevelUpPopup_Title");
		// TargetCharacter is read when there is no customizer, so Refresh needs one of the two to
		// be set.
		_choiceTitle.text = string.Format(Localization.Get("LevelUpPopup_ChoiceTitle"), (TraitsCustomizer != null) ? TraitsCustomizer._CharacterName : TargetCharacter._Name);

		// For each choice :
		List<DataTrait> traitsSelection = (TraitsCustomizer != null) ? TraitsCustomizer.GetLevelUpTraits() : TargetCharacter.GetLevelUpTraitsSelection();
		int i = 0;
		for (; i < traitsSelection.Count; i++)
		{
			// If trait display does not exist
			if (i == _traitDisplays.Count)
			{
				// Add new trait display
				GameObject go = NGUITools.AddChild(_traitChoicesHolder.gameObject, _traitDisplays[0].transform.parent.parent.gameObject);
				_traitDisplays.Add(go.GetComponentInChildren<TraitDisplay>());
			}

			// Set trait display
			_traitDisplays[i].TraitData = traitsSelection[i];
			_traitDisplays[i].transform.parent.parent.gameObject.SetActive(true);
			// A trait can be picked if it stacks, if a customizer is used, or if the character
			// does not already have it.
			TPHelpers.FindInParents<UIButton>(_traitDisplays[i].gameObject).isEnabled = (traitsSelection[i]._Stackable || TraitsCustomizer != null || TargetCharacter._TraitsManager.GetTrait(traitsSelection[i]._ID) == null);
		}
		// For remaining trait displays, disactivate them
		for (; i < _traitDisplays.Count; i++)
		{
			_traitDisplays[i].transform.parent.parent.gameObject.SetActive(false);
		}

		// Reposition & reset position
		_traitChoicesHolder.Reposition();
		_traitChoicesScrollView.ResetPosition();

		// Update toggle
		_validateButton.isEnabled = _selectedTrait != null;

		// Update reroll button
		_rerollButton.isEnabled = TargetCharacter != null && TargetCharacter._CanReroll;
	}

	/// <summary>
	/// To be registered on toggles near a trait display.
	/// Is used to determine updates to current selected trait variables.
	/// </summary>
	public void OnTraitSelected(UIToggle sender, DataTrait trait)
	{
		// Toggles also fire when switched off; only the one turned on updates the selection.
		if (sender.value && trait != null)
		{
			_currentToggle = sender;
			_selectedTrait = trait;
			_validateButton.isEnabled = true;
		}
	}
	#endregion
	#region Validation
	/// <summary>
	/// Validates the currently selected trait to add on the target character
	/// </summary>
	public void OnChoiceValidated()
	{
		// Store to character
		if (TraitsCustomizer != null)
			TraitsCustomizer.SelectTrait(_selectedTrait._ID);
		else
		{
			// In character mode the popup closes after the pick; in customizer mode it stays open.
			_character.SelectTrait(_selectedTrait._ID);
			Hide();
		}

		// Invoke event if set
		if (TraitAdded != null)
			TraitAdded();
	}

	/// <summary>
	/// To be registered on the reroll button.
	/// Rerolls the traits, via DLE if any.
	/// </summary>
	public void OnRerollAsked()
	{
		// Rerolling always acts on the character, never on a customizer; the button is only
		// enabled in character mode.
		CharacterTrait newTrait = _character.RerollLevelUpTraits();
		if (newTrait != null)
		{
			// Destroys previous DLE
			if (_currentRerollDle != null)
			{
				// The previous DLE is finished and hidden before the new one starts, so only one
				// reroll animation plays at a time.
				_currentRerollDle.FinishInstantly();
				_currentRerollDle.gameObject.SetActive(false);
			}
			
			// Create new DLE
			_currentRerollDle = NGUITools.AddChild(_rerollDleHolder.gameObject, _rerollAddTraitDleRef.gameObject).GetComponent<TraitDisplay>();
			_currentRerollDle.Trait = newTrait;
			_currentRerollDle.gameObject.SetActive(true);

			// Play animation
			StartCoroutine(_currentRerollDle.AnimateTraitDisplay(true));

			// Invoke event if set
			if (TraitAdded != null)
				TraitAdded();
		}
		// The selection is rebuilt even when no trait was added, since the reroll may still change
		// the choices.
		Refresh();
	}
	/// <summary>
	/// To be registered on the reroll button, specifically its OnHover event.
	/// </summary>
	public void OnRerollButtonTooltip(bool show)
	{
		if (show)
		{
			string tooltip = _character.GetRerollTooltip();
			if (tooltip != null)
				UITooltip.Show(tooltip);
		}
		else
		{
			UITooltip.Hide();
		}
	}

	#endregion
	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
