/*
 * Shows a floating popup for a signed whole-number change. Setting Value writes it into _valueLbl
 * with a color tag and a sign. When the inherited TweenTo runs, the same good/bad test flips the
 * popup's motion and picks its sound, so Value should be set before TweenTo starts.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GenericTweeningOffsetValue : GenericTweeningInfo
{
	#region Inspector values
	[Header("SUBCLASS: GenericTweeningOffsetValue", order = -1)]
	[Header("General look")]
	public bool NameToUpperCase;
	[Header("Refs")]
	[SerializeField] protected UILabel _valueLbl;
	[Header("SFX")]
	[SerializeField] [Tooltip("Sfx to be used when the offset is \"bad\".\nLeave empty to use the same one (_tweenSfx) in both cases.")]
	protected AudioSource _badSfx;
	#endregion

	protected int _value;
	protected bool _tweenFinished;
	protected Tweener _tweener;
	
	#region Inspector values
	[Header("Behaviour")]
	[SerializeField] [Tooltip("When true, negative values will be considered as bad and positive as good, and vice versa when false.")]
	protected bool _negativeIsBad = true;
	[SerializeField] [Tooltip("When true, 'bad' values will see their motion inverted.")]
	protected bool _invertMotionWhenBad = true;
	#endregion
    
	#region Properties
	public int Value
	{
		get { return _value; }
		set
		{
			_value = value;
			// Zero and positive values get a plus sign, so 0 shows as +0. _valueLbl is used
			// without a null check, so it must be assigned.
			_valueLbl.text = string.Format("{0}{1}{2}", IsValueBad(_value)? "[FF0000]" : "[119000]", _value >= 0? "+" : string.Empty, _value);
		}
	}

	protected bool IsValueBad(int value)
	{
		// Zero is never bad. With _negativeIsBad, -3 is bad and 3 is good, and the reverse holds
		// when it is false.
		return (value < 0 && _negativeIsBad) || (value > 0 && !_negativeIsBad);
	}
	#endregion
    
	#region Procedures

	protected override string _tweenId {
		get { return String.Format("{0} Offset Value Tween", name); }
	}

	protected override Vector3 _targetTweenPosOffset
	{
		get
		{
			Vector3 offset = base._targetTweenPosOffset;
			// Negating the base offset sends bad values the opposite way, so (0, 40) becomes (0,
			// -40).
			return _invertMotionWhenBad && IsValueBad(Value)? offset * -1f : offset;
		}
	}

	protected override void PlayTweenSfx()
	{
		// Falls back to the base sound when _badSfx is unset or the value is not bad.
		if (_badSfx != null && IsValueBad(Value))
			_badSfx.Play();
		else
			base.PlayTweenSfx();
	}
	#endregion

	[Serializable] public class GenericTweeningOffsetValueDebug
	{
	}
	public GenericTweeningOffsetValueDebug DbgDataGenericTweeningOffsetValue;
	#region Debug

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
