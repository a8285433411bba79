/*
 * On one popup event chosen in the inspector, this checks a list of game flag conditions and, if
 * they pass, sets each listed flag to its target value. Awake finds a TweeningPopup of the same
 * tween type on this object and subscribes to its display, displayed, hide or hidden event. With
 * no such popup, nothing is subscribed and flags never change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SetFlagsOnTweeningPopupEvent<T> : TPBehavior where T : UITweener
{
	#region Debug
	[Serializable]
	public class SetFlagsOnPopupEventDebug {}
	[Space(10)]
	public SetFlagsOnPopupEventDebug DbgDataSetFlagsOnPopupEvent;
	#endregion
	#region Unity Editor Parameters
	[SerializeField]
	protected PopupEvent _popupEvent;
	[SerializeField][Tooltip(
		"If true, the list is an \"OR\" list.\n" +
		"If false, the list is an \"AND\" list.\n"
	)]
	protected bool _onlyOneNeeded;
	[SerializeField]
	protected List<DataFlag> _flagConditions =
		new List<DataFlag>();
	[SerializeField]
	protected List<DataFlag> _flagsToSetOnClick =
		new List<DataFlag>();
	#endregion
	#region Private Fields
	protected TweeningPopup<T> _popup;
	#endregion
	#region MonoBehaviour Methods
	protected override void Awake() {
		base.Awake();
		_popup = GetComponent<TweeningPopup<T>>();
		if (_popup != null) {
			switch (_popupEvent) {
				case PopupEvent.Display:
					_popup.Events.OnDisplay.AddListener(OnPopupEvent);
					break;
				case PopupEvent.Displayed:
					_popup.Events.OnDisplayed.AddListener(OnPopupEvent);
					break;
				case PopupEvent.Hide:
					_popup.Events.OnHide.AddListener(OnPopupEvent);
					break;
				case PopupEvent.Hidden:
					_popup.Events.OnHidden.AddListener(OnPopupEvent);
					break;
				default:
					break;
			}
		}
	}
	#endregion
	#region Logic Methods
	protected void OnPopupEvent() {
		if (CheckFlags()) {
			for (int i = 0; i < _flagsToSetOnClick.Count; i++) {
				GameFlag targetFlag = TPSingleton<GameFlags>.Get(false).GetFlag(
					_flagsToSetOnClick[i]._FlagId
				);
				
				// Flags the lookup does not return are skipped.
				if (targetFlag != null) {
					targetFlag.value = _flagsToSetOnClick[i]._NeedsToBeTrue;
				}
			}
		}
	}

	/// <summary>
	/// Take two conditions, A must be true and B must be false, with both A and B true. AND mode
	/// stops at B and returns false, while OR mode returns true at A. An empty list gives true in
	/// AND mode and false in OR mode.
	/// </summary>
	public bool CheckFlags() {
		GameFlag currentFlag;
		for (int i = 0; i < _flagConditions.Count; i++) {
			currentFlag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagConditions[i]._FlagId);
			
			if (currentFlag.value == _flagConditions[i]._NeedsToBeTrue) {
				if (_onlyOneNeeded) {
					//If we only need one condition and we already met it
					return true;
				}
			} else if (!_onlyOneNeeded) {
				//If we DO need all of the conditions, and we fail one
				return false;
			}
		}
		
		//If we only need one condition, but didn't validate any
		//If we need all conditions and validated all or none
		return !_onlyOneNeeded;
	}
	#endregion
	#region DEBUG
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
