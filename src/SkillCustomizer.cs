/*
 * Drives a skill's plus and minus repeat buttons and turns their clicks into signed point offsets
 * raised through OffsetAsked, leaving the actual change to subscribers. Awake wires both buttons'
 * Clicked events. SetMode decides which parts and the collider are active for a mode, and
 * EnableAdd and EnableRemove let the owner toggle each button. Tooltip requests are forwarded with
 * this instance attached.
 */
using System;
using UnityEngine;

public class SkillCustomizer : TPBehavior
{
    #region Structures
    public enum E_Mode { Disabled, Hidden, Displayed, Interactable }
    #endregion

    #region Events

    #region Action
    /// <summary>
    /// The int is the signed offset, positive for add and negative for remove.
    /// </summary>
    public event Action<SkillCustomizer, /* offset */ int> OffsetAsked;
    #endregion

    #region Tooltips
    public event Action<SkillCustomizer, bool> OnTooltipAsked = null;
    #endregion

    #endregion

    #region Refs

    #region Gameobject
    [SerializeField] private CharacterSkillDisplay _skillDisplay = null;
    #endregion

    #region Game Object
    [SerializeField] private GameObject _modifiedValuePart = null;
    #endregion

    #region Buttons
    [SerializeField] private RepeatButton _addToSkillButton = null;
    [SerializeField] private RepeatButton _removeFromSkillButton = null;
    #endregion

    #endregion

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();

        _collider = GetComponent<Collider>();
        _addToSkillButton.Clicked += AddToSkillButton_Clicked;
        _removeFromSkillButton.Clicked += RemoveFromSkillButton_Clicked;
    }
    #endregion

    #region Behaviour
    public void SetMode(E_Mode mode)
    {
        // The modified-value part is active only in Disabled mode, while the buttons and the
        // collider are active in every other mode. Hidden also switches both buttons off;
        // Displayed and Interactable leave Enabled as it was.
        _modifiedValuePart.gameObject.SetActive(mode == E_Mode.Disabled);
        _addToSkillButton.gameObject.SetActive(mode != E_Mode.Disabled);
        _removeFromSkillButton.gameObject.SetActive(mode != E_Mode.Disabled);
        if (mode == E_Mode.Hidden)
            _addToSkillButton.Enabled = _removeFromSkillButton.Enabled = false;

        if (_collider != null)
            _collider.enabled = mode != E_Mode.Disabled;
    }
    #endregion

    #region Getter

    #endregion

    #region Buttons
    public CharacterSkillDisplay _SkillDisplay { get { return _skillDisplay; } }

    public bool EnableAdd
    {
        get { return _addToSkillButton.Enabled; }
        set { _addToSkillButton.Enabled = value; }
    }
    public bool EnableRemove
    {
        get { return _removeFromSkillButton.Enabled; }
        set { _removeFromSkillButton.Enabled = value; }
    }
    #endregion

    #region Events
    private void AddToSkillButton_Clicked(RepeatButton source, int clickCount)
    {
        // Each click counts for five points, so three repeated clicks send +15, and on remove -15.
        OffsetAsked?.Invoke(this, clickCount * 5);
    }
    private void RemoveFromSkillButton_Clicked(RepeatButton source, int clickCount)
    {
        OffsetAsked?.Invoke(this, -clickCount * 5);
    }


    private void OnTooltip(bool show)
    {
        OnTooltipAsked?.Invoke(this, show);
    }
    #endregion
}
