/*
 * An options popup for MenuLogic's two RNG flags. The toggles write to MenuLogic immediately as
 * they change, and the values from before the popup opened are kept as a backup. Cancel writes the
 * backup back. Validate raises PlayerProfileSaveRequested only when either flag differs from the
 * backup, then hides.
 */
using UnityEngine;

public class RngOptionsPopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class RngOptionsPopupDebug
    {
    }

    public RngOptionsPopupDebug DbgDataRngOptionsPopup;

    #endregion

    #region Private and protected fields

    [SerializeField]
    private UIToggle _rngBoolModeToggle = null;

    [SerializeField]
    private UIToggle _rngValueModeToggle = null;

    private bool _oldBoolMode;
    private bool _oldValueMode;

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();
    }
    #endregion

    #region Public methods

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        // Keep old values as backup
        _oldBoolMode = MenuLogic.Get().RngBoolMode;
        // The backup is taken at each display, so cancel only undoes changes made during this
        // showing.
        _oldValueMode = MenuLogic.Get().RngValueMode;

        SetContent();
    }
    #endregion

    #region Private methods

    private void SetContent()
    {
        if (_rngBoolModeToggle != null)
            _rngBoolModeToggle.Set(MenuLogic.Get().RngBoolMode, false);
        if (_rngValueModeToggle != null)
            _rngValueModeToggle.Set(MenuLogic.Get().RngValueMode, false);
    }

    protected void CancelChanges()
    {
        MenuLogic.Get().RngBoolMode = _oldBoolMode;
        MenuLogic.Get().RngValueMode = _oldValueMode;
    }
    #endregion

    #region Public events

    public event UnityEngine.Events.UnityAction PlayerProfileSaveRequested;

    protected void OnPlayerProfileSaveRequested()
    {
        // The request is raised only when a handler is subscribed; otherwise it is dropped.
        if (PlayerProfileSaveRequested != null)
            PlayerProfileSaveRequested();
    }

    #endregion

    #region Fields changed callback

    public void OnRngBoolModeValueChanged()
    {
        if (_rngBoolModeToggle != null)
            MenuLogic.Get().RngBoolMode = _rngBoolModeToggle.value;
    }

    public void OnRngValueModeValueChanged()
    {
        if (_rngValueModeToggle != null)
            MenuLogic.Get().RngValueMode = _rngValueModeToggle.value;
    }
    #endregion

    #region Buttons

    public void OnValidateButtonClicked()
    {
        // Save profile
        if (MenuLogic.Get().RngBoolMode != _oldBoolMode ||
            MenuLogic.Get().RngValueMode != _oldValueMode)
            OnPlayerProfileSaveRequested();

        Hide();
    }

    public void OnCancelButtonClicked()
    {
        CancelChanges();

        Hide();
    }
    #endregion

    #region Callbacks

    private void OnLocalize()
    {
        if (_Visible)
            SetContent();
    }

    #endregion

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
