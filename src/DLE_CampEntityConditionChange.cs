/*
 * Log entry that tweens a camp entity's condition gauge between two values. It uses the big prefab
 * when the EffectsLog has a popup container.
 */
using UnityEngine;
using System.Collections;

public class DLE_CampEntityConditionChange : DynamicLogEntry
{
	CampEntity		_targetCampEntity;
	float			_newCondition;
	float			_oldCondition;

	public DLE_CampEntityConditionChange(Entity targetEntity, float oldval, float newval) : base(targetEntity) 
	{ 
		// The as-cast gives null for an entity that is not a CampEntity, and that null is still
		// passed to display.Init.
		_targetCampEntity = targetEntity as CampEntity;
		_newCondition = newval;
		_oldCondition = oldval;
	}

	public override bool _WillDisplay
	{
		// Shown only for a real change that is not wholly at or above 100, or wholly at or below
		// 0. For example, 120 to 100 is hidden, 0 to -5 is hidden, and 80 to 100 is shown.
		get { return _oldCondition != _newCondition && (_newCondition < 100f || _oldCondition < 100f)
				&& !(_newCondition <= 0f && _oldCondition <= 0f); }
	}

	public override IEnumerator Display(int offset = 0)
	{
		if (!_WillDisplay)
		{
			yield break;
		}

		// Instantiation
		CampEntityConditionDisplay display = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? InstantiateDL<CampEntityConditionDisplay>("DLE_BigCampEntityCondition") : InstantiateDL<CampEntityConditionDisplay>("DLE_CampEntityCondition");
		_currentTweener = display;
		InitDisplayElement(display.transform, offset);
		display.Init(_targetCampEntity, _oldCondition);

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(display.TweenTo(_newCondition, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}
}
