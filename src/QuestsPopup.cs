/*
 * Lists quest categories in a popup. Each time the popup opens, it creates a QuestCategoryEntry
 * for every displayable category and applies the hide-completed toggle. When the popup closes, it
 * destroys those entries. The toggle state is stored in PlayerPrefs under "HideCompletedQuests" as
 * 1 or 0, read in Awake and written on every change. After the filter is applied, the table and
 * scroll view are re-laid out, and an empty sprite is shown when the table lists no children.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using CydaRex;
using UnityEngine;

public class QuestsPopup : FadingPopup
{
	//////////////////////////////////// INSPECTOR VARIABLES ////////////////////////////////////////////////////////////
	#region INSPECTOR VARIABLES

	[HeaderAttribute ("SUBCLASS: QuestsPopup", order = -1)]

	//UI
	[SerializeField] private UIToggle _hideCompletedToggle;

	//Prefabs
	[SerializeField] private GameObject _questCategoryEntryPrefab;
	[SerializeField] private UITable _questCategoriesTable;
	[SerializeField] private UIScrollView _questCategoriesScrollView;

	[SerializeField] private UISprite _emptySprt;

	#endregion // INSPECTOR VARIABLES //////////////////////////////////////////////////////////////////////////////////



	//////////////////////////////////// PRIVATE VARIABLES //////////////////////////////////////////////////////////////
	#region PRIVATE VARIABLES

	private List<QuestCategoryEntry> _questCategories;

	#endregion // PRIVATE VARIABLES ////////////////////////////////////////////////////////////////////////////////////

	////////////////////////////////////// MONOBEHAVIORS ////////////////////////////////////////////////////////////////
	#region MONOBEHAVIORS

	protected override void Awake()
	{
		base.Awake();

		if(_questCategories == null)
		{
			_questCategories = new List<QuestCategoryEntry>();
		}

		// Restores the last saved toggle state, with 0, meaning completed quests are shown, as the
		// default.
		_hideCompletedToggle.Set(PlayerPrefs.GetInt("HideCompletedQuests", 0) == 1, true);
	}

	#endregion // MONOBEHAVIORS ///////////////////////////////////////////////////////////////////////////////////////





	////////////////////////////////////// OVERRIDES ////////////////////////////////////////////////////////////////////
	#region OVERRIDES

	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();

		GenerateContent();
	}

	public override void OnPopupHidden()
	{
		base.OnPopupHidden();

		ClearContent();
	}

	#endregion // OVERRIDES ///////////////////////////////////////////////////////////////////////////////////////////





	///////////////////////////////////// MAIN METHODS //////////////////////////////////////////////////////////////////
	#region MAIN METHODS

	private void GenerateContent()
	{
		List<DeadIn.DataQuestCategory> categories = DeadIn.DataQuests._QuestCategories;

		// The category list is read before these checks; if any required reference is missing,
		// nothing is generated.
		if(_questCategories == null || _questCategoriesTable == null || _questCategoryEntryPrefab == null)
			return;

		foreach(DeadIn.DataQuestCategory c in categories)
		{
			if(c == null || !c._CanBeDisplayed)
				continue;

			GameObject entryGO = NGUITools.AddChild(_questCategoriesTable.gameObject, _questCategoryEntryPrefab);
			QuestCategoryEntry entry = entryGO.GetComponent<QuestCategoryEntry>();
			entry.QuestCategory = c;
			_questCategories.Add(entry);
		}

		// The filter runs right after generation so entries from a fresh open follow the toggle;
		// it also writes the preference again.
		OnHideCompletedValueChanged();

		if(_questCategoriesScrollView != null)
		{
			_questCategoriesScrollView.ResetPosition();
		}
	}

	protected void ClearContent()
	{
		// Only the references are cleared here; the objects themselves are destroyed in the loop
		// below.
		_questCategories.Clear();

		if(_questCategoriesTable == null)
			return;

		// The loop only ends if NGUITools.Destroy takes the child off the table at once, since a
		// plain deferred Object.Destroy would leave childCount unchanged.
		while(_questCategoriesTable.transform.childCount > 0)
		{
			_questCategoriesTable.transform.GetChild(0).gameObject.SetActive(false);
			NGUITools.Destroy(_questCategoriesTable.transform.GetChild(0).gameObject);
		}

		if(_questCategoriesScrollView != null)
		{
			_questCategoriesScrollView.ResetPosition();
		}
	}

	private void HideCompleted(bool hide)
	{
		if(_questCategories == null)
			return;

		foreach(QuestCategoryEntry e in _questCategories)
		{
			if(e == null)
				continue;

			e.HideCompleted(hide);
		}

		if(_questCategoriesTable != null)
		{
			_questCategoriesTable.Reposition();
		}

		if(_questCategoriesScrollView != null)
		{
			// Releases any drag in progress, stops spring motion and snaps the content within
			// bounds, so the list does not scroll past its edges after entries are hidden.
			_questCategoriesScrollView.Press(false);
			_questCategoriesScrollView.DisableSpring();
			_questCategoriesScrollView.RestrictWithinBounds(true);
			_questCategoriesScrollView.UpdateScrollbars();
		}

		if(_emptySprt != null)
		{
			// This is computed after the entries have been hidden, so it follows the current
			// filter.
			_emptySprt.gameObject.SetActive(_questCategoriesTable.GetChildList().Count == 0);
		}
	}



	public void OnHideCompletedValueChanged()
	{
		if(_hideCompletedToggle != null)
		{
			HideCompleted(_hideCompletedToggle.value);
			PlayerPrefs.SetInt("HideCompletedQuests", _hideCompletedToggle.value ? 1 : 0);
		}
	}

	#endregion // MAIN METHODS ////////////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////////// DEBUG //////////////////////////////////////////////////////////////////////
	#region DEBUG

	[Space(10f)]
	public QuestsPopupDebug DbgDataQuestsPopup;
	[System.Serializable]
	public class QuestsPopupDebug
	{

	}





	protected override void DebugInputs()
	{
		base.DebugInputs();

		if(Input.GetKeyDown(KeyCode.A))
		{
			_questCategoriesTable.Reposition();
		}

		if(Input.GetKeyDown(KeyCode.Z))
		{
			_questCategoriesScrollView.Press(false);
			_questCategoriesScrollView.RestrictWithinBounds(false);
			_questCategoriesScrollView.UpdateScrollbars();
		}
	}

	#endregion ////////////////////////////////////////////////////////////// DEBUG ///////////////////////////////////
}
