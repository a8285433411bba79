/*
 * Draws a single quest line. Assigning Quest copies the quest's validated state into _Completed,
 * and that setter redraws everything through SetContent. When the quest is completed, the
 * description is struck through and the checkmark is shown. The label and background colours are
 * picked from two-entry arrays by completion state, and HideCompleted deactivates the line when
 * hiding is on and the quest is completed.
 */
using System;
using CydaRex;
using UnityEngine;

public class QuestEntry : TPBehavior
{
	//////////////////////////////////// INSPECTOR VARIABLES ////////////////////////////////////////////////////////////
	#region INSPECTOR VARIABLES

	//UI
	[SerializeField] private UILabel _nameLbl;
	[SerializeField] private UISprite _checkmarkSprt;
	[SerializeField] private UISprite _bgSprt;

	/// <summary>
	/// Index 0 is used for an unfinished quest and index 1 for a completed one, so each array needs
	/// at least two entries when it is set.
	/// </summary>
	[SerializeField] private DataColor[] _nameLblColors;
	[SerializeField] private DataColor[] _bgSprtColors;

	#endregion // INSPECTOR VARIABLES //////////////////////////////////////////////////////////////////////////////////



	//////////////////////////////////// PRIVATE VARIABLES //////////////////////////////////////////////////////////////
	#region PRIVATE VARIABLES

	private DeadIn.DataQuest _quest;
	private bool _completed;

	#endregion // PRIVATE VARIABLES ////////////////////////////////////////////////////////////////////////////////////

	/////////////////////////////////////// ACCESSORS ///////////////////////////////////////////////////////////////////
	#region ACCESSORS

	public DeadIn.DataQuest Quest
	{
		get { return _quest; }
		set
		{
			_quest = value;

			// Only the validated state is read here; callers such as QuestHudDisplay may overwrite
			// _Completed afterwards.
			_Completed = _quest._Validated;
		}
	}
	public bool _Completed
	{
		get { return _completed; }
		set
		{
			_completed = value;

			SetContent();
		}
	}

	#endregion ////////////////////////////////////////////////////////////// ACCESSORS ///////////////////////////////





	////////////////////////////////////// PUBLIC METHODS ///////////////////////////////////////////////////////////////
	#region PUBLIC METHODS

	public void SetContent()
	{
		if(_quest == null)
		{
			gameObject.SetActive(false);
			TPDebug.LogError("Trying to SetContent() but I have no data! Aborting...", this);
			return;
		}

		if(_nameLbl != null)
		{
			// The [s] and [/s] tags make NGUI draw the description struck through, for example
			// "[s]Find wood[/s]" for a completed quest.
			_nameLbl.text = string.Format("{0}{1}{2}", _Completed ? "[s]" : string.Empty, _quest._Description, _Completed ? "[/s]" : string.Empty);

			if(_nameLblColors != null)
			{
				_nameLbl.color = _nameLblColors[_Completed ? 1 : 0]._Color;
			}
		}


		if(_checkmarkSprt != null)
		{
			_checkmarkSprt.gameObject.SetActive(_Completed);
		}

		// Both colour arrays are guarded only for null, not for length.
		if(_bgSprt != null && _bgSprtColors != null)
		{
			_bgSprt.color = _bgSprtColors[_Completed ? 1 : 0]._Color;
		}
	}



	public void HideCompleted(bool hide)
	{
		gameObject.SetActive(!(hide && _Completed));
	}

	#endregion // PUBLIC METHODS //////////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////////// DEBUG //////////////////////////////////////////////////////////////////////
	#region DEBUG

	[Space(10f)]
	public QuestEntryDebug DbgDataQuestEntry;
	[System.Serializable]
	public class QuestEntryDebug
	{

	}





	protected override void DebugInputs()
	{
		base.DebugInputs();

	}

	#endregion ////////////////////////////////////////////////////////////// DEBUG ///////////////////////////////////
}
