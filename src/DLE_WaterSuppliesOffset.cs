/*
 * Log entry that tweens a water stock gauge of one water type from the old amount to the new one.
 * A crit display can play alongside it, and FinishCurrentTweenInstantly also finishes that crit
 * display.
 */
using UnityEngine;
using System.Collections;

public class DLE_WaterSuppliesOffset : DynamicLogEntry
{
	private float			    _oldVal;
	private float			    _newVal;
	private E_WaterType		    _waterType;
	protected E_CritType		_critType;
	protected CritDisplay	    _critDisplay;


	public DLE_WaterSuppliesOffset(Entity targetEntity, E_WaterType waterType, float oldVal, float newVal, E_CritType critType = E_CritType.None) : base(targetEntity) 
	{ 
		_oldVal			= oldVal;
		_newVal			= newVal;
		_waterType	    = waterType;
		_critType       = critType;
	}
	
	public override bool _WillDisplay
	{
		// A crit alone is enough to show the entry, even when the amount did not change.
		get { return _newVal != _oldVal || _critType != E_CritType.None; }
	}
	
	public override IEnumerator Display(int offset)
	{
		if (!_WillDisplay)
		{
			yield break;
		}
		
		// Instantiation
		WaterStock gauge = TPSingleton<EffectsLog>.Get()._DynamicLogInPopupContainer != null ? InstantiateDL<WaterStock>("DLE_BigGiveWater") : InstantiateDL<WaterStock>("DLE_GiveWater");
		_currentTweener = gauge;
		_tweenedValueChanged = gauge._OnValueChanged;
		
		InitDisplayElement(gauge.transform, offset);
		gauge.WaterType = _waterType;
		// The gauge starts at the old amount, and the tween below moves it to _newVal.
		gauge.Value = _oldVal;

		if (_critType != E_CritType.None)
		{
			_critDisplay = InstantiateDL<CritDisplay>("CritDisplay");
			InitDisplayElement(_critDisplay.transform, offset);
			_critDisplay.Init(_critType);

			// Not yielded, so the crit tween runs alongside the gauge, and Display waits only for
			// the gauge.
			TPSingleton<EffectsLog>.Get().StartCoroutine(_critDisplay.Tween(TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
		}

		yield return TPSingleton<EffectsLog>.Get().StartCoroutine(gauge.TweenTo(_newVal, TPSingleton<EffectsLog>.Get()._DLE_Duration, TPSingleton<EffectsLog>.Get()._DLE_WaitDuration));
	}

	public override void	FinishCurrentTweenInstantly()
	{
		base.FinishCurrentTweenInstantly();

		// Only the gauge is in _currentTweener, so the crit display is finished here. The check
		// skips entries shown without a crit, where _critDisplay stays unset.
		if (_critDisplay)
		{
			_critDisplay.FinishInstantly();
		}
	}
}
