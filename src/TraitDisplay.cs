/*
 * Shows a trait, either a definition (DataTrait) or an instance on a character (CharacterTrait).
 * It covers the name, type icon, duration, quality colours, owner portrait and an unseen marker.
 * Both property setters store the trait and call RefreshContent. TweenTo is a coroutine that
 * builds a DOTween sequence to scale and slide the container in. It optionally wraps that with
 * appear and disappear tweens from EffectsLog, waits, and may destroy the object. FinishInstantly
 * completes the running tween and shortens the post-tween wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;



public class TraitDisplay : TPBehavior
{
	[SerializeField]
	[Tooltip("to display easily a DataTrait")]
	protected string _traitID;

	[Header("Refs")]
	[SerializeField] protected UISprite _traitTypeIcon;
	[SerializeField] protected UISprite _background;
	[SerializeField] protected UILabel _traitName;
	[SerializeField] protected UISprite _durationDisplayHolder;
	[SerializeField] protected UILabel _durationLeft;
	[SerializeField] protected Notification _traitJustAddedNotification;

	[Header("Color")]
	[SerializeField] protected DataFloatToColorTable _traitQualityToBgColor;
	[SerializeField] protected DataFloatToColorTable _traitQualityToTextColor;

	[Header("Animation")]
	[SerializeField] protected TweenParams _tweenParams;
	[Tooltip("Game Object that contains the visual elements of this DLE")]
	[SerializeField] protected GameObject _container;
	[SerializeField] protected CharacterPortrait _characterPortrait;
	[Tooltip("The amount we will add to the position in Y (with a tween) to the Container")]
	[SerializeField] protected float _posYOffsetAnim;
	[SerializeField] protected Ease _easeScale;
	[SerializeField] protected Ease _easePos;

	[Header("Trait discovery animation")]
	[SerializeField] protected GameObject _traitDiscoveryBg;
	[SerializeField] protected UILabel _traitDiscoveryLbl;
	[Tooltip("Offset in Y for the position of traitDiscoveryGO")]
	[SerializeField] protected float _posYOffsetBg;

	[Header("Anim value for scale and pos")]
	[Tooltip("End time of the scale tween that affects the container. \nIn % of the total duration")]
	[SerializeField] protected float _scaleDuration;
	[Tooltip("Start time of the scale tween that affects the container. \nIn % of the total duration")]
	[SerializeField] protected float _scaleStart;
	[Tooltip("End time of the move tween that affects the container. \nIn % of the total duration")]
	[SerializeField] protected float _moveDuration;
	[Tooltip("Start time of the move tween that affects the container. \nIn % of the total duration")]
	[SerializeField] protected float _moveStart;

	[Header("Sound")]
	[SerializeField] protected AudioSource _addingPositiveTraitSfx;
	[SerializeField] protected AudioSource _addingNegativeTraitSfx;
	[SerializeField] protected AudioSource _removingPositiveTraitSfx;
	[SerializeField] protected AudioSource _removingNegativeTraitSfx;

	[Header("Appear Anim")]
	[Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField] protected TweenType _appearAnimType = TweenType.Error;
	[Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
	[SerializeField] protected TweenType _disappearAnimType = TweenType.Error;

	protected CharacterTrait _trait;
	protected DataTrait _traitData;
	protected Tween _tween;
	protected Vector3 _initialPos;
	protected bool _finishInstantly = false;

	[Space(10)]
	public TraitsDisplayDebug DbgDataTraitsDisplay;
	[System.Serializable]
	public class TraitsDisplayDebug
	{
	}

	#region Init

	protected override void Awake()
	{
		base.Awake();

		// A trait ID set in the inspector loads that definition on Awake.
		if (!string.IsNullOrEmpty(_traitID))
        {
            TraitData = DataLookup.GetTrait(_traitID, true);
		}
	}

	void Start()
	{
		if (_container != null)
		{
			_initialPos = _container.transform.localPosition;
		}
	}

	#endregion // init



	#region Properties

	/// <summary>
	/// Setting a definition clears any instance, so RefreshContent treats it as definition-only.
	/// </summary>
	public DataTrait TraitData { set { _trait = null; _traitData = value; RefreshContent(); } get { return _traitData; } }
	/// <summary>
	/// Setting an instance takes its definition from the instance. Null clears both.
	/// </summary>
	public CharacterTrait Trait { set {
			_trait = value;

			if (_trait != null)
			{
				_traitData = _trait._Data;
			}
			else
			{
				_traitData = null;
			}

			RefreshContent();
		} get { return _trait; } }

	#endregion // properties



	#region Logic

	public void RefreshContent()
	{
		// With no data, the existing visuals are left untouched.
		if (_traitData != null)
		{
			if (_traitName != null)
				_traitName.text = _traitData._Name;
			
			if (_traitTypeIcon != null)
				_traitTypeIcon.spriteName = "UI_Traits_" + _traitData._Type.ToString();

            if (_durationDisplayHolder != null && _durationLeft != null)
            {
				// An exact duration is known for an instance or when the definition's range has x
				// equal to y. Otherwise the range is shown as "x-y", for example "2-5", and the
				// holder's active state is left as it was.
				if (_trait != null || _traitData._Duration.x == _traitData._Duration.y)
				{
					int duration = (_trait != null) ? _trait.DurationLeft : (int)_traitData._Duration.x;

					// A duration of -1 or less hides the duration holder.
					_durationDisplayHolder.gameObject.SetActive(duration > -1);
					_durationLeft.text = duration.ToString();
				}
				else 
				{
					_durationLeft.text = string.Format("{0}-{1}", _traitData._Duration.x.ToString(), _traitData._Duration.y.ToString());
				}
            }

			if (_traitName != null)
				_traitName.color = _traitQualityToTextColor.GetColorForValue(_traitData._Quality);

            if (_background != null)
            {
				_background.color = _traitQualityToBgColor.GetColorForValue(_traitData._Quality);
            }


            if (_trait != null)
            {
                if (_characterPortrait != null)
                {
					_characterPortrait.SetContent(_trait._Character);
                }

                if (_traitJustAddedNotification != null)
                {
					// The notification shows 1 for a trait not yet seen and 0 otherwise.
					_traitJustAddedNotification.Value = _trait.AlreadySeen ? 0 : 1;
                }
            }
		}
	}

	public IEnumerator AnimateTraitDisplay(bool addingTrait)
	{
		// The duration holder is shown for additions and hidden for removals. TweenTo then uses
		// this state to decide whether to shift the container.
		if(addingTrait)
			_durationDisplayHolder.gameObject.SetActive(true);
		else
			_durationDisplayHolder.gameObject.SetActive(false);

		if (_container != null)
			_container.transform.localScale = Vector3.one;

		// -1 tells TweenTo to use the durations from _tweenParams.
		yield return TweenTo(-1f, -1f, addingTrait);
	}

    public IEnumerator TweenTo(float duration = -1, float waitDuration = -1, bool addingTrait = true)
    {
        // This clears a FinishInstantly from an earlier run so it does not shorten this wait.
        _finishInstantly = false;

        Tween tweenToPrepend = null;
        if (_appearAnimType != TweenType.Error)
        {
            // The appear tween is built now and prepended at the end, so it plays before the scale
            // and move tweens.
            tweenToPrepend = EffectsLog.Get().TweenForType(gameObject, _appearAnimType, true, 0, 1, EffectsLog.Get()._DLE_AppearDuration);
        }

        if (_tween != null && _tween.IsPlaying())
        {
            // Kill(true) completes the previous tween before the new sequence replaces it.
            _tween.Kill(true);
        }

        if (duration == -1)
        {
            duration = _tweenParams.Duration;
        }

        if (waitDuration == -1)
        {
            waitDuration = _tweenParams.PostTweenWaitDuration;
        }

        // A positive trait is one that is not _Bad. TraitData must be set before this call.
        PlayTweenSfx(addingTrait, !TraitData._Bad);

        Sequence tweenSequence = DOTween.Sequence();
        _tween = tweenSequence;

        RefreshContent();

        if (_container != null)
        {
			if (_durationDisplayHolder && !_durationDisplayHolder.gameObject.activeSelf)
			{
				// When the duration holder is hidden, the container shifts right by half the x of
				// the holder's fourth local corner. For example, a corner x of 40 shifts it by 20.
				_container.transform.localPosition = new Vector3(_container.transform.localPosition.x + _durationDisplayHolder.localCorners[3].x / 2, _container.transform.localPosition.y, _container.transform.localPosition.z);
			}

            // The container starts at scale 0 so the scale tween grows it from nothing.
            _container.transform.localScale = Vector3.zero;

            // Start and length are fractions of duration. For example, with duration 2,
            // _scaleStart 0.1 and _scaleDuration 0.5, the tween starts at 0.2s and lasts 1s.
            tweenSequence.Insert(duration * _scaleStart, _container.transform.DOScale(1, duration * _scaleDuration).SetEase(_easeScale));
            // SetRelative makes the move an offset from the current Y, not a target position.
            tweenSequence.Insert(duration * _moveStart, _container.transform.DOLocalMoveY(_posYOffsetAnim, duration * _moveDuration, false).SetRelative(true).SetEase(_easePos));

            if (_traitDiscoveryLbl != null)
            {
                if (addingTrait)
                    _traitDiscoveryLbl.text = Localization.Get("TraitAdded");
                else
                    _traitDiscoveryLbl.text = Localization.Get("TraitRemoved");
            }
        }

        if (_appearAnimType != TweenType.Error)
        {
            tweenSequence.Prepend(tweenToPrepend);
        }

        // After FinishInstantly, the post-tween wait is divided by the settings' maximum speed
        // multiplier.
        yield return _tween.WaitForCompletion();
		yield return new WaitForSeconds(_finishInstantly ? waitDuration / SettingsManager.Get()._DLE_SpeedMultMax : waitDuration);

        if (_disappearAnimType != TweenType.Error)
        {
            // The disappear tween replaces _tween so FinishInstantly also completes it.
            _tween = EffectsLog.Get().TweenForType(gameObject, _disappearAnimType, false, 1, 0, EffectsLog.Get()._DLE_DisappearDuration);
            if (_tween != null)
                yield return _tween.WaitForCompletion();
        }

        // This may destroy the object, depending on _tweenParams.
        yield return OnTweenIsCompletelyFinished();
    }

	public void OnTweenFinished ()
	{
	}

	protected IEnumerator OnTweenIsCompletelyFinished ()
	{
		if (_tweenParams.DestroyOnTweenEnd)
			Destroy (gameObject);

		
		yield break;
	}


    public void FinishInstantly ()
	{
		// This expects TweenTo to have created a tween. Complete(true) also fires its callbacks.
		_tween.Complete (true);
		_finishInstantly = true;
	}

	protected void PlayTweenSfx (bool addingTrait, bool positiveTrait)
	{
		if (addingTrait)
		{
			if (positiveTrait && _addingPositiveTraitSfx != null)
				_addingPositiveTraitSfx.Play ();
			else if (!positiveTrait && _addingNegativeTraitSfx != null)
				_addingNegativeTraitSfx.Play ();
		}
		else
		{
			if (positiveTrait && _removingPositiveTraitSfx != null)
				_removingPositiveTraitSfx.Play ();
			else if (!positiveTrait && _removingNegativeTraitSfx != null)
				_removingNegativeTraitSfx.Play ();
		}

	}

	protected void OnTooltip (bool show)
	{
		if (show && _traitData != null)
		{
			// -2 is passed as the duration when only a definition is shown.
			UITooltip.Show(_traitData.GetDescription(_trait != null ? _trait.DurationLeft : -2, true));
		}
		else 
		{
			UITooltip.Hide();
		}
	}

	#endregion // logic

#region Debug

	protected override void DebugInputs () {
		base.DebugInputs ();
	}

#endregion
}
