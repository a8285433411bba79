/*
 * A quit confirmation popup. Confirming invokes the listeners on _OnValidated and then hides. The
 * listeners are cleared on each hide, so callers subscribe anew for every display.
 */
using UnityEngine;

public class QuitPopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class QuitPopupDebug
    {
    }

    public QuitPopupDebug DbgDataQuitPopup;

    #endregion

    #region Private and protected fields

    private UnityEngine.Events.UnityEvent _onValidated = null;

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();
    }
    #endregion

    #region Public methods

    public override void OnPopupHide()
    {
        base.OnPopupHide();

        // Clearing here makes each subscription last for a single display.
        _OnValidated.RemoveAllListeners();
    }
    #endregion

    #region Private methods
    #endregion

    #region Public properties

    public UnityEngine.Events.UnityEvent _OnValidated
    {
        get
        {
            // The event is created on first access, so subscriptions work before any display.
            if (_onValidated == null)
                _onValidated = new UnityEngine.Events.UnityEvent();

            return _onValidated;
        }
    }

    #endregion

    #region Buttons

    public void OnValidateButtonClicked()
    {
        _OnValidated.Invoke();

        Hide();
    }
    #endregion

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
