/*
 * Shows how one character relates to another as a row holding the target's name and portrait, two
 * opposing gauges and an affinity percentage. SetValue fills the row and stores both characters.
 * OnClick and OnTooltip read those stored characters later, so they do nothing until SetValue has
 * shown a row.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CharOpinionDisplay : TPBehavior
{
	#region Fields

	[SerializeField]
	protected UILabel			_nameLabel;
	[SerializeField]
	protected UISprite			_portraitFront;
	[SerializeField]
	protected UISprite			_portraitBack;
	[SerializeField]
	protected UIProgressBar	_positiveValueGauge;
	[SerializeField]
	protected UIProgressBar	_negativeValueGauge;
	[SerializeField]
	protected UILabel			_affinityDisplay;
	[SerializeField]
	protected DataFloatToColorTable	_affinityValueToColor;
	private CharacterEntity _assignedCharacter;
	private CharacterEntity _targetCharacter;

	#endregion

	// Debug
	public CharOpinionDisplayDebug CustomDebug;
	[System.Serializable]
	public class CharOpinionDisplayDebug
	{
	}

	#region Interface

	public void SetValue(CharacterEntity character, CharacterEntity targetCharacter)
	{
		if (character == null ||
			_nameLabel == null || _positiveValueGauge == null || _negativeValueGauge == null)
		{
			Debug.LogError("too much null references for me :(", this);
			return;
		}

		// Passing the same character twice hides the row and keeps whatever characters an earlier
		// call stored.
		if (character != targetCharacter)
		{
			this.gameObject.SetActive(true);

			_assignedCharacter = character;
			_targetCharacter = targetCharacter;

			_nameLabel.text = targetCharacter._Name;
			_portraitFront.spriteName = targetCharacter._PortraitFgSmallSpriteName;
			_portraitBack.spriteName = targetCharacter._PortraitBgSmallSpriteName;

			float opinionNormalized;
			List<CharacterEntity> charactersListForOpinion = new List<CharacterEntity>();
			charactersListForOpinion.Add(character);
			charactersListForOpinion.Add(targetCharacter);
			// Both characters go in as one list. The formula below reduces to score / 100, so a
			// score of 50 gives 2 * (150 / 200 - 0.5) = 0.5.
			opinionNormalized = CharacterEntity.GetTotalRelationshipScore(charactersListForOpinion);

			// normalized from [-100, 100] to [-1,1]
			float normalized = 2 * ((opinionNormalized - -100f) / 200f - 0.5f);
			//
			charactersListForOpinion = new List<CharacterEntity>();
			charactersListForOpinion.Add(character);
			charactersListForOpinion.Add(targetCharacter);
			// The positive gauge gets the normalized score and the negative gauge its negation. A
			// score of -40 therefore sends 0.4 to the negative gauge.
			float multiplier = CharacterEntity.GetDefaultOpinionMultiplier(charactersListForOpinion);
			//
			_positiveValueGauge.value = normalized;
			//
			_negativeValueGauge.value = -normalized;
			//
			_affinityDisplay.text = Mathf.Round(100 * multiplier).ToString("+0;-#") + "%";
			// The label rounds 100 * multiplier and formats it with "+0;-#", so 0.153 reads
			// "+15%", -0.2 reads "-20%", and zero takes the first section and reads "+0%". The
			// color is looked up from the unrounded percentage.
			_affinityDisplay.color = _affinityValueToColor.GetColorForValue(100 * multiplier);
		}
		else // same character, we don't generate/display a relationship
		{
			this.gameObject.SetActive(false);
		}
	}

	#endregion

	public void OnClick()
	{
		if (_targetCharacter == null)
			return;
		// The target's object name is what the sheet takes as a character id.
		TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.SetContent(_targetCharacter.name);
	}

	private void OnTooltip(bool show)
	{
		if (show && _assignedCharacter != null && _targetCharacter != null)
		{
			// NGUI markup text: a bold total score, one indented line per direction of opinion
			// (owner about target, then target about owner), the activities bonus, then a hint.
			StringBuilder text = new StringBuilder();

			{
				//
				text.AppendFormat("[b]{0}[/b] [b]{1}[/b]", Localization.Get("Relationship"), Mathf.Round(
					CharacterEntity.GetTotalRelationshipScore(new List<CharacterEntity> { _assignedCharacter, _targetCharacter })
				));
				text.AppendLine();
				//
				text.AppendFormat("{0}{1}", "    ◦ ", Localization.Format("TOOLTIP_Relationship_OpinionAboutOther", _assignedCharacter._Name, _targetCharacter._Name,
					Mathf.Round(_assignedCharacter.GetOpinionValue(_targetCharacter.name))
				));
				text.AppendLine();
				//
				text.AppendFormat("{0}{1}", "    ◦ ", Localization.Format("TOOLTIP_Relationship_OpinionAboutOther", _targetCharacter._Name, _assignedCharacter._Name,
					Mathf.Round(_targetCharacter.GetOpinionValue(_assignedCharacter.name))
				));
				text.AppendLine();
				text.AppendLine();
				//
				float affinity = 100 * CharacterEntity.GetDefaultOpinionMultiplier(new List<CharacterEntity> { _assignedCharacter, _targetCharacter });
				affinity = Mathf.Round(affinity);
				// Uses the row label's rounding and format, wrapped in color markup from the same
				// table.
				string affinityStr = TPHelpers.NguiFormattedColoredStringDisplay(affinity.ToString("+0;-#") + "%", _affinityValueToColor.GetColorForValue(affinity));
				text.AppendFormat("{0}{1}", "• ", Localization.Format("TOOLTIP_Relationship_ActivitiesBonus", affinityStr));
				text.AppendLine();
				text.AppendLine();
				text.Append(Localization.Get("TOOLTIP_Relationship_IncreaseOnActivities"));
				//
				UITooltip.Show(text.ToString());
			}
		}
		else
			UITooltip.Hide();
	}

	#region Debug

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion
}
