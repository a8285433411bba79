/*
 * Shows a short HUD pop-up for quest changes. It queues every QuestChanged event whose value is
 * true as it arrives. When DisplayQuestsChanges is called and no run is active, a coroutine waits
 * half a second and then goes through the queue. For each queued event, it fills the shared
 * category and quest widgets, plays the added or completed sound, and awaits the animated display.
 * After all entries are shown, it clears the queue. The subscription is to a static event, so it
 * is removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

public class QuestHudDisplay : TPBehavior
{
	//////////////////////////////////// INSPECTOR VARIABLES ////////////////////////////////////////////////////////////
	#region INSPECTOR VARIABLES

	[SerializeField] protected QuestCategoryEntry _questCatDisplay;
	[SerializeField] protected QuestEntry _questDisplay;
	[SerializeField] protected TPAnimatedDisplay _anim;

	[Header("Sound")]
	[SerializeField] protected AudioSource _questAddedSfx;
	[SerializeField] protected AudioSource _questCompletedSfx;

	#endregion // INSPECTOR VARIABLES //////////////////////////////////////////////////////////////////////////////////



	//////////////////////////////////// PROTECTED & PRIVATE VARIABLES //////////////////////////////////////////////////
	#region PROTECTED & PRIVATE VARIABLES

	private List<DeadIn.DataQuests.QuestChangedEventArgs> _changedQuestsQueue;
	/// <summary>
	/// Non-null while a run is active; it stops DisplayQuestsChanges from starting a second one.
	/// </summary>
	private Coroutine _displayCoroutine;

	#endregion // PROTECTED & PRIVATE VARIABLES ////////////////////////////////////////////////////////////////////////
	////////////////////////////////////// MONOBEHAVIORS ////////////////////////////////////////////////////////////////
	#region MONOBEHAVIORS

	protected override void Awake()
	{
		base.Awake();

		DeadIn.DataQuests.QuestChanged += OnQuestChanged;
		_changedQuestsQueue = new List<DeadIn.DataQuests.QuestChangedEventArgs>();
	}



	protected void OnDestroy()
	{
		DeadIn.DataQuests.QuestChanged -= OnQuestChanged;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Unity stops running coroutines on disable; the queue is kept for the next run.
		_displayCoroutine = null;
	}

	#endregion // MONOBEHAVIORS ///////////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////// MAIN METHODS ///////////////////////////////////////////////////////////////////
	#region MAIN METHODS

	private YieldInstruction _initialDelay = new WaitForSeconds(0.5f);
	/// <summary>
	/// Both waits are cached and reused across iterations and runs.
	/// </summary>
	private YieldInstruction _delayBetweenDisplays = new WaitForSeconds(0.25f);
	/// <summary>
	/// Returns the started coroutine so a caller can yield on it. It returns null when a run is
	/// already going or the queue is empty.
	/// </summary>
	public Coroutine DisplayQuestsChanges()
	{
		if(_displayCoroutine == null && _changedQuestsQueue != null && _changedQuestsQueue.Count > 0)
		{
			return _displayCoroutine = StartCoroutine(DisplayQuestsChangesCoroutine());
		}

		return null;
	}
	protected IEnumerator DisplayQuestsChangesCoroutine()
	{
		if(_changedQuestsQueue == null || _changedQuestsQueue.Count == 0)
			yield break;

		yield return _initialDelay;

		// Count is read on every iteration, so events queued during playback are shown in the same
		// run before the queue is cleared.
		for(int i = 0; i < _changedQuestsQueue.Count; i++)
		{
			if(_changedQuestsQueue[i] == null)
				continue;

			SetContent(_changedQuestsQueue[i]);
			// An event counts as completed only when it is a Validated event whose value is true;
			// any other queued event plays the added sound.
			PlayDisplaySfx(IsQuestCompleted(_changedQuestsQueue[i]));
			yield return _anim.Display(true);
			// The widget is set back to its hidden state before the pause and the next entry.
			_anim.SetState(false);
			yield return _delayBetweenDisplays;
		}

		// Clearing after the loop means a run cut short by OnDisable leaves the whole queue, so
		// the next run replays it from the start.
		ClearQueue();

		_displayCoroutine = null;
		yield break;
	}





	private void SetContent(DeadIn.DataQuests.QuestChangedEventArgs content)
	{
		if(_questCatDisplay != null)
		{
			// Assigning the category also builds its quest entries; the completed state from the
			// event is applied afterwards and overrides the computed one.
			_questCatDisplay.QuestCategory = content.QuestCategory;
			_questCatDisplay._Completed = content.CategoryValidated;
		}

		if(_questDisplay != null)
		{
			_questDisplay.Quest = content.Quest;
			_questDisplay._Completed = IsQuestCompleted(content);
		}
	}


	[ContextMenu("Clear Queue")]
	public void ClearQueue()
	{
		if(_changedQuestsQueue == null)
			return;

		_changedQuestsQueue.Clear();
	}

	private bool IsQuestCompleted(DeadIn.DataQuests.QuestChangedEventArgs content)
	{
		return content.ChangedEventArgs.EventID == DeadIn.DataQuest.ChangedEventArgs.E_EventID.Validated && content.ChangedEventArgs.Value;
	}


	protected void PlayDisplaySfx(bool isCompleted)
	{
		if(isCompleted && _questCompletedSfx != null)
		{ _questCompletedSfx.Play(); }
		else if(!isCompleted && _questAddedSfx != null)
		{ _questAddedSfx.Play(); }
	}

	#endregion // MAIN METHODS ////////////////////////////////////////////////////////////////////////////////////////



	//////////////////////////////////// LISTENERS ///////////////////////////////////////////////////////////////////////
	#region LISTENERS

	private void OnQuestChanged(DeadIn.DataQuests.QuestChangedEventArgs args)
	{
		// Events with a false value are never queued.
		if(args.ChangedEventArgs.Value)
		{
			_changedQuestsQueue.Add(args);
		}
	}

	#endregion // LISTENERS ///////////////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////////// DEBUG //////////////////////////////////////////////////////////////////////
	#region DEBUG

	[Space(10f)]
	public QuestHudDisplayDebug DbgDataQuestHudDisplay;
	[System.Serializable]
	public class QuestHudDisplayDebug
	{
		public bool DontClearQueue = false;
	}





	protected override void DebugInputs()
	{
		base.DebugInputs();

		if(Input.GetKeyDown(KeyCode.Q))
		{
			DisplayQuestsChanges();
		}
	}

	#endregion ////////////////////////////////////////////////////////////// DEBUG ///////////////////////////////////
}
