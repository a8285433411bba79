/*
 * Log entry that tweens a character's skill gauge from the old value to the new one. The skill is
 * the one named by _skillId.
 */
using UnityEngine;
using System.Collections;

public class DLE_SkillOffset : DynamicLogEntry
{
	private float		_oldVal;
	private float		_newVal;
	private string		_skillId;

	private CharacterEntity _character;

	public DLE_SkillOffset(CharacterEntity targetEntity, string skillId, float oldVal, float newVal) : base(targetEntity) 
	{ 
		_skillId = skillId;
		_oldVal	= oldVal;
		_newVal = newVal;
		_character = targetEntity;
	}
	
	public override bool _WillDisplay
	{
		// Hidden when the value is unchanged, or once the character's death is finalized.
		get { return _oldVal != _newVal && !_character._IsDeathFinalized; }
	}
	
	public override IEnumerator Display(int offset)
	{
		if (!_WillDisplay)
		{
			yield break;
		}
		
		// As in the level entry, the element is placed at one less than the given offset.
		offset -= 1;
		// Instantiation
		CharacterSkillDisplay display = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? InstantiateDL<CharacterSkillDisplay>("DLE_BigCharSkillGauge") : InstantiateDL<CharacterSkillDisplay>("DLE_CharSkillGauge");
		// The start value is set before the display is registered and placed. The skill is looked
		// up by id on the character just before the tween.
		display.SetOriginalValue(_oldVal, false);
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		
		display.TargetCharacter = _character;
		display.AssociatedSkill = _character.GetDataSkill(_skillId);
		
		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}
