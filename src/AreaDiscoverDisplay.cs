/*
 * Plays a one-shot discovery notice that flies its container toward the map button while scaling
 * it, then holds and disappears. Awake caches the map button sprite's world center as the
 * destination. TweenTo builds a DOTween sequence: a move along offsets given relative to that
 * destination, plus a scale tween, each placed by fractions of the total duration. The optional
 * appear tween is prepended to that sequence. The coroutine then waits for the sequence, waits the
 * post-tween delay, plays the optional disappear tween, and finishes with the base completion
 * routine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Visual behavior for OneShot "AreaDiscover" UI
/// </summary>
public class AreaDiscoverDisplay : GenericTweeningInfo 
{
	[Header("SUBCLASS: AreaDiscoverDisplay", order = -1)]
	[Header("Anim")]
	[SerializeField] protected GameObject _container = null;
	/// <summary>
	/// Each offset is multiplied by the map button's lossyScale before being added to the
	/// destination, so the curve follows the UI scale.
	/// </summary>
	[Tooltip("Path that will be followed by the DLE. \nRelative to target")]
	[SerializeField] protected Vector3[] _path = null;
	[Tooltip("The moment when the DLE will start to scale [in % of the total duration]")]
	[SerializeField, Range(0,1)] protected float _startScaleTime = 0.3f;
	[Tooltip("The moment when the DLE will end his scale anim [in % of the total duration]")]
	[SerializeField, Range(0,1)] protected float _endScaleTime = 0.7f;
	[SerializeField] protected float _scaleEndValue = 0;
	[SerializeField] protected Ease _easeScale = Ease.OutQuint;
	[Tooltip("The moment when the DLE will start to move [in % of the total duration]")]
	[SerializeField, Range(0,1)] protected float _startMoveTime = 0;
	[Tooltip("The moment when the DLE will end his move anim [in % of the total duration]")]
	[SerializeField, Range(0,1)] protected float _endMoveTime = 1;
	[SerializeField] protected Ease _easeMove = Ease.OutQuint;
	
	/// <summary>
	/// World-space point read once in Awake; the path always ends at this cached point.
	/// </summary>
	protected Vector3 _destinationPos;
	
	[Space(10)]
	public AreaDiscoverDisplayDebug	DbgDataAreaDiscoverDisplay;

	[System.Serializable]
	public class AreaDiscoverDisplayDebug
	{
		
	}

	//============================================================================================//
	//---------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake ();
		_destinationPos = TPSingleton<Logic>.Get(throwIfNull: false).ButtonsRef.MapBtn.GetComponent<UISprite>().worldCenter;
	}
	//===== TWEENS ===============================================================================//
	//---------------------------------------------------------------
	public override IEnumerator TweenTo(float duration = -1, float waitDuration = -1)
	{
		Tween tweenToPrepend = null;
		
		if(_appearAnimType != TweenType.None)
		{
			// Built before the sequence so it can be prepended later. Its length comes from
			// EffectsLog's appear duration, not from the duration argument.
			tweenToPrepend = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _appearAnimType, true, 0, 1, TPSingleton<EffectsLog>.Get(false)._DLE_AppearDuration);
		}

		// -1 means "use the serialized tween parameters", both for the main duration and for the
		// hold before disappearing.
		if(duration == -1)
			duration = _tweenParams.Duration;
		if(waitDuration == -1)
			waitDuration = _tweenParams.PostTweenWaitDuration;

		// Play sfx before (and +/- in sync with) the animation
		PlayTweenSfx();

		Sequence sequence = DOTween.Sequence();
		// The sequence is kept in the inherited _tween field, which the coroutine waits on below.
		_tween = sequence;
		
		// With no container, or when animations are skipped, the sequence stays empty and only the
		// appear tween and the waits take time.
		if(_container != null && !TPSingleton<EffectsLog>.Get(throwIfNull: false)._SkipAnims)
		{
			// Position
			Vector3[] path = new Vector3[_path.Length + 1];
			// The array has one extra slot so the path always ends exactly at the destination: two
			// offsets give three waypoints, the last being _destinationPos.
			int i = 0;
			for (i = 0; i < _path.Length; i++) {
				path[i] = _destinationPos + Vector3.Scale(_path[i], TPSingleton<Logic>.Get(throwIfNull: false).ButtonsRef.MapBtn.transform.lossyScale);
			}
			path[i] = _destinationPos;
			// Start and length are fractions of duration. With duration 2 and the default 0–1
			// window, the move starts at 0 s and lasts 2 s, following a CatmullRom curve through
			// the waypoints.
			sequence.Insert(_startMoveTime * duration, _container.transform.DOPath(path, 
										duration * (_endMoveTime - _startMoveTime), PathType.CatmullRom)
										.SetEase(_easeMove));

			// With the defaults 0.3 and 0.7 and a duration of 2, scaling starts at 0.6 s and lasts
			// 0.8 s. It ends at a uniform _scaleEndValue, which is 0 by default.
			sequence.Insert(duration * _startScaleTime,
										DOTween.To(()=> _container.transform.localScale,
										       (Vector3 v) =>{ _container.transform.localScale = v;},
										       new Vector3(_scaleEndValue, _scaleEndValue, _scaleEndValue),
													duration * (_endScaleTime - _startScaleTime)
											  ).SetEase(_easeScale)
										);
		}

		// Donc, cette fonction wait the end of the tween
		if(_appearAnimType != TweenType.None)
		{
			// Prepending delays every inserted tween by the appear tween's length, so moving and
			// scaling begin only after the notice has appeared.
			sequence.Prepend(tweenToPrepend);
		}
		yield return _tween.WaitForCompletion();
		
		// Wait a bit before disappearing
		yield return new WaitForSeconds(waitDuration);

		// Disappear (automatically)
		if(_disappearAnimType != TweenType.None)
		{
			// Uses EffectsLog's disappear duration. A null tween skips the wait.
			Tween tween = TPSingleton<EffectsLog>.Get().TweenForType(gameObject, _disappearAnimType, false, 1, 0, TPSingleton<EffectsLog>.Get(false)._DLE_DisappearDuration);
			// If the tween was not null, don't forget to wait for its end
			if(tween != null)
				yield return tween.WaitForCompletion();
		}

		yield return OnTweenIsCompletelyFinished();
	}

	//============================================================================================//

	//=============================================================================
	//==== DEBUG ==================================================================

	//---------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	//============================================================================================//
}
