using UnityEngine;

/// <summary>
/// The GameOver scene's screen for a bad end: why the run ended (all characters dead, the main
/// character dead, the end of the demo ...) and the days survived. From it the characters' endings
/// and statistics can be opened over it (GameOverManager.DisplayCharactersEndingPopup_DontManageMusic);
/// closing it lets GameOverManager go on to the main menu.
/// </summary>
public class BadEndPopup : FadingPopup
{
    [Header("SUBCLASS: BadEndPopup", order = -1)] // Used as a quick documentation system in the editor
    #region Unity Editor Parameters
    [SerializeField] protected UILabel _titleLbl;
    [SerializeField] protected UILabel _causeLbl;
    [SerializeField] protected UILabel _daysSurvivedLbl;
    [SerializeField] protected UIButton _charactersBtn;
    [SerializeField] protected UIButton _continueBtn;
    #endregion

    protected DataGameOverInfos _gameOverInfos;

    protected override void Start()
    {
        base.Start();

        if (_charactersBtn != null)
        {
            EventDelegate.Add(_charactersBtn.onClick, OnCharactersButtonClicked);
        }
        if (_continueBtn != null)
        {
            EventDelegate.Add(_continueBtn.onClick, OnContinueButtonClicked);
        }
    }

    public void Display(DataGameOverInfos gameOverInfos)
    {
        if (gameOverInfos == null)
        {
            TPDebug.LogError("BadEndPopup: no game over infos to show", this);
            return;
        }

        _gameOverInfos = gameOverInfos;

        if (_titleLbl != null)
        {
            _titleLbl.text = Localization.Get("BadEndPopup_Title");
        }

        if (_causeLbl != null)
        {
            // A main character's death names the character; other causes are plain texts.
            _causeLbl.text = string.IsNullOrEmpty(gameOverInfos.DeadMainCharacter)
                ? Localization.Get("BadEndPopup_Cause_" + gameOverInfos.BadEndingCause)
                : Localization.Format("BadEndPopup_Cause_" + gameOverInfos.BadEndingCause, Localization.Get("Entity_Name_" + gameOverInfos.DeadMainCharacter));
        }

        if (_daysSurvivedLbl != null)
        {
            _daysSurvivedLbl.text = Localization.Format("BadEndPopup_DaysSurvived", gameOverInfos.DaySurvived);
        }

        // The characters' endings can be browsed only when there are characters to show.
        if (_charactersBtn != null)
        {
            _charactersBtn.gameObject.SetActive(gameOverInfos.CharactersSavedData != null && gameOverInfos.CharactersSavedData.Count > 0);
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("BadEndPopup: {0} on day {1}", gameOverInfos.BadEndingCause, gameOverInfos.DaySurvived), this);
        }

        Display();
    }

    public void OnCharactersButtonClicked()
    {
        if (TPSingleton<GameOverManager>.Get(true) != null)
        {
            TPSingleton<GameOverManager>.Get().DisplayCharactersEndingPopup_DontManageMusic();
        }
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
