/*
 * A generic confirmation popup. Its validate button raises Validated, which DifficultyPopup uses
 * before saving custom settings, and then hides.
 */
using UnityEngine;

public class ValidationPopup : FadingPopup
{
    #region Debug

    [System.Serializable]
    public class QuitPopupDebug
    {
    }

    public QuitPopupDebug DbgDataQuitPopup;

    #endregion

    protected override void Awake()
    {
        base.Awake();
    }

    //=============================================

    public event UnityEngine.Events.UnityAction Validated;

    public void OnValidateButtonClicked()
    {
        // Validated handlers run before Hide.
        if (Validated != null)
            Validated();
        Hide();
    }
}
