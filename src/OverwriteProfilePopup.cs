/*
 * A confirmation popup for overwriting or deleting the selected profile, showing that profile's
 * slot. It reports one of two outcomes: _OnValidated when the player confirms, or _OnCancel on any
 * hide that was not preceded by validation. Both event lists are cleared on every hide.
 */
using UnityEngine;
using TP.UI;

public class OverwriteProfilePopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class OverwriteProfilePopupDebug
    {
    }

    public OverwriteProfilePopupDebug DbgDataOverwriteProfilePopup;

    #endregion

    #region Private and protected fields

    [SerializeField]
    private ProfileSlotBtn _slotBtn = null;

    /// <summary>
    /// Reset on each display and set only by the validate button.
    /// </summary>
    private bool _wasValidated = false;

    private UnityEngine.Events.UnityEvent _onValidated = null;
    private UnityEngine.Events.UnityEvent _onCancel = null;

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

        // The flag must be cleared before each showing, or a previous validation would suppress
        // the cancel callback.
        _wasValidated = false;
        SetContent();
    }

    public override void OnPopupHide()
    {
        base.OnPopupHide();

        // Every close other than validation, such as a close button or an external Hide, counts as
        // a cancel.
        if (!_wasValidated)
            _OnCancel.Invoke();

        _OnValidated.RemoveAllListeners();
        _OnCancel.RemoveAllListeners();
    }
    #endregion

    #region Private methods

    private void SetContent()
    {
        if (_slotBtn != null)
            _slotBtn.SetContent(MenuLogic.Get().SelectedProfile);
    }
    #endregion

    #region Public properties

    public UnityEngine.Events.UnityEvent _OnValidated
    {
        get
        {
            if (_onValidated == null)
                _onValidated = new UnityEngine.Events.UnityEvent();

            return _onValidated;
        }
    }

    public UnityEngine.Events.UnityEvent _OnCancel
    {
        get
        {
            if (_onCancel == null)
                _onCancel = new UnityEngine.Events.UnityEvent();

            return _onCancel;
        }
    }

    #endregion

    #region Buttons

    public void OnValidateButtonClicked()
    {
        // The flag is set before Hide so that OnPopupHide does not also report a cancel.
        _wasValidated = true;

        _OnValidated.Invoke();

        Hide();
    }
    #endregion

    #region Callbacks

    private void OnLocalize()
    {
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
