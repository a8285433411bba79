using System.Collections.Generic;
using UnityEngine;

/// <summary> Displays a message to warn the player when the FireIntensity is too low when using <see cref="Cooking"/> features. </summary>
public class CookWarningPopup : ScalingPopup
{
    [SerializeField] protected UIPlaySound _warningSfx;

    private CAction _actionToPerform;

    /// <summary>
    /// The action is stored first because OK runs it whether the popup is shown or bypassed.
    /// </summary>
    public void DisplayIfNeeded(CAction action)
    {
        _actionToPerform = action;
        // At 35 or below the popup shows and the action waits for OK; above 35 it runs at once.
        if (FireIntensityManager.Get().Value <= 35)
        {
            // Popup gets displayed
            Display();
        }
        else
        {
            // Display bypassed
            OnClickOK();
        }
    }

    #region Display Show/Hide
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        if(_warningSfx != null)
        {
            _warningSfx.Play();
        }
    }
    public override void OnPopupHide()
    {
        base.OnPopupHide();
    }
    public override void OnPopupHidden()
    {
        base.OnPopupHidden();
    }
#endregion

    #region Button OnClicks
    public void OnClickOK()
    {
        Hide();
        // The action runs with an empty character list.
        _actionToPerform.PrepareAndExecute(new List<CharacterEntity>());
    }
#endregion

}
