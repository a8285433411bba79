using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GameOver scene's pages of the characters who were in the camp, one at a time: portrait,
/// name, what became of them (their ending, or their death and its cause), the days they survived
/// and their statistics ranked among them. Previous/Next (buttons or the arrow keys through
/// GameOverManager) browse the characters, wrapping around.
/// Displayed with manageMusic, it plays its own music while open (after the good and neutral ends'
/// video); over the bad end popup it leaves the music to the scene.
/// </summary>
public class CharactersEndingPopup : FadingPopup
{
    [Header("SUBCLASS: CharactersEndingPopup", order = -1)] // Used as a quick documentation system in the editor
    #region Unity Editor Parameters
    [Header("Character")]
    [SerializeField] protected CharacterPortrait _portrait;
    [SerializeField] protected UILabel _nameLbl;
    [SerializeField] protected UILabel _endingLbl;
    [SerializeField] protected UILabel _daysSurvivedLbl;
    [SerializeField] protected UILabel _pageLbl;
    [SerializeField] protected StatisticsPage _statisticsPage;
    [Header("Buttons")]
    [SerializeField] protected UIButton _previousBtn;
    [SerializeField] protected UIButton _nextBtn;
    [SerializeField] protected UIButton _closeBtn;
    [Header("Music")]
    [SerializeField] protected AudioSource _musicSource;
    #endregion

    protected DataGameOverInfos _gameOverInfos;
    /// <summary>
    /// The characters shown, in the saved data's order, with their saved data.
    /// </summary>
    protected Dictionary<string, SavedData_Character> _shownCharacters = new Dictionary<string, SavedData_Character>();
    protected List<string> _shownCharactersIDs = new List<string>();
    protected int _currentIndex;
    protected bool _manageMusic;

    public string _CurrentCharacterID { get { return _shownCharactersIDs.Count > 0 ? _shownCharactersIDs[_currentIndex] : null; } }

    protected override void Start()
    {
        base.Start();

        if (_previousBtn != null)
        {
            EventDelegate.Add(_previousBtn.onClick, PreviousCharacter);
        }
        if (_nextBtn != null)
        {
            EventDelegate.Add(_nextBtn.onClick, NextCharacter);
        }
        if (_closeBtn != null)
        {
            EventDelegate.Add(_closeBtn.onClick, Hide);
        }
    }

    public void Display(DataGameOverInfos gameOverInfos, bool manageMusic)
    {
        if (gameOverInfos == null)
        {
            TPDebug.LogError("CharactersEndingPopup: no game over infos to show", this);
            return;
        }

        _gameOverInfos = gameOverInfos;
        _manageMusic = manageMusic;

        // The characters who were recruited into the camp, dead or alive; data without any
        // recruited character (GameOverInfosCreator's sample) shows all of its characters.
        _shownCharacters.Clear();
        _shownCharactersIDs.Clear();
        if (gameOverInfos.CharactersSavedData != null)
        {
            bool anyRecruited = false;
            foreach (KeyValuePair<string, SavedData_Character> pair in gameOverInfos.CharactersSavedData)
            {
                if (pair.Value != null && pair.Value.Recruited)
                {
                    anyRecruited = true;
                    break;
                }
            }

            foreach (KeyValuePair<string, SavedData_Character> pair in gameOverInfos.CharactersSavedData)
            {
                if (pair.Value != null && (pair.Value.Recruited || !anyRecruited))
                {
                    _shownCharacters.Add(pair.Key, pair.Value);
                    _shownCharactersIDs.Add(pair.Key);
                }
            }
        }

        _currentIndex = 0;

        bool severalCharacters = _shownCharactersIDs.Count > 1;
        if (_previousBtn != null)
        {
            _previousBtn.gameObject.SetActive(severalCharacters);
        }
        if (_nextBtn != null)
        {
            _nextBtn.gameObject.SetActive(severalCharacters);
        }

        Display();
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        RefreshCharacter();

        if (_manageMusic && _musicSource != null)
        {
            _musicSource.Play();
        }
    }

    public override void OnPopupHide()
    {
        base.OnPopupHide();

        if (_manageMusic && _musicSource != null)
        {
            _musicSource.Stop();
        }
    }

    public void PreviousCharacter()
    {
        if (_shownCharactersIDs.Count == 0)
        {
            return;
        }

        _currentIndex = _currentIndex > 0 ? _currentIndex - 1 : _shownCharactersIDs.Count - 1;
        RefreshCharacter();
    }

    public void NextCharacter()
    {
        if (_shownCharactersIDs.Count == 0)
        {
            return;
        }

        _currentIndex = _currentIndex < _shownCharactersIDs.Count - 1 ? _currentIndex + 1 : 0;
        RefreshCharacter();
    }

    protected void RefreshCharacter()
    {
        string characterID = _CurrentCharacterID;
        if (characterID == null)
        {
            if (_nameLbl != null)
            {
                _nameLbl.text = string.Empty;
            }
            if (_endingLbl != null)
            {
                _endingLbl.text = string.Empty;
            }
            if (_daysSurvivedLbl != null)
            {
                _daysSurvivedLbl.text = string.Empty;
            }
            if (_pageLbl != null)
            {
                _pageLbl.text = string.Empty;
            }
            return;
        }

        SavedData_Character savedData = _shownCharacters[characterID];
        bool dead = !string.IsNullOrEmpty(savedData.Statistics.DeathCause);

        if (_portrait != null)
        {
            _portrait.SetContent(characterID);
            _portrait.SetDead(dead);
        }

        if (_nameLbl != null)
        {
            _nameLbl.text = Localization.Get("Entity_Name_" + characterID);
        }

        if (_endingLbl != null)
        {
            // A dead character's fate is its death; a living one gets the ending its conditions
            // picked (DataCharactersEndingConditions, 0 when none was met).
            _endingLbl.text = dead
                ? DeathPopup.GetDeathCauseText(savedData.Statistics.DeathCause)
                : Localization.Get(string.Format("CharacterEnding_{0}_{1:00}", characterID, savedData.Statistics.EndingIndex));
        }

        if (_daysSurvivedLbl != null)
        {
            // A character still alive at the end survived the whole run.
            _daysSurvivedLbl.text = Localization.Format("CharactersEndingPopup_DaysSurvived", dead ? savedData.Statistics.DaysSurvived : _gameOverInfos.DaySurvived);
        }

        if (_pageLbl != null)
        {
            _pageLbl.text = string.Format("{0}/{1}", _currentIndex + 1, _shownCharactersIDs.Count);
        }

        if (_statisticsPage != null)
        {
            _statisticsPage.SetContent(characterID, _shownCharacters);
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("CharactersEndingPopup: {0} ({1}/{2})", characterID, _currentIndex + 1, _shownCharactersIDs.Count), this);
        }
    }

    #region DEBUG
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion
}
