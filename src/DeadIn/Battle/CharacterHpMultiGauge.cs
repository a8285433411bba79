/*
 * Draws a character's HP across two stacked fill gauges, each covering _nbSubdivisions points. The
 * bottom gauge holds the first block, and the top gauge holds anything beyond it. The top gauge
 * can be hidden when max HP fits in the bottom one. SetupHp sizes the background fills and toggles
 * the top gauge, then UpdateHp sets the fills instantly. UpdateHpAnimated instead snaps the main
 * fills and tweens the buffer fills behind them, using _hpVal to pick the gauge or gauges to
 * tween. Delays and tween durations are divided by the battle's overall speed multiplier.
 */
using System.Collections;
using UnityEngine;

using DG.Tweening;



namespace DeadIn.Battle
{
	public class CharacterHpMultiGauge : TPBehavior
	{
		#region Nested classes

		[System.Serializable]
		public class CharacterHpMultiGaugeDebug
		{
		}

		#endregion

		#region Params

		[Header("Params")]
		[SerializeField] protected int _nbSubdivisions = 10;

		[SerializeField] protected bool _hideTopGaugeWhenOnlyOneNeeded = true;

		#endregion

		#region Styles

		[Header("Styles")]
		[SerializeField] protected DataStringTable _playableCharGaugeSprtnames;
		[SerializeField] protected DataStringTable _nonPlayableCharGaugeSprtnames;

		#endregion

		#region Anim

		[Header("Anim")]
		[SerializeField] protected TweenParams _tweenParams;

		#endregion

		#region Refs

		[Header("Refs")]
		[SerializeField] protected UILabel _hpLbl;
		[SerializeField] protected UILabel _hpMaxLbl;
		[SerializeField] protected UILabel _hpSeparatorLbl;
		[SerializeField] protected UISprite _hpBottomGauge;
		[SerializeField] protected UISprite _hpBottomBufferGauge;
		[SerializeField] protected UISprite _hpBottomBgGauge;
		[SerializeField] protected UISprite _hpTopGauge;
		[SerializeField] protected UISprite _hpTopBufferGauge;
		[SerializeField] protected UISprite _hpTopBgGauge;
		[SerializeField] protected UIGrid _grid;
		[SerializeField] protected GameObject _topGaugeContainerToDisable;

		#endregion

		#region State

		/// <summary>
		/// Last HP applied; UpdateHpAnimated compares it with the new HP to tell whether the change
		/// crossed from one gauge to the other.
		/// </summary>
		private int _hpVal;

		#endregion

		#region Battle feedbacks speed dependant stuff

		protected WaitForSeconds _HpAnimDelayWait;
		protected WaitForSeconds _HpAnimPostTweenWait;

		#endregion

		#region Debug

		[Space(10f)]
		public CharacterHpMultiGaugeDebug DbgDataCharacterHpMultiGauge;

		#endregion

		#region TPBehavior implementation

		protected override void Awake()
		{
			base.Awake();

			//By default, the top gauge object to disable is the one containing the top bg gauge.
			if(_topGaugeContainerToDisable == null)
				_topGaugeContainerToDisable = _hpTopBgGauge.gameObject;

			//Battle speed dependant stuff.
			if(BattleManager.Get(true) != null)
			{
				// Stays subscribed until OnDestroy so the cached waits follow later speed changes;
				// with no battle manager, the waits are built for a multiplier of 1.
				BattleManager.Get()._OnOverallSpeedMultChanged.AddListener(InitBattleFeedbacksSpeedDependantStuff);
				InitBattleFeedbacksSpeedDependantStuff(BattleManager.Get()._OverallSpeedMult);
			}
			else
				InitBattleFeedbacksSpeedDependantStuff(1f);
		}

		protected void OnDestroy()
		{
			//Battle speed dependant stuff.
			if(BattleManager.Get(true) != null)
				BattleManager.Get()._OnOverallSpeedMultChanged.RemoveListener(InitBattleFeedbacksSpeedDependantStuff);
		}

		#endregion

		public void Init(BattleCharacter character)
		{
			SetupHp(character._HpMax, character._Hp);
			SetupTopGaugeAssets(character.IsHumanControlled);
		}

		public void SetupTopGaugeAssets(bool usePlayableCharacterAssets)
		{
			if(_hpTopBgGauge != null && _playableCharGaugeSprtnames && _nonPlayableCharGaugeSprtnames)
			{
				DataStringTable stringsTableToUse = usePlayableCharacterAssets ? _playableCharGaugeSprtnames : _nonPlayableCharGaugeSprtnames;
				// Each table is read as a pair of sprite names: entry 0 for the top background and
				// entry 1 for the top fill.
				_hpTopBgGauge.spriteName = stringsTableToUse._Strings[0];
				_hpTopGauge.spriteName = stringsTableToUse._Strings[1];
			}
		}

		public void SetupHp(int maxHp, int hp)
		{
			//Max HP.
			if(_hpMaxLbl != null)
				_hpMaxLbl.text = maxHp.ToString();

			//Bottom gauge.
			if(_hpBottomBgGauge != null)
				_hpBottomBgGauge.fillAmount = (float)Mathf.Clamp(maxHp, 0, _nbSubdivisions) / (float)_nbSubdivisions;

			//Top gauge.
			if(maxHp > _nbSubdivisions || !_hideTopGaugeWhenOnlyOneNeeded)	//Handle Hide.
			{
				if(_hpTopBgGauge != null)
				{
					// With 10 subdivisions and max HP 14, the bottom background fills 10/10 = 1.0
					// and the top background fills 4/10 = 0.4; any max HP above 20 clamps the top
					// at 1.0.
					_hpTopBgGauge.fillAmount = (float)Mathf.Clamp(maxHp - _nbSubdivisions, 0, _nbSubdivisions) / (float)_nbSubdivisions;
					// The grid and separator anchors are refreshed only when the container's
					// active state actually changes, since showing or hiding it shifts the layout.
					if(_topGaugeContainerToDisable != null && !_topGaugeContainerToDisable.activeSelf)	//Handle disable/enable.
					{
						_topGaugeContainerToDisable.SetActive(true);
						if(_grid != null)
							_grid.Reposition();
						if(_hpSeparatorLbl != null)
							_hpSeparatorLbl.UpdateAnchors();
					}
				}
			}
			else
			{		//Handle Hide.
				if(_topGaugeContainerToDisable != null && _topGaugeContainerToDisable.activeSelf)	//Handle disable/enable.
				{
					_topGaugeContainerToDisable.SetActive(false);
					if(_grid != null)
						_grid.Reposition();
					if(_hpSeparatorLbl != null)
						_hpSeparatorLbl.UpdateAnchors();
				}
			}

			//Hp.
			UpdateHp(hp);
		}

		protected void InitBattleFeedbacksSpeedDependantStuff(float feedbacksSpeedMult)
		{
			// For example, at speed multiplier 2 the delay before and after the instant update
			// becomes 0.1 s.
			_HpAnimDelayWait = new WaitForSeconds(0.2f / feedbacksSpeedMult);
			_HpAnimPostTweenWait = new WaitForSeconds(_tweenParams.PostTweenWaitDuration / feedbacksSpeedMult);
		}

		public void UpdateHp(int hp)
		{
			//HP.
			if(_hpLbl != null)
				_hpLbl.text = hp.ToString();

			//Bottom gauge.
			if(_hpBottomGauge != null)
			{
				// The buffer fills are set equal to the main fills, so an instant update leaves no
				// trailing bar; with 10 subdivisions, hp 7 fills the bottom to 0.7.
				_hpBottomGauge.fillAmount = (float)Mathf.Clamp(hp, 0, _nbSubdivisions) / (float)_nbSubdivisions;

				if(_hpBottomBufferGauge != null)
					_hpBottomBufferGauge.fillAmount = _hpBottomGauge.fillAmount;
			}

			//Top gauge.
			if(_hpTopBgGauge.gameObject.activeSelf && _hpTopGauge != null)
			{
				// Touched only while the top background's object is active. Hp 7 gives clamp(-3,
				// 0, 10) = 0 and hp 14 gives 0.4.
				_hpTopGauge.fillAmount = (float)Mathf.Clamp(hp - _nbSubdivisions, 0, _nbSubdivisions) / (float)_nbSubdivisions;

				if(_hpTopBufferGauge != null)
					_hpTopBufferGauge.fillAmount = _hpTopGauge.fillAmount;
			}

			_hpVal = hp;
		}

		public IEnumerator UpdateHpAnimated(int hp)
		{
			// The label and main fills jump to the new value between the two delays, while the
			// buffer fills still show the old HP until they are tweened.
			yield return _HpAnimDelayWait;

			//HP.
			if(_hpLbl != null)
				_hpLbl.text = hp.ToString();

			//Bottom gauge.
			if(_hpBottomGauge != null)
				_hpBottomGauge.fillAmount = (float)Mathf.Clamp(hp, 0, _nbSubdivisions) / (float)_nbSubdivisions;

			//Top gauge.
			if(_hpTopBgGauge.gameObject.activeSelf && _hpTopGauge != null)
				_hpTopGauge.fillAmount = (float)Mathf.Clamp(hp - _nbSubdivisions, 0, _nbSubdivisions) / (float)_nbSubdivisions;

			yield return _HpAnimDelayWait;

			//Animate gauge(s)...
			float beforeSign = Mathf.Sign(_hpVal - _nbSubdivisions);
			float afterSign = Mathf.Sign(hp - _nbSubdivisions);
			// Mathf.Sign returns 1 for zero, so HP equal to _nbSubdivisions counts as the top
			// side. On the same side, only that gauge's buffer tweens over the full duration; for
			// example, 14 to 12 moves the top buffer from 0.4 to 0.2. When the change crosses
			// sides, as 14 to 7 does, the top buffer drains first and then the bottom, each over
			// half the duration.
			if(beforeSign == afterSign)	//...only one gauge.
			{
				bool isTopGauge = beforeSign > 0.0f;
				yield return TweenGauge(
					isTopGauge ? _hpTopBufferGauge : _hpBottomBufferGauge,
					(isTopGauge ? _hpTopGauge : _hpBottomGauge).fillAmount,
					_tweenParams.Duration
				);
			}
			else						//...both gauges.
			{
				yield return TweenGauge(_hpTopBufferGauge, _hpTopGauge.fillAmount, _tweenParams.Duration * 0.5f);
				yield return TweenGauge(_hpBottomBufferGauge, _hpBottomGauge.fillAmount, _tweenParams.Duration * 0.5f);
			}

			_hpVal = hp;
		}

		private IEnumerator TweenGauge(UISprite sprt, float targetFill, float duration)
		{
			//Apply battle feedbacks speed mult.
			if(BattleManager.Get(true) != null)
				duration /= BattleManager.Get()._OverallSpeedMult;

			// The duration is divided by the multiplier current at the time of the tween, so 0.5 s
			// at multiplier 2 runs 0.25 s.
			Tween tween = DOTween.To(() => sprt.fillAmount, v => sprt.fillAmount = v, targetFill, duration).SetEase(_tweenParams.Easing);
			yield return tween.WaitForCompletion();

			if(_tweenParams.PostTweenWaitDuration > 0.0f)
				yield return _HpAnimPostTweenWait;
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
