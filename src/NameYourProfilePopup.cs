/*
 * A popup that asks for a profile name and reports it through the string event _OnValidated. While
 * it is shown, MenuLogic keyboard input and debug inputs are switched off so typing cannot trigger
 * other menu actions. On hide, the previous debug input state is restored and keyboard input is
 * turned back on. Listeners are cleared on hide.
 */
using CydaRex;
using UnityEngine;

public class NameYourProfilePopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class NameYourProfilePopupDebug
    {
    }

    public NameYourProfilePopupDebug DbgDataNameYourProfilePopup;

    #endregion

    #region Private and protected fields

    [SerializeField]
    private UIInput _inputField = null;

    [SerializeField]
    protected UIButton _validateButton = null;

    private bool _debugInputsEnabledBckp;

    private StringEvent _onValidated = null;

    #endregion

    #region Unity methods    

    protected override void Start()
    {
        base.Start();

        // The button state is set once at start, so an empty field begins with validation
        // disabled.
        ValidateInputField();
    }
    #endregion

    #region Public methods

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        MenuLogic.Get().KeyboardInputsAllowed = false;
        // The global debug input flag is saved so hiding restores that state rather than forcing
        // inputs on.
        _debugInputsEnabledBckp = TPDebug.__GlobalInputs;
        TPDebug.EnableAllInputs(false);

        SetContent();
    }

    public override void OnPopupHide()
    {
        base.OnPopupHide();

        TPDebug.EnableAllInputs(_debugInputsEnabledBckp);
        MenuLogic.Get().KeyboardInputsAllowed = true;

        _OnValidated.RemoveAllListeners();
    }
    #endregion

    #region Private methods

    private void SetContent()
    {
        // The field is emptied on each display, so a name typed earlier is not shown again.
        _inputField.Set(null, true);
    }
    #endregion

    #region Public properties

    public StringEvent _OnValidated
    {
        get
        {
            if (_onValidated == null)
                _onValidated = new StringEvent();

            return _onValidated;
        }
    }

    #endregion

    #region Buttons

    public void ValidateInputField()
    {
        // Any non-empty text, including whitespace, enables validation.
        _validateButton.isEnabled = !string.IsNullOrEmpty(_inputField.value);
    }

    public void OnValidateButtonClicked()
    {
        // This guard blocks validation of an empty name through any caller that ignores the
        // disabled button.
        if (!_validateButton.isEnabled)
            return;

        _OnValidated.Invoke(_inputField.value);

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
