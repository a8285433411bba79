/*
 * Shows one character's level, XP gauge and pending level-ups. `SetContent` binds the character,
 * subscribes to its XP-gain and level-up-count events, and refreshes everything at once. The
 * level-up button hides all popups and opens the character sheet on its level-up view. It is
 * disabled while the day manager is advancing time, through a listener added in `Awake` and
 * removed in `OnDestroy`.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class LvlUpNotifButton : TPBehavior
{
	[SerializeField]
	protected UIButton _levelUpButton = null;
	[SerializeField]
	protected UILabel _currentLvlLabel = null;
	[SerializeField]
	protected UISprite _lvlGauge = null;
	[SerializeField]
	protected UISprite _fxLvlUp = null;

	public CharacterEntity _Character { get; protected set; }

	protected override void Awake()
	{
		base.Awake();

		TPSingleton<DayManager>.Get()._OnAdvanceTime.AddListener(OnDayManagerAdvanceTime);
	}

	private void OnDestroy()
	{
		// The listener is removed only when the day manager can still be obtained; the null check
		// covers teardown when it can't.
		DayManager dayManager = TPSingleton<DayManager>.Get(true);
		if (dayManager != null)
			dayManager._OnAdvanceTime.RemoveListener(OnDayManagerAdvanceTime);
	}

	public void SetContent(CharacterEntity character)
	{
		// A null character is logged and ignored, so any previous binding stays in place.
		if (character == null)
		{
			TPDebug.LogError("set character to null in LvlUpNotifButton, something is wrong !", this);
			return;
		}

		_Character = character;

		// The listeners go on the character itself, so later XP and level-up count changes refresh
		// this button without any further calls.
		_Character._OnXpGained.AddListener(RefreshXpGauge);
		_Character._OnLevelUpCountChange.AddListener(RefreshLvlUpNotif);

		RefreshXpGauge();
		RefreshLvlUpNotif();
	}

	#region DEBUG

	[System.Serializable]
	public class LvlUpNotifButtonDebug
	{
	}

	[Space(10)]
	public LvlUpNotifButtonDebug DbgDataLvlUpNotifButton;

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	#endregion

	#region NGUI Inspector Callbacks

	public void RefreshXpGauge()
	{
		if (_Character == null)
		{
			return;
		}
		
		if (_lvlGauge != null)
		{
			// The XP fraction fills the gauge directly, on a 0 to 1 scale.
			_lvlGauge.fillAmount = _Character.GetXpAsPercentage01();
		}

		if (_currentLvlLabel != null)
		{
			_currentLvlLabel.text = _Character._Level.ToString();
		}
	}

	public void RefreshLvlUpNotif()
	{
		if (_Character == null)
		{
			return;
		}

		if (_currentLvlLabel != null)
		{
			_currentLvlLabel.text = _Character._Level.ToString();
		}

		if (_levelUpButton != null)
		{
			// The button and its effect show only while the character has at least one pending
			// level-up.
			_levelUpButton.gameObject.SetActive(_Character._LevelUpCount > 0);
		}

		if (_fxLvlUp != null)
		{
			_fxLvlUp.gameObject.SetActive(_Character._LevelUpCount > 0);
		}
	}

	public void OnLevelUpBtnClicked()
	{
		if (_Character == null)
		{
			return;
		}
		
		TPSingleton<Logic>.Get().HideAllPopups();
		TPSingleton<Logic>.Get().PopupsRef.CharacterSheetPopup.DisplayAndOpenLvlUp(_Character);
	}
	
	public void OnDayManagerAdvanceTime(bool advancing)
	{
		// Disabled while time is advancing and enabled again when it stops.
		_levelUpButton.isEnabled = !advancing;
	}
	
	private void OnTooltip(bool show)
	{
		// Shows the level tooltip only once a character is bound; any other call hides the
		// tooltip.
		if (show && _Character != null)
		{
			UITooltip.Show(_Character.GetLevelTooltip());
		}
		else
		{
			UITooltip.Hide();
		}
	}

	#endregion
}
