/*
 * Character sheet popup. It fills its header, state gauges and pages either from a live recruited
 * CharacterEntity or, when the manager has none for the id, from resource data plus saved data.
 * Only the id is stored, and GetCharacter resolves it again on each action, so every button
 * handler checks whether a recruited character exists before acting. Hide closes an open level-up
 * or kick popup before the sheet itself. Portrait textures are unloaded whenever the content
 * changes and when the sheet hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSheetPopup : FadingPopup
{
	#region Fields

	[Header("SUBCLASS: CharacterSheetPopup", order = -1)]
	[Header("Page Management")]
	[SerializeField]
	protected UIToggle _skillsPageTab;
	[SerializeField]
	protected UIToggle	_traitsPageTab;
	[SerializeField]
	protected UIToggle	_relationshipsPageTab;
	[SerializeField]
	protected UIToggle	_statisticsPageTab;
	[Header("Character")]
	[SerializeField]
	protected UILabel		_nameDisplay;
	[SerializeField]
	protected UILabel		_titleDisplay;
	[SerializeField]
	protected UI2DSprite	_portraitDisplay;
	[SerializeField]
	protected UILabel		_levelDisplay;
	[SerializeField]
	protected UISprite		_xpGauge;
	[Header("Pages")]
	[SerializeField]
	protected BioPage				_bioPage;
	[SerializeField]
	protected SkillsPage	_skillsPage;
	[SerializeField]
	protected TraitsPage	_traitsPage;
	[SerializeField]
	protected FightPage		_fightPage;
	[SerializeField]
	protected RelationshipsPage	_relationshipsPage;
	[SerializeField]
	protected StatisticsPage	_statisticsPage;
	[Header("Buttons")]
	[SerializeField]
	protected UIButton	_dismissButton;
	[SerializeField]
	protected UIButton	_autoScrollToButton;
	[SerializeField]
	protected UIButton	_useItemButton;
	[Header("Misc")]
	[SerializeField]
	protected ValidationPopup	_kickPopup;
	[SerializeField]
	protected UILabel			_kickPopupDynamicLabel;
	[SerializeField]
	private RecruitPage		_recruitPage;

	/// <summary>
	/// Child popup found in Awake. Its TraitAdded event refreshes the sheet, and Hide closes it
	/// before the sheet.
	/// </summary>
	protected LevelUpPopup	_levelUpPopup;

	/// <summary>
	/// Every CharacterStateGauge under this popup. They are shown and bound for recruited
	/// characters and hidden for the others.
	/// </summary>
	protected CharacterStateGauge[]	_stateGauges;

	/// <summary>
	/// Id of the shown character. It is also the key into the manager's saved data and the
	/// recruitment popup's navigation.
	/// </summary>
	protected string _currentCharacterID;

	protected GameObject _currentPage;

	#endregion

	// Debug
	public CharacterSheetPopupDebug CustomDebug;
	[Serializable]
	public class CharacterSheetPopupDebug
	{

	}

	/// <summary>
	/// Reused by OpenLevelUpPopup to wait two frames after the sheet is displayed.
	/// </summary>
	protected CydaRex.WaitForFrames waitForTwoframes = new CydaRex.WaitForFrames(2);

	#region Main

	/// <summary>
	/// Awake wires the child events. Validating the kick popup starts the kick sequence, and
	/// turning the traits tab off marks traits as seen.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		//
		_levelUpPopup = this.GetComponentInChildren<LevelUpPopup>();
		//
		_stateGauges = this.GetComponentsInChildren<CharacterStateGauge>();
		//
		_levelUpPopup.TraitAdded += this.OnLevelUpPopupTraitAdded;
		//
		this._traitsPageTab.onChange.Add(new EventDelegate(this.OnTraitTabToggleChanged));
		//
		_kickPopup.Validated += delegate() { this.StartCoroutine(this.HideAndTryKick()); };
	}

	/// <summary>
	/// Escape closes the sheet, or an open child popup first, except while the recruit page is
	/// customizing.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		//
		if (_Visible && Input.GetKeyDown(KeyCode.Escape) && !_recruitPage._Customizing)
			this.Hide();
	}

	#endregion

	#region Content

	/// <summary>
	/// A non-null result from the manager means the character is recruited. Otherwise the id is
	/// treated as a recruitable character that only exists as data.
	/// </summary>
	public void SetContent(string characterID)
	{
		_currentCharacterID = characterID;
		//
		CharacterEntity character = TPSingleton<CharactersManager>.Get().GetCharacter(characterID, true);
		if (character != null)
			this.SetRecruitedCharacterContent(character);
		else
			this.SetNonRecruitedCharacterContent(characterID);
	}

	/// <summary>
	/// Unloads the previous portrait texture before assigning the new one.
	/// </summary>
	private void SetRecruitedCharacterContent(CharacterEntity character)
	{
		CleanLoadedTextures();
		//
		_nameDisplay.text			= character._Name;
		_titleDisplay.text			= character._Title;
		_portraitDisplay.sprite2D	= character._Infos._PortraitBig;
		//
		_kickPopupDynamicLabel.text = Localization.Format("Warning_Kick_2", character._Name);
		//
		_levelDisplay.text		= character._Level.ToString();
		_xpGauge.fillAmount		= character.GetXpAsPercentage01();
		//
		_levelUpPopup.TargetCharacter = character;
		//
		for (int i = 0; i < _stateGauges.Length; i++)
		{
			if (_stateGauges[i] != null)
			{
				_stateGauges[i].gameObject.SetActive(true);
				_stateGauges[i].TargetCharacter = character;
				_stateGauges[i].Refresh();
			}
		}
		//
		_dismissButton.isEnabled = !(character._MainCharacter || TPSingleton<DayManager>.Get()._IsNight);
		_autoScrollToButton.isEnabled = !TPSingleton<DayManager>.Get()._IsNight;
		_useItemButton.isEnabled = !TPSingleton<DayManager>.Get()._IsNight;
		//
		this._relationshipsPageTab.gameObject.SetActive(true);
		this._statisticsPageTab.gameObject.SetActive(true);
		//
		this._relationshipsPageTab.transform.parent.GetComponent<UIGrid>().Reposition();
		//
		_bioPage.SetContent(character._Infos);
		_skillsPage.SetContent(character);
		_traitsPage.SetContent(character);
		_relationshipsPage.SetContent(character);
		_fightPage.SetContent(character);
		//
		var recruitedCharactersSavedData = new Dictionary<string, SavedData_Character>();
		foreach (var kvp in TPSingleton<CharactersManager>.Get()._CharactersSavedData)
		{
			if (kvp.Value.Recruited)
				recruitedCharactersSavedData.Add(kvp.Key, kvp.Value);
		}
		_statisticsPage.SetContent(character.name, recruitedCharactersSavedData);
		//
		_recruitPage.SetContent(null, null); // no customization for recruited characters
	}

	/// <summary>
	/// Loads the infos asset by path pattern, so id "X" reads "Data/Characters/XInfos". Skills,
	/// traits and fight pages read saved data instead of a live entity.
	/// </summary>
	private void SetNonRecruitedCharacterContent(string characterID)
	{
		CleanLoadedTextures();
		//
		DataCharacterInfos characterInfos = Resources.Load<DataCharacterInfos>(string.Format("Data/Characters/{0}Infos", characterID));
		SavedData_Character characterSavedData = TPSingleton<CharactersManager>.Get()._CharactersSavedData[characterID];
		//
		_nameDisplay.text			= characterInfos._Name;
		_titleDisplay.text			= characterInfos._Title;
		_portraitDisplay.sprite2D	= characterInfos._PortraitBig;
		//
		_kickPopupDynamicLabel.text = Localization.Format("Warning_Kick_2", characterInfos._Name);
		//
		_levelDisplay.text		= TPSingleton<CharactersManager>.Get()._LowestLevelAmongCharacters.ToString();
		_xpGauge.fillAmount		= 0f;
		//
		_levelUpPopup.TargetCharacter = null;
		//
		for (int i = 0; i < _stateGauges.Length; i++)
		{
			if (_stateGauges[i] != null)
			{
				_stateGauges[i].gameObject.SetActive(false);
			}
		}
		//
		this._relationshipsPageTab.gameObject.SetActive(false);
		this._statisticsPageTab.gameObject.SetActive(false);
		//
		this._relationshipsPageTab.transform.parent.GetComponent<UIGrid>().Reposition();
		//
		_bioPage.SetContent(characterInfos);
		_skillsPage.SetContent(characterSavedData);
		_traitsPage.SetContent(characterSavedData);
		_fightPage.SetContent(characterSavedData, characterInfos);
		_statisticsPage.SetContent(characterID, TPSingleton<CharactersManager>.Get()._CharactersSavedData);
		//
		_recruitPage.SetContent(characterID, _levelUpPopup);
	}

	/// <summary>
	/// Returns a recruited entity for the current id. Callers test the result with Unity's implicit
	/// bool, so a non-recruited id makes their actions no-ops.
	/// </summary>
	private CharacterEntity GetCharacter()
	{
		return TPSingleton<CharactersManager>.Get().GetCharacter(_currentCharacterID, true);
	}

	#endregion

	#region Interface

	public void Display(string characterID)
	{
		SetContent(characterID);
		Display();
	}

	/// <summary>
	/// Needs at least one entry in the manager's character list and shows the first.
	/// </summary>
	public void DisplayForFirstChar()
	{
		List<CharacterEntity> chars = TPSingleton<CharactersManager>.Get()._Characters;
		this.Display(chars[0].name);
	}

	/// <summary>
	/// Will pop-up the lvl up dialog after
	/// focusing the character profile (character must be part of the party)
	/// </summary>
	/// <param name="character"></param>
	public void DisplayAndOpenLvlUp(CharacterEntity character)
	{
		Display(character.name);
		// The coroutine waits until the sheet is shown before opening level-up.
		StartCoroutine(OpenLevelUpPopup());
	}

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();
		//
		_skillsPageTab.Set(false, true);
		// Switching the skills tab off and then on with notification makes the skills page the
		// open page, even if its tab was already on.
		_skillsPageTab.Set(true, true);
	}

	/// <summary>
	/// Closes the innermost layer first. If the kick popup is open it is closed, and the sheet also
	/// closes when _Started is false.
	/// </summary>
	public override void Hide()
	{
		if (_levelUpPopup._Visible)
		{
			_levelUpPopup.Hide();
		}
		else if (_kickPopup._Visible)
		{
			_kickPopup.Hide();
			if (!_Started)
				base.Hide();
		}
		else
		{
			base.Hide();
		}
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();
		// Deactivates the open page. Turning the traits tab off then fires
		// OnTraitTabToggleChanged, which marks traits as seen.
		GoToPage(null);
		if (_traitsPageTab.value)
			_traitsPageTab.Set(false, true);
		//
		CleanLoadedTextures();
		_fightPage.CleanLoadedTextures();
	}

	/// <summary>
	/// Waits until the sheet is fully closed before moving the camera or opening the inventory.
	/// </summary>
	protected IEnumerator HideAndAutoScrollToCharacter(CharacterEntity target)
	{
		this.Hide();
		yield return this.WaitForClosure();
		TPSingleton<CharactersManager>.Get().AutoScrollCamToCharacter(target);
	}

	protected IEnumerator HideAndUseItemPopup(CharacterEntity target)
	{
		this.Hide();
		yield return this.WaitForClosure();
		TPSingleton<Logic>.Get().PopupsRef.InventoryPopup.Display(target);
	}

	/// <summary>
	/// In endless mode this runs after the kick popup is validated. It waits for that popup and
	/// then the sheet to close, kills the character with cause "Kicked" and waits for death
	/// processing. Otherwise it starts the conversation named by the character's KickDialogueId and
	/// only warns if no title matches. Non-recruited ids do nothing.
	/// </summary>
	protected IEnumerator HideAndTryKick()
	{
		CharacterEntity character = GetCharacter();
		//
		if (character)
		{
			yield return this._kickPopup.WaitForClosure();
			this.Hide();
			yield return this.WaitForClosure();
			if (TPSingleton<Logic>.Get()._EndlessMode)
			{
				character.Kill("Kicked");
				yield return TPSingleton<CharactersManager>.Get().FinalizeAllCharactersDeath();
			}
			else
			{
				string conversationTitle = DialogueHelpers.GetConversationTitleFromId(character.KickDialogueId);
				if (conversationTitle != null)
				{
					PixelCrushers.DialogueSystem.DialogueManager.Instance.StartConversation(conversationTitle);
				}
				else
				{
					Debug.LogWarning("KickDialogueId doesnt correspond to any existing dialogue", this);
				}
			}
		}
	}

	/// <summary>
	/// Waits for display plus two frames before opening level-up over the sheet.
	/// </summary>
	protected IEnumerator OpenLevelUpPopup()
	{
		// wait for popup to be displayed
		yield return this.WaitForDisplayed();
		yield return this.waitForTwoframes;
		_levelUpPopup.Display();
	}

	/// <summary>
	/// Deactivates the previous page and activates the new one. OnLocalize is broadcast so the
	/// page's localized texts update once active. A null page just closes the current one, and the
	/// recruit page is told of every change, null included.
	/// </summary>
	public void GoToPage(GameObject page)
	{
		if (_currentPage != null)
			_currentPage.SetActive(false);
		_currentPage = page;
		if (_currentPage != null)
		{
			_currentPage.SetActive(true);
			_currentPage.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
		}
		//
		if (_currentPage == _traitsPage.gameObject)
			this._traitsPage.OnPageOpen();
		//
		_recruitPage.SetPage(page);
	}

	#endregion

	#region Textures Management

	/// <summary>
	/// Resources.UnloadAsset frees the portrait texture, and the sprite is cleared so the next call
	/// skips it.
	/// </summary>
	private void CleanLoadedTextures()
	{
		if (_portraitDisplay.sprite2D != null)
		{
			Resources.UnloadAsset(_portraitDisplay.sprite2D.texture);
			_portraitDisplay.sprite2D = null;
		}
		//
		_bioPage.CleanLoadedTextures();
		_fightPage.CleanLoadedTextures();
	}

	#endregion

	#region Input Interactions

	/// <summary>
	/// Navigation is blocked while level-up is open or the recruit page is customizing. Recruited
	/// characters step through living characters and others through recruitable ids. A null id or
	/// the same id means there is nowhere to go.
	/// </summary>
	public void OnPreviousCharacterButtonClicked()
	{
		//
		if (!_levelUpPopup._Visible && !_recruitPage._Customizing)
		{
			string prevCharId;
			{
				CharacterEntity character = GetCharacter();
				if (character)
				{
					CharacterEntity prevChar = TPSingleton<CharactersManager>.Get().GetPreviousLivingCharacter(character);
					prevCharId = prevChar ? prevChar.name : null;
				}
				else
				{
					prevCharId = TPSingleton<Logic>.Get().PopupsRef.RecruitmentPopup.GetPreviousRecruitableCharacterID(_currentCharacterID);
				}
			}
			//
			if (prevCharId != null && prevCharId != _currentCharacterID)
			{
				CharacterEntity character = GetCharacter();
				// If the traits tab is open, the character being left has its traits marked as
				// seen, as happens when the tab is closed.
				if (character && _traitsPageTab.value)
					character._TraitsManager.MarkAllTraitsAsAlreadySeen();
				//
				this.SetContent(prevCharId);
			}
		}
	}

	/// <summary>
	/// Mirror of OnPreviousCharacterButtonClicked, stepping forward.
	/// </summary>
	public void OnNextCharacterButtonClicked()
	{
		//
		if (!_levelUpPopup._Visible && !_recruitPage._Customizing)
		{
			string nextCharId;
			{
				CharacterEntity character = GetCharacter();
				if (character)
				{
					CharacterEntity nextChar = TPSingleton<CharactersManager>.Get().GetNextLivingCharacter(character);
					nextCharId = nextChar ? nextChar.name : null;
				}
				else
				{
					nextCharId = TPSingleton<Logic>.Get().PopupsRef.RecruitmentPopup.GetNextRecruitableCharacterID(_currentCharacterID);
				}
			}
			//
			if (nextCharId != null && nextCharId != _currentCharacterID)
			{
				CharacterEntity character = GetCharacter();
				if (character && _traitsPageTab.value)
					character._TraitsManager.MarkAllTraitsAsAlreadySeen();
				//
				this.SetContent(nextCharId);
			}
		}
	}

	public void OnAutoScrollButtonClicked()
	{
		CharacterEntity target = GetCharacter();
		//
		if (target)
			this.StartCoroutine(this.HideAndAutoScrollToCharacter(target));
	}

	public void OnUseItemButtonClicked()
	{
		CharacterEntity target = GetCharacter();
		//
		if (target)
			this.StartCoroutine(this.HideAndUseItemPopup(target));
	}

	/// <summary>
	/// Endless mode asks for confirmation first, and its Validated handler runs the kick. Otherwise
	/// the kick sequence starts directly.
	/// </summary>
	public void OnKickCharacterButtonClicked()
	{
		//
		if (TPSingleton<Logic>.Get()._EndlessMode)
		{
			this._kickPopup.Display();
		}
		else
		{
			this.StartCoroutine(this.HideAndTryKick());
		}
	}

	/// <summary>
	/// Re-reads the same character so a trait added by level-up appears on every page.
	/// </summary>
	private void OnLevelUpPopupTraitAdded()
	{
		CharacterEntity character = GetCharacter();
		//
		if (character)
			this.SetContent(character.name);
	}

	private void OnTraitTabToggleChanged()
	{
		// UIToggle.current is the traits tab that raised the change, and only switching it off
		// marks traits as seen and refreshes the page.
		if (UIToggle.current.value == false)
		{
			CharacterEntity character = GetCharacter();
			//
			if (character)
			{
				character._TraitsManager.MarkAllTraitsAsAlreadySeen();
				this._traitsPage.Refresh();
			}
		}
	}

	#endregion

	#region Tooltips

	/// <summary>
	/// The tooltip is shown only for recruited characters.
	/// </summary>
	private void OnLevelTooltip(bool show)
	{
		CharacterEntity character = GetCharacter();
		if (show && character != null)
			UITooltip.Show(character.GetLevelTooltip());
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
}
