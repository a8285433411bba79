using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Shown when the camp room opens after characters joined (CharactersManager._NewCharacters, the
/// characters added with register): it lists them, with the portrait of the first ones, and the
/// camp population. The list of new characters is emptied once they have been shown.
/// </summary>
public class CharactersRecrutedPopup : FadingPopup
{
    [Header("SUBCLASS: CharactersRecrutedPopup", order = -1)] // Used as a quick documentation system in the editor
    #region Unity Editor Parameters
    [SerializeField] protected UILabel _titleLbl;
    [SerializeField] protected UILabel _namesLbl;
    [SerializeField] protected CharacterPortrait[] _portraits;
    [SerializeField] protected UIGrid _portraitsGrid;
    [SerializeField] protected CampPopulationDisplay _populationDisplay;
    [SerializeField] protected UIButton _okBtn;
    #endregion

    protected List<CharacterEntity> _shownCharacters = new List<CharacterEntity>();

    protected override void Start()
    {
        base.Start();

        if (_okBtn != null)
        {
            EventDelegate.Add(_okBtn.onClick, OnOkButtonClicked);
        }
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        // The new characters are taken over, so they are announced once.
        List<CharacterEntity> newCharacters = TPSingleton<CharactersManager>.Get(false)._NewCharacters;
        _shownCharacters.Clear();
        for (int i = 0; i < newCharacters.Count; i++)
        {
            if (newCharacters[i] != null)
            {
                _shownCharacters.Add(newCharacters[i]);
            }
        }
        newCharacters.Clear();

        if (_titleLbl != null)
        {
            _titleLbl.text = Localization.Get(_shownCharacters.Count > 1 ? "CharactersRecrutedPopup_Title_Plural" : "CharactersRecrutedPopup_Title");
        }

        if (_namesLbl != null)
        {
            StringBuilder names = new StringBuilder();
            for (int i = 0; i < _shownCharacters.Count; i++)
            {
                if (i > 0)
                {
                    names.Append(", ");
                }
                names.Append("[b]").Append(_shownCharacters[i]._Name).Append("[/b]");
            }
            _namesLbl.text = names.ToString();
        }

        if (_portraits != null)
        {
            for (int i = 0; i < _portraits.Length; i++)
            {
                if (_portraits[i] == null)
                {
                    continue;
                }

                _portraits[i].gameObject.SetActive(i < _shownCharacters.Count);
                if (i < _shownCharacters.Count)
                {
                    _portraits[i].SetContent(_shownCharacters[i]);
                    _portraits[i].SetDead(false);
                }
            }
        }

        if (_portraitsGrid != null)
        {
            _portraitsGrid.Reposition();
        }

        if (_populationDisplay != null)
        {
            _populationDisplay.Refresh();
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("CharactersRecrutedPopup: {0} new character(s)", _shownCharacters.Count), this);
        }
    }

    public void OnOkButtonClicked()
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
