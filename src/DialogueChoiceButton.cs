using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// One response button of the dialogue popup. SetValue fills it with a response of the menu: its
/// text (the localisation entry of the response's complete id, else the response's own text, with
/// its tags parsed), the odds of its skill check for the actor who would take it, and its
/// availability from the choice's conditions (an unavailable choice is hidden, or shown locked with
/// the conditions as tooltip). A click hands the response to the popup.
/// </summary>
[RequireComponent(typeof(UIButton))]
public class DialogueChoiceButton : TPBehavior
{
    #region Class structure

    [SerializeField] protected UILabel _textLbl = null;

    #endregion

    #region Non-serialized fields

    protected UIButton _button = null;
    protected Response _response = null;
    protected string _lockedTooltip = null;

    [System.Serializable]
    public class DialogueChoiceButtonDebug
    {
    }

    public DialogueChoiceButtonDebug CustomDebug;

    #endregion

    #region MonoBehaviour

    protected override void Awake()
    {
        base.Awake();
        _button = GetComponent<UIButton>();
        if (_button != null)
        {
            EventDelegate.Add(_button.onClick, OnButtonClicked);
        }
    }

    #endregion

    #region Value

    public void SetValue(Response response, Subtitle subtitle, CharacterEntity skillCheckActor)
    {
        _response = response;
        DialoguePopup popup = TPSingleton<Logic>.Get().PopupsRef.DialoguePopup;

        // Text
        string textId = DialogueHelpers.GetCompleteId(response, subtitle);
        string text;
        if (!popup.CustomDebug.IgnoreLocFile && Localization.Exists(textId))
        {
            text = Localization.Get(textId);
        }
        else
        {
            text = response.formattedText.text ?? string.Empty;
        }
        string parsedText;
        DialogueHelpers.ParseText(text, out parsedText);
        text = parsedText;

        // Skill check odds, for the actor who would take it
        DataSkillCheck skillCheck = response.destinationEntry.GetSkillCheck();
        if (skillCheck != null && skillCheckActor != null)
        {
            text = string.Format("[{0} {1}%] {2}", skillCheckActor.GetSkillName(skillCheck._SkillId), skillCheck.GetSuccessOdds(skillCheckActor), text);
        }

        // Availability
        DataDialogueChoiceConditionInfo conditionInfo = response.destinationEntry.GetChoiceConditionInfo();
        bool available = conditionInfo == null || conditionInfo.conditionList.AreConditionsMet();
        _lockedTooltip = available ? null : conditionInfo.conditionList.GetTooltipText();

        if (_textLbl != null)
        {
            _textLbl.text = text;
        }
        gameObject.SetActive(available || !conditionInfo.hideIfUnavailable);
        if (_button != null)
        {
            _button.isEnabled = available;
        }
    }

    #endregion

    #region Callbacks

    protected void OnButtonClicked()
    {
        if (_response == null)
        {
            return;
        }
        TPSingleton<Logic>.Get().PopupsRef.DialoguePopup.OnReponseSelected(_response);
    }

    protected void OnTooltip(bool show)
    {
        if (show && !string.IsNullOrEmpty(_lockedTooltip))
        {
            UITooltip.Show(_lockedTooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    #endregion

    #region Debug

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
