/*
 * Draws one quest category in the quest list. Assigning QuestCategory creates a child QuestEntry
 * in the grid for each displayable quest and works out whether the category is complete. Setting
 * _Completed then redraws the name, the sprites and the checkmark through SetContent.
 * HideCompleted hides the whole category when it is complete, passes the setting on to each child
 * entry, and repositions the grid.
 */
using System;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;

public class QuestCategoryEntry : TPBehavior
{
	//////////////////////////////////// INSPECTOR VARIABLES ////////////////////////////////////////////////////////////
	#region INSPECTOR VARIABLES

	//UI
	[SerializeField] private UILabel _nameLbl;
	[SerializeField] private UISprite _contentSprt;
	[SerializeField] private UISprite _bgSprt;
	[SerializeField] private UISprite _checkmarkSprt;

	//Prefab
	[SerializeField] private GameObject _questEntryPrefab;
	[SerializeField] private UIGrid _questsGrid;

	#endregion // INSPECTOR VARIABLES //////////////////////////////////////////////////////////////////////////////////



	//////////////////////////////////// PRIVATE VARIABLES //////////////////////////////////////////////////////////////
	#region PRIVATE VARIABLES

	private DeadIn.DataQuestCategory _questCategory;
	/// <summary>
	/// Write through _Completed so the checkmark and layout refresh with it.
	/// </summary>
	private bool _completed;

	/// <summary>
	/// Entries created by CheckIfCompleted; null until Awake runs, and CheckIfCompleted returns
	/// false without creating entries while it is null.
	/// </summary>
	private List<QuestEntry> _quests;

	#endregion // PRIVATE VARIABLES ////////////////////////////////////////////////////////////////////////////////////



	////////////////////////////////////// MONOBEHAVIORS ////////////////////////////////////////////////////////////////
	#region MONOBEHAVIORS

	protected override void Awake()
	{
		base.Awake();

		if(_quests == null)
		{
			_quests = new List<QuestEntry>();
		}
	}

	#endregion ////////////////////////////////////////////////////////////// MONOBEHAVIORS ///////////////////////////





	/////////////////////////////////////// ACCESSORS ///////////////////////////////////////////////////////////////////
	#region ACCESSORS

	public DeadIn.DataQuestCategory QuestCategory
	{
		get { return _questCategory; }
		set
		{
			_questCategory = value;

			// Building the child entries happens here, as a side effect of assigning the category.
			_Completed = CheckIfCompleted();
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
		if(_questCategory == null)
		{
			gameObject.SetActive(false);
			// The entry hides itself instead of drawing empty fields.
			TPDebug.LogError("Trying to SetContent() but I have no data! Aborting...", this);
			return;
		}

		if(_nameLbl != null)
		{
			_nameLbl.text = _questCategory._Name;
		}

		if(_contentSprt != null)
		{
			_contentSprt.spriteName = _questCategory._Spritename;
		}

		if(_bgSprt != null)
		{
			_bgSprt.spriteName = _questCategory._BgSpritename;
		}

		if(_checkmarkSprt != null)
		{
			_checkmarkSprt.gameObject.SetActive(_completed);
		}

		if(_questsGrid != null)
		{
			_questsGrid.Reposition();
		}
	}



	/// <summary>
	/// Each call instantiates new entries for the category's quests and appends them to _quests.
	/// </summary>
	public bool CheckIfCompleted()
	{
		if(_quests == null || _questsGrid == null || _questEntryPrefab == null)
			return false;

		List<DeadIn.DataQuest> questsList = _questCategory._Quests;
		bool allCompleted = true;

		foreach(DeadIn.DataQuest quest in questsList)
		{
			if(quest == null)
				continue;

			if(!quest._CanBeDisplayed)
			{
				// A quest that cannot be displayed yet counts as unfinished, so a category with
				// hidden quests is never complete. For example, with three quests where one is not
				// displayable, the result is false even if the other two are validated.
				allCompleted = false;
				continue;
			}

			QuestEntry entry = NGUITools.AddChild(_questsGrid.gameObject, _questEntryPrefab).GetComponent<QuestEntry>();
			entry.Quest = quest;
			_quests.Add(entry);

			if(allCompleted && !entry._Completed)
				allCompleted = false;
		}

		// A category with no displayable quest is never complete, because the count check fails.
		return _quests.Count > 0 && allCompleted;
	}



	public void HideCompleted(bool hide)
	{
		if(_quests == null)
			return;

		// The category object is deactivated only when hiding is on and it is complete; otherwise
		// it stays active and each quest applies the rule itself.
		gameObject.SetActive(!(hide && _Completed));

		foreach(QuestEntry q in _quests)
		{
			if(_quests == null)
				continue;

			q.HideCompleted(hide);
		}

		_questsGrid.Reposition();
	}

	#endregion // PUBLIC METHODS //////////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////////// DEBUG //////////////////////////////////////////////////////////////////////
	#region DEBUG

	[Space(10f)]
	public QuestCategoryEntryDebug DbgDataQuestCategoryEntry;
	[System.Serializable]
	public class QuestCategoryEntryDebug
	{

	}





	protected override void DebugInputs()
	{
		base.DebugInputs();

	}

	#endregion ////////////////////////////////////////////////////////////// DEBUG ///////////////////////////////////
}
