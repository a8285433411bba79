/*
 * Shows a skill category's name and icon and, for an assigned character, that category's states
 * multiplier as a rounded percentage. Setting Character always detaches the state-change listener
 * from the previous character. Only when auto refresh is on does it attach the listener to the new
 * one and redraw at once. Name and icon are set once in Awake, the name is set again on
 * localization, and the listener is detached on destroy.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class SkillCategoryDisplay : TPBehavior
{
    [SerializeField] protected DataSkillCategory _skillCategory = null;
    [SerializeField] protected AutoRefreshInfo _autoRefreshInfo = null;

    [SerializeField] protected UILabel _skillCategoryNameDisplay = null;
	[SerializeField] protected UISprite _skillCategoryIcon = null;
	[SerializeField] protected UILabel _display = null;

    protected CharacterEntity _character = null;

    public CharacterEntity Character
    {
        get { return _character; }
        set
        {
            if (_character != null) _character._OnStateValueChanged.RemoveListener(OnCharacterStateChanged);
            _character = value;

            // With auto refresh off, the new character is stored but nothing is redrawn until
            // Refresh is called.
            if (_autoRefreshInfo.AutoRefresh)
            {
                if (value != null) value._OnStateValueChanged.AddListener(OnCharacterStateChanged);
                Refresh();
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();

        SetCategoryName();
		if (_skillCategoryIcon != null) _skillCategoryIcon.spriteName = _skillCategory._Icon;
    }

    private void OnDestroy()
    {
        if (_character != null) _character._OnStateValueChanged.RemoveListener(OnCharacterStateChanged);
    }

    public void Refresh()
    {
        // The value label is hidden whenever no character is set.
        _display.gameObject.SetActive(_character != null);

        if (_skillCategory != null && _display != null && _character != null)
        {
            int result = Mathf.RoundToInt(_skillCategory.GetStatesMultiplier(_character));
            // A result that rounds to zero reads "-0%": a multiplier of -0.3 rounds to 0 and shows
            // "-0%", while 12.4 rounds to 12 and shows "12%".
            _display.text = result == 0 ? "-0%" : string.Format("{0}%", result);
        }
    }

    public void SetCategoryName()
    {
        if (_skillCategoryNameDisplay != null)
            _skillCategoryNameDisplay.text = _skillCategory._Name;
    }

    #region Events
    public void OnCharacterStateChanged(string state)
    {
        Refresh();
    }

    protected void OnTooltip(bool show)
    {
        // The tooltip is shown only when show is true and a character is set; every other case
        // hides it.
        if (show && _character != null)
        {
            // Set Tooltip
            UITooltip.Show(_character.GetSkillCategoryTooltipText(_skillCategory));
        }
        else
        {
            // Hide Tooltip
            UITooltip.Hide();
        }
    }

    private void OnLocalize()
    {
        SetCategoryName();
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion

    #region Structures
    [System.Serializable]
    public class SkillModifierDisplayDebug
    {

    }
    #endregion
    public SkillModifierDisplayDebug CustomDebug;
}
