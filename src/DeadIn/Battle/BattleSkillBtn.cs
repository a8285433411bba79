using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// A skill's button: its icon, name and AP cost, and its tooltip. In a fight, a click selects
	/// the skill for the current character (BattleManager.SelectSkill) or drops it if it was
	/// selected; the button is enabled while the current character can use the skill. On the
	/// character sheet (no battle character) it only shows the skill.
	/// </summary>
	public class BattleSkillBtn : TPBehavior
	{
		#region Serialized fields

		[Header("Refs")]
		[SerializeField] protected UIButton _button;
		[SerializeField] protected UISprite _iconSprt;
		[SerializeField] protected UILabel _nameLbl;
		[SerializeField] protected UILabel _apCostLbl;
		[SerializeField] protected GameObject _selectedFeedback;

		[Header("Sound")]
		[SerializeField] protected UIPlaySound _selectPlaySound;

		#endregion

		#region State

		protected DataBattleSkill _skill;
		protected BattleCharacter _character;
		protected string _characterID;
		protected bool _selected;

		#endregion

		#region Accessors

		/// <summary>
		/// True while the current character of the fight is this button's character and can use the
		/// skill now.
		/// </summary>
		public bool _IsEnabled
		{
			get
			{
				BattleManager manager = TPSingleton<BattleManager>.Get(true);

				return _skill != null
					&& _character != null
					&& manager != null
					&& manager.CanPlayerUseSkill(_character, _skill);
			}
		}

		#endregion

		#region Content

		/// <summary>
		/// Shows the skill (hides the button when there is none). character is the fighter using it
		/// in a fight, null on the character sheet; characterID names the character (its wording of
		/// the skill, and its trait buffs in the tooltip when there is no fighter).
		/// </summary>
		public void SetContent(DataBattleSkill skill, BattleCharacter character, string characterID)
		{
			_skill = skill;
			_character = character;
			_characterID = !string.IsNullOrEmpty(characterID) ? characterID : (character != null ? character._CharacterID : null);

			gameObject.SetActive(_skill != null);
			if (_skill == null)
			{
				return;
			}

			if (_iconSprt != null)
			{
				_iconSprt.spriteName = _skill._IconSpritename;
			}

			if (_nameLbl != null)
			{
				_nameLbl.text = _skill.GetName(_characterID);
			}

			if (_apCostLbl != null)
			{
				_apCostLbl.text = _skill._ApCost.ToString();
			}

			RefreshState();
			RefreshSelected(false);
		}

		public void RefreshState()
		{
			if (_button != null)
			{
				_button.isEnabled = _IsEnabled;
			}
		}

		/// <summary>
		/// Shows whether the skill is the one selected in the fight; playSound plays the selection
		/// sound when it becomes selected.
		/// </summary>
		public void RefreshSelected(bool playSound)
		{
			BattleManager manager = TPSingleton<BattleManager>.Get(true);
			bool selected = _skill != null
						 && manager != null
						 && _character != null
						 && _character == manager._CurrentCharacter
						 && manager._SelectedSkill == _skill;

			if (selected && !_selected && playSound && _selectPlaySound != null)
			{
				_selectPlaySound.Play();
			}

			_selected = selected;
			if (_selectedFeedback != null)
			{
				_selectedFeedback.SetActive(_selected);
			}
		}

		#endregion

		#region Selection

		/// <summary>
		/// Selects the skill, or drops it when it is already selected.
		/// </summary>
		public void Toggle()
		{
			BattleManager manager = TPSingleton<BattleManager>.Get(true);
			if (manager == null)
			{
				return;
			}

			if (manager._SelectedSkill == _skill && _character == manager._CurrentCharacter)
			{
				manager.UnselectSkill();
			}
			else
			{
				Select();
			}
		}

		public void Select()
		{
			BattleManager manager = TPSingleton<BattleManager>.Get(true);
			if (manager != null && _IsEnabled)
			{
				manager.SelectSkill(_skill);
			}
		}

		#endregion

		#region UI callbacks

		protected void OnClick()
		{
			if (_IsEnabled)
			{
				Toggle();
			}
		}

		protected void OnTooltip(bool show)
		{
			if (show && _skill != null)
			{
				UITooltip.Show(GetTooltip());
			}
			else
			{
				UITooltip.Hide();
			}
		}

		/// <summary>
		/// The fighter's attack buffs when there is one; otherwise the trait buffs of the camp
		/// character of that ID, if there is one.
		/// </summary>
		protected string GetTooltip()
		{
			if (_character != null)
			{
				return _skill.GetTooltip(_characterID, _character._GameplayRow, _character.GetAttackBuffsOffset());
			}

			DataBattleSkillAttack buffs = null;
			CharactersManager charactersManager = TPSingleton<CharactersManager>.Get(true);
			CharacterEntity entity = charactersManager != null && !string.IsNullOrEmpty(_characterID) ? charactersManager.GetCharacter(_characterID) : null;
			if (entity != null)
			{
				DataBattleBuff combination = entity.GetDataBattleCharacterInfos().GetBuffsCombination();
				buffs = new DataBattleSkillAttack()
				{
					Hit = combination.GetOffsetForStat(E_BuffEffectStat.Hit),
					Crit = combination.GetOffsetForStat(E_BuffEffectStat.Crit),
					Damage = new Vector2(combination.GetOffsetForStat(E_BuffEffectStat.DmgMin), combination.GetOffsetForStat(E_BuffEffectStat.DmgMax))
				};
			}

			return _skill.GetTooltip(_characterID, E_BattleRow.Front, buffs);
		}

		#endregion

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
