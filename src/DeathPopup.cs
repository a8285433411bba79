using UnityEngine;

/// <summary>
/// Announces a character's death: its portrait, name and title, the cause of its death and the
/// days it survived. CharacterEntity.FinalizeDeath fills it (PrepareContent) and shows it; when
/// several characters die together, each waits for the previous popup to close, then for
/// _TransitionTimeBetweenPopups, before its own is shown.
/// </summary>
public class DeathPopup : FadingPopup
{
    [Header("SUBCLASS: DeathPopup", order = -1)] // Used as a quick documentation system in the editor
    #region Unity Editor Parameters
    [SerializeField] protected CharacterPortrait _portrait;
    [SerializeField] protected UILabel _nameLbl;
    [SerializeField] protected UILabel _titleLbl;
    [SerializeField] protected UILabel _deathCauseLbl;
    [SerializeField] protected UILabel _daysSurvivedLbl;
    [SerializeField, Tooltip("Seconds between the closure of a death popup and the display of the next one")]
    protected float _transitionTimeBetweenPopups = 0.5f;
    #endregion

    protected string _characterID;

    public float _TransitionTimeBetweenPopups { get { return _transitionTimeBetweenPopups; } }

    /// <summary>
    /// Fills the popup with the character's death. The character's statistics already hold its
    /// death cause and survived days (CharacterEntity.OnDeath).
    /// </summary>
    public void PrepareContent(CharacterEntity character)
    {
        if (character == null)
        {
            TPDebug.LogError("DeathPopup: no character to show", this);
            return;
        }

        _characterID = character.name;

        if (_portrait != null)
        {
            _portrait.SetContent(character);
            _portrait.SetDead(true);
        }

        if (_nameLbl != null)
        {
            _nameLbl.text = character._Name;
        }

        if (_titleLbl != null)
        {
            _titleLbl.text = character._Title;
        }

        if (_deathCauseLbl != null)
        {
            _deathCauseLbl.text = GetDeathCauseText(character._SavedData.Statistics.DeathCause);
        }

        if (_daysSurvivedLbl != null)
        {
            _daysSurvivedLbl.text = Localization.Format("DeathPopup_DaysSurvived", character._SavedData.Statistics.DaysSurvived);
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("DeathPopup: {0} died ({1})", _characterID, character._SavedData.Statistics.DeathCause), this);
        }
    }

    /// <summary>
    /// The localized text of a death cause ("Kicked", "AllCharactersDead", a state id ...).
    /// </summary>
    public static string GetDeathCauseText(string deathCause)
    {
        return Localization.Get("DeathCause_" + (string.IsNullOrEmpty(deathCause) ? "Unknown" : deathCause));
    }

    public void OnContinueButtonClicked()
    {
        Hide();
    }

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
