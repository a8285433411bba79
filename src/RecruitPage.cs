/*
 * Drives the recruit panel of the character sheet: the shown sheet page picks a customization
 * mode, the customize button spends an item to open either the skill customization page or a
 * TraitsCustomizer, and the recruit button adds the character. _Customizing stays true from the
 * customize click until the matching Finished event. SetContent has to precede customizing and
 * recruiting, since it stores the character ID and builds the traits customizer.
 */
using UnityEngine;

public class RecruitPage : TPBehavior
{
    private enum E_CustomizeMode
    {
        None,
        Skills,
        Traits
    }

    [Header("Refs")]
    [SerializeField] GameObject _holder;
    [SerializeField] UIWidget _customizationTitleHolder;
    [SerializeField] UILabel _customizationTitle;
    [SerializeField] CustomizeButton _customizeButton;
    [SerializeField] UIButton _recruitButton;

    [Header("CustomizePages")]
    [SerializeField] CustomizeSkillsPage _customizeSkillsPage;

    E_CustomizeMode _mode = E_CustomizeMode.None;
    string _characterID;
    public bool _Customizing { get; private set; }
    TraitsCustomizer _traitsCustomizer;

    protected override void Awake()
    {
        base.Awake();
        _customizeButton.Clicked += CustomizeButton_Clicked;
        _customizeSkillsPage.Finished += CustomizeSkillsPage_Finished;
        _recruitButton.onClick.Add(new EventDelegate(RecruitButton_Clicked));
    }

    public void SetPage(GameObject page)
    {
        // A null page leaves the mode and the title unchanged.
        if (page != null)
        {
            // The mode comes from the page GameObject's name; any other name disables the
            // customize button and dims the title to half alpha.
            if (page.name == "SkillsPage")
            {
                _mode = E_CustomizeMode.Skills;
            }
            else if (page.name == "TraitsPage")
            {
                _mode = E_CustomizeMode.Traits;
            }
            else
            {
                _mode = E_CustomizeMode.None;
                _customizeButton.Enabled = false;
                _customizationTitle.text = Localization.Get("CharacterSheetPopup_CustomizationTitle_None");
                _customizationTitleHolder.alpha = 0.5f;
                return;
            }

            _customizeButton.Enabled = true;
            // The key is built from the page name, so SkillsPage gives
            // CharacterSheetPopup_CustomizationTitle_SkillsPage.
            _customizationTitle.text = Localization.Get("CharacterSheetPopup_CustomizationTitle_" + page.name);
            _customizationTitleHolder.alpha = 1;
        }
    }

    public void SetContent(string characterID, LevelUpPopup levelUpPopup = null)
    {
        _characterID = characterID;
        _customizeSkillsPage.SetContent(characterID);
        // No customizer exists for a null ID, and the panel holder is hidden in that case.
        _traitsCustomizer = characterID != null ? new TraitsCustomizer(characterID, levelUpPopup) : null;
        if (_traitsCustomizer != null)
            _traitsCustomizer.Finished += TraitsCustomizer_Finished;
        _holder.gameObject.SetActive(characterID != null);
        Refresh();
    }

    void Refresh()
    {
        _customizeButton.Refresh();
        // Recruiting is enabled only while the living characters number fewer than the maximum.
        _recruitButton.isEnabled = TPSingleton<CharactersManager>.Get(false)._NbCharactersAlive < TPSingleton<CharactersManager>.Get(false)._MaxNbCharacters;
    }

    public Coroutine Display(bool display)
    {
        // The coroutine runs on the Logic singleton because Unity cannot start a coroutine on an
        // inactive GameObject, which this page is before Display(true).
        return TPSingleton<Logic>.Get(false).StartCoroutine(Display_Coroutine(display));
    }

    System.Collections.IEnumerator Display_Coroutine(bool display)
    {
        gameObject.SetActive(display);
        yield break;
    }

    void OnCustomizeButtonTooltip(bool show)
    {
        if (show && _mode != E_CustomizeMode.None)
        {
            UITooltip.Show(Localization.Get("CustomizeButtonTooltip_" + _mode));
        }
        else
        {
            UITooltip.Hide();
        }
    }

    void CustomizeButton_Clicked()
    {
        if (_mode != E_CustomizeMode.None)
        {
            // Any mode other than None spends one item by adding a count of -1 before
            // customization starts.
            TPSingleton<Inventory>.Get(false).AddItem("Orichalcum Bead", -1, false, E_CritType.None);
            _customizeButton.Refresh();
        }

        switch (_mode)
        {
            case E_CustomizeMode.Skills:
                _Customizing = true;
                // The recruit page hides while the skills page is shown;
                // CustomizeSkillsPage_Finished reverses this.
                Display(false);
                _customizeSkillsPage.Display(true);
                break;
            case E_CustomizeMode.Traits:
                _Customizing = true;
                _traitsCustomizer.Start();
                break;
        }
    }

    void CustomizeSkillsPage_Finished()
    {
        _customizeSkillsPage.Display(false);
        Display(true);
        _Customizing = false;
    }

    void TraitsCustomizer_Finished()
    {
        _Customizing = false;
    }

    void RecruitButton_Clicked()
    {
        TPSingleton<CharactersManager>.Get(false).AddCharacter(_characterID, false);
        // Disabled immediately so the same character is not added a second time before the sheet
        // closes.
        _recruitButton.isEnabled = false;
        TPSingleton<Logic>.Get(false).PopupsRef.RecruitmentPopup.Refresh();
        TPSingleton<Logic>.Get(false).PopupsRef.CharacterSheetPopup.Hide();
    }
}
