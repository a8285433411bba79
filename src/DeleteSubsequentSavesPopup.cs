/*
 * A confirmation popup that shows the selected save slot and runs whatever callers attached to
 * _OnValidated when the player confirms. The slot button is filled from MenuLogic's selected save
 * file and profile each time the popup opens. Listeners are removed on every hide, so each caller
 * must subscribe again before the next display.
 */
using UnityEngine;
using TP.UI;

public class DeleteSubsequentSavesPopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class DeleteSubsequentSavesPopupDebug
    {
    }

    public DeleteSubsequentSavesPopupDebug DbgDataDeleteSubsequentSavesPopup;

    #endregion

    #region Private and protected fields

    [SerializeField]
    private SaveSlotBtn _slotBtn = null;

    private UnityEngine.Events.UnityEvent _onValidated = null;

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
        // The slot content is read at display time, so MenuLogic's selected save file and profile
        // must already be set when the popup opens.
        SetContent();
    }

    public override void OnPopupHide()
    {
        base.OnPopupHide();

        // Clearing here makes each subscription last for one display only, whether the popup
        // closes by validation or any other hide.
        _OnValidated.RemoveAllListeners();
    }
    #endregion

    #region Private methods

    private void SetContent()
    {
        if (_slotBtn != null)
            _slotBtn.SetContent(MenuLogic.Get().SelectedSaveFile, MenuLogic.Get().SelectedProfile);
    }
    #endregion

    #region Public properties

    /// <summary>
    /// The event is created on first access, so callers can add listeners before the popup has ever
    /// been displayed.
    /// </summary>
    public UnityEngine.Events.UnityEvent _OnValidated
    {
        get
        {
            if (_onValidated == null)
                _onValidated = new UnityEngine.Events.UnityEvent();

            return _onValidated;
        }
    }

    #endregion

    #region Buttons

    public void OnValidateButtonClicked()
    {
        // Listeners run before Hide, and Hide's OnPopupHide then clears them.
        _OnValidated.Invoke();

        Hide();
    }
    #endregion

    #region Callbacks

    private void OnLocalize()
    {
        // Hidden popups skip the refresh and rebuild their content on the next display instead.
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
