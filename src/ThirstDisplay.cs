/*
 * Shows the dehydration trait that matches a character's current thirst level and animates the
 * change. Refresh compares the last known thirst with the character's value. It either updates at
 * once or plays a scale-down-and-back sequence that swaps the content at its midpoint and plays a
 * sound for the direction of the change. DoRefresh records the new level and looks up the matching
 * trait.
 */
using DG.Tweening;
using UnityEngine;


public class ThirstDisplay : TPBehavior 
{
	[SerializeField] protected TraitDisplay _traitDisplay;
	[SerializeField] protected Transform _tweenedTransform;
	[SerializeField] protected Ease _easing;

	[Header("Sound")]
	[SerializeField] protected AudioSource _dehydrationIncreaseSfx;
	[SerializeField] protected AudioSource _dehydrationDecreaseSfx;
	[SerializeField] protected DataAudioClipTable _dehydrationDecreaseFemaleClips;
	[SerializeField] protected DataAudioClipTable _dehydrationDecreaseMaleClips;

	protected const string DehydrationTraitIdGeneric = "Dehydration {0}";
	protected CharacterEntity _character;
	protected Sequence _tween;
	/// <summary>
	/// Starting at -1 makes the first Refresh update unless the character's thirst is also -1.
	/// </summary>
	protected int _thirst = -1; // to keep track of last value known

	[Space(10)]
	public ThirstDisplayDebug DbgDataThirstDisplay;
	[System.Serializable]
	public class ThirstDisplayDebug
	{
	}

	#region Properties

	public CharacterEntity TargetCharacter { get { return _character; } set { _character = value; } }

	#endregion // properties



	#region Init

	protected override void Awake () {
		base.Awake ();
	}

	#endregion // init



#region Logic

	public void Refresh (float duration = 0, float postTweenWaitDuration = 0)
	{
        if (_character != null && _thirst != _character._Thirst)
        {
			// With no durations, the update is immediate and silent.
			if (duration <= 0 && postTweenWaitDuration <= 0)
			{
				DoRefresh ();
                return;
			}

            // While a previous sequence is still playing, the value is applied at once instead of
            // starting a new animation.
            if (_tween != null && _tween.IsPlaying())
            {
				DoRefresh ();
                return;
            }

			// The direction is read before DoRefresh overwrites _thirst.
			bool increase = _thirst < _character._Thirst;

			_tween = DOTween.Sequence ();
			// This scales to 0 over half the duration and yoyos back, so the two loops fill the
			// whole duration.
			_tween.Append (_tweenedTransform.DOScale (0, duration / 2).SetEase (_easing).SetLoops (2, LoopType.Yoyo));

			// The content swaps at the midpoint, while the transform is at scale 0.
			_tween.InsertCallback (duration / 2, DoRefresh);
			// The trailing interval keeps _Tweening true during the wait.
			_tween.AppendInterval (postTweenWaitDuration);

			_tween.Play ();

			PlayTweenSound (increase);
        }
	}

	public void FinishInstantly ()
	{
		// Complete(true) fires pending callbacks, so a skipped sequence still runs DoRefresh.
		if (_tween != null)
			_tween.Complete (true);
	}

	protected void DoRefresh ()
	{
		_thirst = _character._Thirst;

		// For example, thirst 2 looks up "Dehydration 2".
		CharacterTrait charTrait = _character._TraitsManager.GetTrait(string.Format(DehydrationTraitIdGeneric, _character._Thirst));

		// Without a matching trait, the trait display is hidden.
		_traitDisplay.gameObject.SetActive(charTrait != null);
        if (charTrait != null)
        {
			_traitDisplay.Trait = charTrait;
        }
	}

	protected void PlayTweenSound (bool increase)
	{
		if (increase)
		{
			if (_dehydrationIncreaseSfx != null)
				VinlandHelpers.PlayRandomClipOneShot (_dehydrationIncreaseSfx, null);
		}
		else 
		{
			if (_dehydrationDecreaseSfx != null)
				VinlandHelpers.PlayRandomClipOneShot (_dehydrationDecreaseSfx, (TargetCharacter._IsMale) ? _dehydrationDecreaseMaleClips : _dehydrationDecreaseFemaleClips);
		}
	}
		
	public bool _Tweening { get { return _tween != null && _tween.IsPlaying(); } }

	#endregion // logic

#region Debug

	protected override void DebugInputs () {
		base.DebugInputs ();
	}

#endregion
}
