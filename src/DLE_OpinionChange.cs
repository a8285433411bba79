/*
 * Log entry that shows how one character's opinion of another changed, by a single amount.
 */
using UnityEngine;
using System.Collections;

public class DLE_OpinionChange : DynamicLogEntry
{
	protected float				_value;
	protected CharacterEntity	_targetChar;
	protected CharacterEntity	_otherChar;

	public DLE_OpinionChange(CharacterEntity targetEntity, CharacterEntity otherEntity, float value) : base(targetEntity) 
	{ 
		_value = value;
		_targetChar = targetEntity;
		_otherChar = otherEntity;
	}

	public override bool _WillDisplay
	{
		// FloorToInt rounds down, so 0.7 becomes 0 and is hidden, while -0.3 becomes -1 and is
		// shown. Positive changes below 1 never display.
		get { return Mathf.FloorToInt(_value) != 0; }
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// Instantiation
		OpinionDisplay display = InstantiateDL<OpinionDisplay>("DLE_BigOpinion");
		InitDisplayElement(display.transform, offset);
		// The same _value is used for both Init and TweenTo. Init also gets both characters, with
		// 0 and 100 as its last arguments.
		display.Init(_value, _targetChar, _otherChar, 0f, 100f);
		_currentTweener = display;

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_value, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}
