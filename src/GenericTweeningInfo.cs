/*
 * Plays a one-shot info popup. TweenTo moves a container by a fixed local offset with DOTween,
 * optionally after an appear animation, then waits, may play a disappear animation and may destroy
 * the object. Name and IconSprtname fill or hide the label and sprite before the tween. Subclasses
 * change the motion, tween id and sound through the virtual _tweenId, _targetTweenPosOffset and
 * PlayTweenSfx.
 */
#region

using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

#endregion

public class GenericTweeningInfo : TPBehavior
{
	#region Inspector values

	[Header("General look")] [SerializeField]
	protected bool _nameToUpperCase;

	[Header("Anim")] [SerializeField] protected TweenParams _tweenParams;
	[SerializeField] protected Vector2 _tweenLocalPosOffset = Vector2.zero;

	[Header("Refs")] [SerializeField] protected UILabel NameLbl;
	[SerializeField] protected UISprite IconSprt;

	[FormerlySerializedAs("_containerTr")]
	[SerializeField]
	[Tooltip("Container that will be moved during the tween.\nCan be left null => will be set to self.")]
	protected Transform _posOffsetContainerTr;

	[Header("SFX")] [SerializeField] protected AudioSource _tweenSfx;

	[Header("Transition Anim")]
	[Tooltip(
		"Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]
	protected TweenType _appearAnimType;

	[Tooltip(
		"Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField]
	protected TweenType _disappearAnimType;

	#endregion

	protected Tween _tween;
	protected bool _finishInstantly;

	#region Set properties

	public string Name
	{
		get { return NameLbl == null ? null : NameLbl.text; }
		set
		{
			// label
			if (NameLbl == null)
				return;

			// A null or empty name disables the label instead of clearing its text.
			if (!string.IsNullOrEmpty(value))
				NameLbl.text = _nameToUpperCase ? value.ToUpper() : value;
			else
				NameLbl.enabled = false;
		}
	}

	public string IconSprtname
	{
		get { return IconSprt == null ? null : IconSprt.spriteName; }
		set
		{
			// icon
			if (IconSprt == null)
				return;

			// The icon follows the same rule: a null or empty name hides the sprite.
			if (!string.IsNullOrEmpty(value))
				IconSprt.spriteName = value;
			else
				IconSprt.enabled = false;
		}
	}
	#endregion

	/// <summary>
	/// Coroutine; passing -1 for either duration takes the value from _tweenParams.
	/// </summary>
	public virtual IEnumerator TweenTo(float duration = -1f, float waitDuration = -1f)
	{
		_finishInstantly = false;

		Tween tweenToPrepend = null;
		if (_appearAnimType != TweenType.None)
			tweenToPrepend = EffectsLog.Get().TweenForType(gameObject, _appearAnimType, true, 0f, 1f,
				EffectsLog.Get()._DLE_AppearDuration);

		if (duration == -1f)
			duration = _tweenParams.Duration;
		if (waitDuration == -1f)
			waitDuration = _tweenParams.PostTweenWaitDuration;

		PlayTweenSfx();

		var sequence = DOTween.Sequence();
		_tween = sequence;

		// The container falls back to _transform, and that choice is kept for later calls.
		if (_posOffsetContainerTr == null)
			_posOffsetContainerTr = _transform;
		// Read once before the tween is built, so overrides see the state at this moment.
		// SetRelative makes it an offset from the starting position rather than a target position.
		Vector3 posOffset = _targetTweenPosOffset;
		sequence.Insert(atPosition: 0f,
			DOTween.To(() => _posOffsetContainerTr.localPosition, (v) => _posOffsetContainerTr.localPosition = v,
					posOffset, duration)
				.SetId(_tweenId)
				.SetEase(_tweenParams.Easing)
				.SetRelative()
				.OnComplete(OnTweenFinished));

		if (_appearAnimType != TweenType.None)
			sequence.Prepend(tweenToPrepend);

		yield return _tween.WaitForCompletion();

		// FinishInstantly shortens this wait by dividing it by the settings speed multiplier.
		yield return new WaitForSeconds(_finishInstantly
			? waitDuration / SettingsManager.Get()._DLE_SpeedMultMax
			: waitDuration);
		if (_disappearAnimType != TweenType.None)
		{
			var tween = EffectsLog.Get().TweenForType(gameObject, _disappearAnimType, false, 1f, 0f,
				EffectsLog.Get()._DLE_DisappearDuration);
			if (tween != null)
				yield return tween.WaitForCompletion();
		}

		yield return OnTweenIsCompletelyFinished();
	}

	protected virtual string _tweenId { get { return string.Format(format: "{0} Info Tween", arg0: name); } }

	protected virtual Vector3 _targetTweenPosOffset
	{
		get { return new Vector3(_tweenLocalPosOffset.x, _tweenLocalPosOffset.y, 0); }
	}

	protected virtual void PlayTweenSfx()
	{
		if (_tweenSfx != null)
			_tweenSfx.Play();
	}

	protected IEnumerator OnTweenIsCompletelyFinished()
	{
		// Unlike the gauge, the destroy choice here comes from _tweenParams.
		if (_tweenParams.DestroyOnTweenEnd)
			Destroy(gameObject);

		yield break;
	}

	public virtual void OnTweenFinished()
	{
	}

	public void FinishInstantly()
	{
		// Passing true asks DOTween to fire the sequence's internal callbacks while completing.
		_tween.Complete(true);
		_finishInstantly = true;
	}
}
