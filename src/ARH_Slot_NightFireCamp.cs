/*
 * Slot HUD for one character at the night fire, showing thirst, state gauges and a can-eat tick or
 * cross. Setting TargetCharacter moves the OnDisplayCanEatUi subscription from the old character
 * to the new one, hides the slot when none is set and rebinds the thirst display. DisplayCanEatUi
 * tracks the shown symbol in _canEatUIState and starts DisplayTarget and DisplayCross coroutines
 * to switch between hidden, tick and cross. Food-sharing mode dims every state gauge except
 * Hunger.
 */
using System;
using System.Collections;
using UnityEngine;

public class ARH_Slot_NightFireCamp : AutoRefreshingHud_CampEntitySlot {

	#region Properties / Variables
	#region Debug
	[Serializable]
	public class ARH_Slot_NightFireCampDebug {
	}
	public ARH_Slot_NightFireCampDebug ARH_Slot_NightFireCampDebugData;
	#endregion

	#region Inspector
	[SerializeField]
	protected ThirstDisplay 	_thirstDisplay;

	[SerializeField]
	protected TPAnimatedDisplay	_targetDisplay;
	[SerializeField]
	protected TPAnimatedDisplay	_crossDisplay;
	#endregion Inspector

	protected enum E_CanEatUIState {
		Hidden,
		CanEat,
		CantEat
	}

	/// <summary>
	/// Records which symbol is showing; it is compared with the character's _CanEat to choose an
	/// animation.
	/// </summary>
	protected E_CanEatUIState 	_canEatUIState;
	#endregion Properties / Variables


	#region AutoRefreshingHud_CampEntitySlot
	protected override void OnEnable() {
		base.OnEnable();

		if (TargetCharacter == null)
			gameObject.SetActive(false);

		RefreshContentStatesImpact();
	}
	public override CharacterEntity TargetCharacter {
		get {
			return base.TargetCharacter;
		}
		set {
			// Unsubscribes from the old character before it is replaced, so its events stop
			// reaching this slot.
			if (TargetCharacter != null) {
				SetupShareTheFoodEvents(false);
			}
			base.TargetCharacter = value;
			gameObject.SetActive(_targetCharacter != null);
			if (TargetCharacter != null) {
				SetupShareTheFoodEvents(true);
			}

			_thirstDisplay.TargetCharacter = _targetCharacter;
			_thirstDisplay.Refresh(0f, 0f);
		}
	}
	public override void RefreshContentStatesImpact() {
		if (TargetCharacter == null)
			return;

		if (_stateDisplays != null) {
			for (int i = 0; i < _stateDisplays.Length; i++) {
				if (_stateDisplays[i] == null)
					continue;

				// This refresh dims every non-null state gauge.
				_stateDisplays[i].Attenuated = true;
			}
		}
	}
	public void SetStatesImpactForId(string stateId, E_StateImpact impact) {
		if (_stateDisplays != null) {
			// Takes the first gauge whose StateId matches; with no match nothing changes.
			CharacterStateGauge gauge = Array.Find(_stateDisplays, (g) => g.StateId == stateId);
			if (gauge != null)
				gauge.Impact = impact;
		}
	}
	public void RefreshContentStatesImpactForFoodSharing(bool enable) {
		if (TargetCharacter == null)
			return;

		if (_stateDisplays != null) {
			for (int i = 0; i < _stateDisplays.Length; i++) {
				if (_stateDisplays[i] == null)
					continue;

				// Enabling dims all gauges but Hunger and stops refreshes from undimming them;
				// disabling only turns UnAttenuateOnRefresh back on and leaves Attenuated as it
				// is.
				_stateDisplays[i].UnAttenuateOnRefresh = !enable;
				if (enable) {
					_stateDisplays[i].Attenuated = _stateDisplays[i].StateId != "Hunger";
				}
			}
		}
	}
	#endregion


	#region Share The Food
	public void SetupShareTheFoodEvents(bool addEvents) {
		if (TargetCharacter != null) {
			if (addEvents) {
				TargetCharacter.OnDisplayCanEatUi += DisplayCanEatUi;
			} else {
				TargetCharacter.OnDisplayCanEatUi -= DisplayCanEatUi;
			}
		}
	}
	public void DisplayCanEatUi(bool display) {
		if (display) {
			// When switching between tick and cross, the outgoing symbol is hidden at once and the
			// incoming one is animated; if the shown symbol already matches _CanEat, nothing
			// animates.
			if (_canEatUIState == E_CanEatUIState.CantEat && TargetCharacter._CanEat) {
				// Animate from X to V
				StartCoroutine(DisplayCross(false, true));
				StartCoroutine(DisplayTarget(true));
			} else if (_canEatUIState == E_CanEatUIState.CanEat && !TargetCharacter._CanEat) {
				// Animate from V to X
				StartCoroutine(DisplayTarget(false, true));
				StartCoroutine(DisplayCross(true));
			} else if (_canEatUIState == E_CanEatUIState.Hidden) {
				if (TargetCharacter._CanEat) 
					StartCoroutine(DisplayTarget(true));
				else 
					StartCoroutine(DisplayCross(true));
			}
			// The state is stored after the animation is chosen, because that choice compares
			// against the old state.
			_canEatUIState = TargetCharacter._CanEat ? E_CanEatUIState.CanEat : E_CanEatUIState.CantEat;
		} else if (_canEatUIState != E_CanEatUIState.Hidden) {
			_canEatUIState = E_CanEatUIState.Hidden;
			StartCoroutine(DisplayTarget(false));
			StartCoroutine(DisplayCross(false));
		}
	}
	public IEnumerator DisplayTarget(bool display, bool instantaneous = false) {
		if (_targetDisplay == null)
			yield break;

		if (instantaneous) {
			_targetDisplay.SetState(display);
		} else {
			// Non-instant changes yield what the display's Display returns, so this coroutine
			// waits on it.
			yield return _targetDisplay.Display(display);
		}
	}
	public IEnumerator DisplayCross(bool display, bool instantaneous = false) {
		if (_crossDisplay == null)
			yield break;

		if (instantaneous) {
			_crossDisplay.SetState(display);
		} else {
			yield return _crossDisplay.Display(display);
		}
	}
	#endregion


	#region TPBehavior
	protected override void DebugInputs() {
		base.DebugInputs();
	}
	#endregion
}
