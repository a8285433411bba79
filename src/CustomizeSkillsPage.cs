/*
 * Lets the player set a recruitable character's skill levels from an innate and an acquired point
 * budget. SetContent picks the character's saved data, or none for display-only mode.
 * Display(true) resets every skill to its range minimum and charges that against the budgets. Each
 * plus or minus request then moves a level within its range and the matching budget, writing
 * straight into the saved data. Validate hides the controls and raises Finished.
 */
using System;
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

public class CustomizeSkillsPage : TPBehavior
{
	#region Fields

	[SerializeField, TabGroup("Innate")]
	private SkillPointsDisplay _innateSkillPointsDisplay;
	[SerializeField, TabGroup("Acquired")]
	private SkillPointsDisplay _acquiredSkillPointsDisplay;
	[SerializeField, TabGroup("Innate")]
	private GameObject	_innateSkillsRangeHolder;
	[SerializeField, TabGroup("Acquired")]
	private GameObject	_acquiredSkillsRangeHolder;
	[SerializeField, TabGroup("Innate")]
	private UILabel		_innateSkillsRangeDisplay;
	[SerializeField, TabGroup("Acquired")]
	private UILabel		_acquiredSkillsRangeDisplay;
	[SerializeField]
	private UIButton[]	_disabledWhileCustomizingButtons;
	[SerializeField]
	private UIButton		_validateButton;

	private int _innateSkillPoints;
	private int _acquiredSkillPoints;
	private SavedData_Character _characterSavedData;
	private DataCharacterInfos _characterInfos;

	private SkillCustomizer[] _skillsCustomizers;

	#endregion

	#region Main

	protected override void Awake()
	{
		base.Awake();
		//
		_validateButton.onClick.Add(new EventDelegate(this.ValidateButton_Clicked));
		//
		_skillsCustomizers = TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.GetComponentsInChildren<SkillCustomizer>();
		for (int i = 0; i < _skillsCustomizers.Length; i++)
		{
			_skillsCustomizers[i].OffsetAsked	+= this.SkillCustomizer_OffsetAsked;
			_skillsCustomizers[i].OnTooltipAsked += this.SkillCustomizer_OnTooltip;
		}
		//
		this._innateSkillsRangeHolder.SetActive(false);
		this._acquiredSkillsRangeHolder.SetActive(false);
		//
		this._innateSkillsRangeDisplay.text = Localization.Format("CharacterSheetPopup_SkillCustomizationRange", DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.x, DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.y);
		this._acquiredSkillsRangeDisplay.text = Localization.Format("CharacterSheetPopup_SkillCustomizationRange", DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.x, DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.y);
	}

	#endregion

	#region Events

	public event Action Finished;

	#endregion

	#region Interface

	public void SetContent(string characterID)
	{
		for (int i = 0; i < _skillsCustomizers.Length; i++)
		{
			_skillsCustomizers[i].SetMode(characterID == null ? SkillCustomizer.E_Mode.Displayed : SkillCustomizer.E_Mode.Interactable);
		}
		//
		this._characterSavedData = characterID != null ? TPSingleton<CharactersManager>.Get()._CharactersSavedData[characterID] : null;
		//
		this._characterInfos = Resources.Load<DataCharacterInfos>(string.Format("Data/Characters/{0}Infos", characterID));
	}

	private void RefreshSkillPointsDisplays()
	{
		_innateSkillPointsDisplay.SetValue(_innateSkillPoints);
		_acquiredSkillPointsDisplay.SetValue(_acquiredSkillPoints);
		//
		_validateButton.isEnabled = _innateSkillPoints >= 0 && _acquiredSkillPoints >= 0;
	}

	private void RefreshSkillCustomizer(SkillCustomizer customizer)
	{
		int skillLevel = (int)this._characterSavedData.Skills[customizer._SkillDisplay.Skill.name].x;
		Vector2Int range = customizer._SkillDisplay.Skill._Type == E_SkillType.Innate ? DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE : DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE;
		//
		customizer.EnableAdd	= skillLevel < range.y;
		customizer.EnableRemove = skillLevel > range.x;
	}

	public Coroutine Display(bool display)
	{
		// Runs on the Logic singleton because Display_Coroutine activates or deactivates this
		// object, and Unity cannot start a coroutine on an inactive GameObject.
		return TPSingleton<Logic>.Get().StartCoroutine(this.Display_Coroutine(display));
	}

	private IEnumerator Display_Coroutine(bool display)
	{
		if (display)
		{
			// Budgets start at 400 innate and 300 acquired, and each skill's minimum is taken from
			// its own budget. With a minimum of 20 and three innate skills, 400 - 60 leaves 340.
			// Negative totals are raised to 0.
			_innateSkillPoints = 400;
			_acquiredSkillPoints = 300;
			//
			for (int i = 0, c = _characterInfos.DataCharacterSkills.Skills.Count; i < c; i++)
			{
				if (_characterInfos.DataCharacterSkills.Skills[i].Skill._Type == E_SkillType.Innate)
				{
					_characterSavedData.Skills[_characterInfos.DataCharacterSkills.Skills[i].Skill.name] = new Vector2(DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.x, 0);
					_innateSkillPoints -= DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.x;
				}
				else
				{
					_characterSavedData.Skills[_characterInfos.DataCharacterSkills.Skills[i].Skill.name] = new Vector2(DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.x, 0);
					_acquiredSkillPoints -= DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.x;
				}
			}
			_innateSkillPoints = Mathf.Max(0, _innateSkillPoints);
			_acquiredSkillPoints = Mathf.Max(0, _acquiredSkillPoints);
			//
			this._innateSkillsRangeHolder.SetActive(true);
			this._acquiredSkillsRangeHolder.SetActive(true);
			//
			for (int i = 0; i < _skillsCustomizers.Length; i++)
			{
				_skillsCustomizers[i].SetMode(SkillCustomizer.E_Mode.Interactable);
				this.RefreshSkillCustomizer(_skillsCustomizers[i]);
				// The tween coroutines also run on Logic, moving each bar to its reset level.
				TPSingleton<Logic>.Get().StartCoroutine(_skillsCustomizers[i]._SkillDisplay.TweenTo(_characterSavedData.Skills[_skillsCustomizers[i]._SkillDisplay.Skill.name].x));
			}
			//
			this.RefreshSkillPointsDisplays();
		}
		//
		for (int i = 0; i < _disabledWhileCustomizingButtons.Length; i++)
			_disabledWhileCustomizingButtons[i].isEnabled = !display;
		//
		this.gameObject.SetActive(display);
		yield break;
	}

	private void ValidateButton_Clicked()
	{
		this._innateSkillsRangeHolder.SetActive(false);
		this._acquiredSkillsRangeHolder.SetActive(false);
		for (int i = 0; i < _skillsCustomizers.Length; i++)
		{
			_skillsCustomizers[i].SetMode(SkillCustomizer.E_Mode.Hidden);
		}
		// broadcast finished event
		if (this.Finished != null)
			this.Finished();
	}

	#endregion

	#region Event Handling

	private void SkillCustomizer_OffsetAsked(SkillCustomizer source, int offset)
	{
		DataSkill skill = source._SkillDisplay.Skill;
		Vector2 skillLevel = _characterSavedData.Skills[skill.name];
		Vector2Int range = skill._Type == E_SkillType.Innate ? DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE : DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE;
		float newLevel = skillLevel.x + offset;
		// Requests that would leave the range are ignored but still refresh the displays. Only
		// Innate and Learnable types spend from a budget. Adding spends a point, and removing
		// returns one.
		if (range.x <= newLevel && newLevel <= range.y)
		{
			if (skill._Type == E_SkillType.Innate)
				_innateSkillPoints -= offset;
			else if (skill._Type == E_SkillType.Learnable)
				_acquiredSkillPoints -= offset;
			// Only the level part changes, and the second component is kept.
			_characterSavedData.Skills[skill.name] = new Vector2(newLevel, skillLevel.y);
			//
			TPSingleton<Logic>.Get().StartCoroutine(source._SkillDisplay.TweenTo(newLevel, -1f, -1f));
		}
		//
		this.RefreshSkillPointsDisplays();
		this.RefreshSkillCustomizer(source);
	}

	private void SkillCustomizer_OnTooltip(SkillCustomizer source, bool show)
	{
		if (show)
		{
			// get character traits
			var characterSkills = new System.Collections.Generic.List<DataTrait>();
			{
				// Each trait is added once per entry in its list. Traits that DataLookup cannot
				// find are skipped.
				foreach (var item in _characterSavedData.Traits)
				{
					var trait = DataLookup.GetTrait(item.Key, true);
					if (trait != null)
					{
						for (int i = 0; i < item.Value.List.Count; i++)
						{
							characterSkills.Add(trait);
						}
					}
				}
			}
			//
			Vector2	skillLevel = _characterSavedData.Skills[source._SkillDisplay.Skill.name];
			// The tooltip also needs the character's saved "Intelligence" skill.
			Vector2	inteLevel = _characterSavedData.Skills["Intelligence"];
			//
			UITooltip.Show(
				new DataCharacterSkill(source._SkillDisplay.Skill, skillLevel.x, skillLevel.y).
					GetTooltip(null, characterSkills, new DataCharacterSkill(DataLookup._IntelligenceDataSkill, inteLevel.x, inteLevel.y))
			);
		}
		else
			UITooltip.Hide();
	}

	#endregion
}
