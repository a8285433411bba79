/*
 * Serializable DOTween settings, defaulting to a 0.2 duration with OutQuad easing and every other
 * option off or zero.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class TweenParams {
	#region Exposed Variables
	public float Duration = 0.2f;
	public Ease Easing = DG.Tweening.Ease.OutQuad;
	public bool SpeedBased = false;
	public float PostTweenWaitDuration = 0;
	public bool DestroyOnTweenEnd = false;
	#endregion
	#region Constructors
	public TweenParams() {}
	#endregion
}
