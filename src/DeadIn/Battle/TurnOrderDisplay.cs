/*
 * Shows the turn order as a row of entries that each hold one character. On ChangeContent the row
 * is hidden, filled and shown again. Awake gathers the entry children and hooks BattleManager's
 * speed multiplier, which scales both the animation speed and the pause before showing. Select
 * keeps at most one entry selected and Highlight marks a single entry, and both find the entry by
 * character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	public class TurnOrderDisplay : TPBehavior
	{
 		[Space(10)] public TurnOrderDisplayDebug DbgDataTurnOrderDisplay;
 		[System.Serializable] public class TurnOrderDisplayDebug
 		{
 		}

 		#region Data
		[Header("Anim Data")]
		[SerializeField] protected float _delayBeforeShowing = 1f;

 		[Header("Sound")]
 		[SerializeField] protected UIPlaySound _appearPlaySound;
 		[SerializeField] protected UIPlaySound _disappearPlaySound;
 		
 		[Header("Refs")]
		[SerializeField] protected TPAnimatedDisplay _animatedDisplay;
		[SerializeField] protected UIGrid _grid;

 		/// <summary>
 		/// Awake fills this from the child entries, inactive ones included. Their count caps how
 		/// many characters can be shown.
 		/// </summary>
 		protected List<TurnOrderDisplayEntry> _turnOrderEntries = new List<TurnOrderDisplayEntry>(6);
 		private TurnOrderDisplayEntry _currentlySelectedTurnOrderEntry;
 		#endregion

		#region Monobehaviour functions
 		protected override void Awake()
 		{
 			base.Awake();

			GetComponentsInChildren(true, _turnOrderEntries);

      TPSingleton<BattleManager>.Get()._OnOverallSpeedMultChanged.AddListener(InitBattleFeedbacksSpeedDependantStuff);
      // Applies the current multiplier at once, so the cached wait exists before the first
      // ChangeContent.
      InitBattleFeedbacksSpeedDependantStuff(TPSingleton<BattleManager>.Get()._OverallSpeedMult);
 		}

    protected void OnDestroy()
    {
      // The listener is removed only when Get(true) returns a manager.
      if (TPSingleton<BattleManager>.Get(true) != null)
      {
        TPSingleton<BattleManager>.Get()._OnOverallSpeedMultChanged.RemoveListener(InitBattleFeedbacksSpeedDependantStuff);
      }
    }

		protected void InitBattleFeedbacksSpeedDependantStuff(float feedbacksSpeedMult)
		{
      _animatedDisplay.SetSpeed(feedbacksSpeedMult);
	    // Rebuilt on each speed change; for example, a 1 s delay at multiplier 2 waits 0.5 s.
	    _delayBeforeShowingWait = new WaitForSeconds(_delayBeforeShowing / feedbacksSpeedMult);
		}
		#endregion

 		#region Panel editing functions
 		protected void SetContent(List<BattleCharacter> _characters)
		{
			if (_characters == null)
			{
				return;
			}

			// Starts clearing the selection without waiting for it to finish.
			StartCoroutine(Select(null));

			for (int i = 0; i < _turnOrderEntries.Count; i++)
			{
				// Characters beyond the entry count are ignored. A missing, null or dead character
				// leaves its entry empty.
				if (i < _characters.Count && _characters[i] != null && !_characters[i]._IsDead)
				{
					_turnOrderEntries[i].Character = _characters[i];
				}
				else
				{
					_turnOrderEntries[i].Character = null;
				}
			}

			_grid.Reposition();
		}
    protected WaitForSeconds _delayBeforeShowingWait;
		/// <summary>
		/// Runs in this order: disappear sound, hide animation, refill, optional delay, appear
		/// sound, show animation. The entries change only while the row is hidden.
		/// </summary>
		public IEnumerator ChangeContent(List<BattleCharacter> _characters)
		{
      if (_disappearPlaySound != null)
      {
        _disappearPlaySound.Play();
      }
			yield return _animatedDisplay.Display(false);

 			SetContent(_characters);

      // A delay of 0 or less skips the wait.
      if (_delayBeforeShowing > 0f)
      {
        yield return _delayBeforeShowingWait;
      }

      if (_appearPlaySound != null)
      {
        _appearPlaySound.Play();
      }
			yield return _animatedDisplay.Display(true);
		}

		/// <summary>
		/// Any previously selected entry is told to deselect, which runs in parallel, and is
		/// disabled before the new entry is chosen.
		/// </summary>
		public IEnumerator Select(BattleCharacter character)
		{
			if (_currentlySelectedTurnOrderEntry != null)
			{
				StartCoroutine(_currentlySelectedTurnOrderEntry.Select(false));
				
				_currentlySelectedTurnOrderEntry.IsEnabled = false;
			}

			// Deselect
			if (character == null)
			{
				if (_currentlySelectedTurnOrderEntry != null)
				{
					// On deselect it forgets the old entry at once, then waits for it to finish
					// deselecting.
					TurnOrderDisplayEntry previous = _currentlySelectedTurnOrderEntry;
					_currentlySelectedTurnOrderEntry = null;
					yield return new WaitWhile(() => previous._Selected);
				}

				yield break;
			}

			// Select
			TurnOrderDisplayEntry newOne = _turnOrderEntries.Find(e => e.Character == character);
			_currentlySelectedTurnOrderEntry = newOne;

			if (newOne != null)
			{
				yield return _currentlySelectedTurnOrderEntry.Select(true);
			}
		}

		/// <summary>
		/// Does nothing for a null character or for one with no entry.
		/// </summary>
		public void Highlight(BattleCharacter character, bool highlight = true)
		{
      if (character == null)
      {
        return;
      }

			TurnOrderDisplayEntry entry = _turnOrderEntries.Find(e => e.Character == character);
			if (entry != null)
			{
				entry.Highlight(highlight);
			}
		}
		#endregion

		#region Editor
		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
		#endregion
	}
}
