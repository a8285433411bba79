/*
 * Shows a scrollable warning message with an optional sound, and offers a button to open a
 * character's sheet. Several message strings are serialized for the different warnings. On display
 * the text view scrolls back to the start. The character-sheet button closes this popup and opens
 * the sheet for the character held in _firstCharWithUndistributedSkillpoints, looked up by its
 * object name.
 */
using UnityEngine;

/// <summary> Displays a message to warn the player when the endTurn button is pressed but conditions are not reached and corrects ( When Skillpoints were forgotten to be spent for example ).</summary>
public class WarningPopup : ScalingPopup
{
    [SerializeField] protected string _noRecipeText;
    [SerializeField] protected string _recipeNotCraftableText;
    [SerializeField] protected string _noResourceText;
    [SerializeField] protected string _noCookingText;
    [SerializeField] protected string _noDryingText;
    [SerializeField] protected string _undistributedSkillpointsText;
    [SerializeField] protected string _fireIntensityText;
    [SerializeField] protected string _waterSuppliesText;
    [SerializeField] protected string _tutoNextText;
    [SerializeField] protected string _tutoNightText;

    [SerializeField] protected UILabel _textLbl;
    [SerializeField] protected UIScrollView _textScrollView;

    [SerializeField] protected UIButton _continueBtn;
    [SerializeField] protected UIButton _charSheetBtn;

    [SerializeField] protected UIPlaySound _warningSfx;

	protected CharacterEntity _firstCharWithUndistributedSkillpoints;

    public EndOfDayPopupDebug CustomDebug;

    public void DisplayIfNeeded()
    {
    }

	#region Display Show/Hide
	public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        // Reset every time it opens, so a message scrolled down earlier doesn't open partway
        // through.
        _textScrollView.ResetPosition();
        if (_warningSfx != null)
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
    public void OnClickCharSheetBtn()
    {
        Hide();
        // The popup is hidden before the sheet opens; the sheet is looked up by the character
        // object's name, not by a reference.
        Logic.Get().PopupsRef.CharacterSheetPopup.Display(_firstCharWithUndistributedSkillpoints.name);
    }
    #endregion
    
    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    [System.Serializable]
    public class EndOfDayPopupDebug
    {
    }
    
#endregion
}
