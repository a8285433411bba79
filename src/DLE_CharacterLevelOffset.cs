/*
 * Log entry for a change in a character's level. It unlocks level achievements first, then tweens
 * a level-up display from the level before the offset to the current level.
 */
using UnityEngine;
using System.Collections;

public class DLE_CharacterLevelOffset : DynamicLogEntry
{
	private int				_levelOffset;
	private CharacterEntity _character;

	public DLE_CharacterLevelOffset(CharacterEntity targetEntity, int offset) : base(targetEntity) 
	{ 
		_levelOffset = offset;
		_character = targetEntity;
	}
	
	public override bool _WillDisplay
	{
		// Skipped for a zero offset, and once the character's death is finalized.
		get { return _levelOffset != 0 && !_character._IsDeathFinalized; }
	}

	public override IEnumerator Display(int offset)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// Achievements are tried only when Get(true) gives a live object. Each threshold is
		// checked on its own, so a character at level 15 unlocks all three.
		if (TPSingleton<SteamStatsAndAchievements>.Get(true))
		{
			if (_character._Level >= 5)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Levels_02");
			}
			if (_character._Level >= 10)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Levels_03");
			}
			if (_character._Level >= 15)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Levels_04");
			}
		}
		
		// The element is placed at one less than the offset the caller passed.
		offset -= 1;
		// Instantiation
		CharacterLevelUpDisplay display = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? InstantiateDL<CharacterLevelUpDisplay>("DLE_BigCharacterLvlUp") : InstantiateDL<CharacterLevelUpDisplay>("DLE_CharacterLvlUp");
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		// The start level comes from the current level. With _Level 7 and an offset of 2 the
		// display starts at 5 and tweens to 7, so _Level must already include the change.
		display.Init(_character._Level - _levelOffset, _character);
		
		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_character._Level, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}
