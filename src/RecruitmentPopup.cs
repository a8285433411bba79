/*
 * Popup listing recruitable characters, each through a RecruitDisplay child whose recruit and kick
 * events are wired in Awake. Recruit opens the character sheet, and kick stores the id and asks
 * for confirmation through _kickPopup, whose validation kills that character and refreshes. In
 * new-game mode kicking is off and the close and validate buttons are disabled through
 * _BlockHiding, until Refresh sees at least four living characters. Escape hides the popup unless
 * hiding is blocked or the character sheet is open, and Hide closes an open kick confirmation
 * first. The previous/next lookups cycle through the displays to find non-recruited characters.
 */
using UnityEngine;

public class RecruitmentPopup : FadingPopup
{
    [Header("-------------")]

    [SerializeField]
    private ValidationPopup _kickPopup;
    [SerializeField]
    private UILabel _kickPopupDynamicLabel;

    [SerializeField]
    private UIButton _closeButton = null;


    [Header("Header")]
    [SerializeField]
    private UILabel _secondaryText = null;


    [Header("Bottom")]
    [SerializeField]
    private UIGrid _bottomGrid = null;
    [SerializeField]
    private CampPopulationDisplay _populationDisplay = null;
    [SerializeField]
    private TPAnimatedDisplay _newGameLightAnimation = null;


    [SerializeField]
    private GameObject _newGameValidateButtonHolder = null;
    [SerializeField]
    private UIButton _newGameValidateButton = null;



    private RecruitDisplay[] _recruitDisplays;

    private string _characterToKickID = null;



    protected override void Awake()
    {
        base.Awake();

        _recruitDisplays = GetComponentsInChildren<RecruitDisplay>();

        for ( int i = 0; i < _recruitDisplays.Length; ++i )
        {
            // Both subscription forms are equivalent; each handler receives the character id.
            _recruitDisplays[i].RecruitButtonClicked += new System.Action<string>( RecruitDisplay_RecruitButtonClicked );
            _recruitDisplays[i].KickButtonClicked += RecruitDisplay_KickButtonClicked;
        }

        _kickPopup.Validated += KickPopup_Validated;
    }

    protected override void Update()
    {
        base.Update();

        // The character sheet check keeps Escape from closing this popup while the sheet opened
        // from it is on screen.
        if ( _Visible && Input.GetKeyDown( KeyCode.Escape ) && !_BlockHiding && !TPSingleton<Logic>.Get( false ).PopupsRef.CharacterSheetPopup._Visible )
        {
            Hide();
        }
    }

    public override void Display()
    {
        Display( false );
    }
    public void DisplayForNewGame()
    {
        Display( true );
    }

    private void Display( bool newGame )
    {
        _secondaryText.text = Localization.Get( newGame ? "RecruitmentPopup_SecondaryTitle_NewGame" : "RecruitmentPopup_SecondaryTitle" );

        // Set before base.Display so the buttons are already locked when the popup appears.
        _BlockHiding = newGame;

        _newGameValidateButtonHolder.SetActive( newGame );

        // The light stays off in new-game mode until Refresh displays it once four characters are
        // alive.
        _newGameLightAnimation.SetState( !newGame );

        for ( int i = 0; i < _recruitDisplays.Length; ++i )
        {
            _recruitDisplays[i].AllowKick = !newGame;
        }

        base.Display();
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        Refresh();

        // The grid is repositioned after Refresh so its layout follows the refreshed children.
        _bottomGrid.Reposition();
    }

    public override void Hide()
    {
        // With the confirmation open, Hide only closes that confirmation, and also hides this
        // popup only when _Started is false.
        if ( _kickPopup._Visible )
        {
            _kickPopup.Hide();

            if ( !_Started )
                base.Hide();
        }
        else
        {
            base.Hide();
        }
    }

    public override void OnPopupHidden()
    {
        base.OnPopupHidden();

        // Deaths are finalized once the popup is hidden, after any kicks made while it was open.
        TPSingleton<CharactersManager>.Get( false ).FinalizeAllCharactersDeath();
    }

    /// <summary>
    /// No backing field: the blocked state is read back from the close button, and the setter locks
    /// or unlocks both buttons together.
    /// </summary>
    private bool _BlockHiding
    {
        get { return !_closeButton.isEnabled; }
        set
        {
            _closeButton.isEnabled = !value;

            _newGameValidateButton.isEnabled = !value;
        }
    }



    public void Refresh()
    {
        for ( int i = 0; i < _recruitDisplays.Length; ++i )
        {
            _recruitDisplays[i].Refresh();
        }

        _populationDisplay.Refresh();

        if ( TPSingleton<CharactersManager>.Get( false )._NbCharactersAlive >= 4 )
        {
            StartCoroutine( _newGameLightAnimation.Display( true ) );

            _BlockHiding = false;
        }
    }

    /// <summary>
    /// Steps backward with wrap-around from the display holding characterID, e.g. with three
    /// displays, from index 0 it checks 2, 1, then 0 itself. It therefore returns characterID when
    /// that is the only non-recruited one, and null when the id is absent or nobody is
    /// non-recruited.
    /// </summary>
    public string GetPreviousRecruitableCharacterID( string characterID )
    {
        for ( int i = 0; i < _recruitDisplays.Length; ++i )
        {
            if ( _recruitDisplays[i]._CharacterID == characterID )
            {
                int index = i;

                do
                {
                    index = index > 0 ? index - 1 : _recruitDisplays.Length - 1;

                    if ( _recruitDisplays[index]._NonRecruited )
                    {
                        return _recruitDisplays[index]._CharacterID;
                    }
                }
                while ( index != i );
            }
        }

        return null;
    }

    /// <summary>
    /// Mirror of the previous lookup, stepping forward and wrapping from the last index back to 0.
    /// </summary>
    public string GetNextRecruitableCharacterID( string characterID )
    {
        for ( int i = 0; i < _recruitDisplays.Length; ++i )
        {
            if ( _recruitDisplays[i]._CharacterID == characterID )
            {
                int index = i;

                do
                {
                    index = index < _recruitDisplays.Length - 1 ? index + 1 : 0;

                    if ( _recruitDisplays[index]._NonRecruited )
                    {
                        return _recruitDisplays[index]._CharacterID;
                    }
                }
                while ( index != i );
            }
        }

        return null;
    }


    // =============================================================================================
    // PRIVATE METHODS
    // =============================================================================================
    private void RecruitDisplay_RecruitButtonClicked( string characterID )
    {
        TPSingleton<Logic>.Get( false ).PopupsRef.CharacterSheetPopup.Display( characterID );
    }

    private void RecruitDisplay_KickButtonClicked( string characterID )
    {
        _characterToKickID = characterID;

        // The character name is localized through the key Entity_Name_ followed by the id.
        _kickPopupDynamicLabel.text = Localization.Format( "Warning_Kick_2", Localization.Get( string.Format( "Entity_Name_{0}", characterID ) ) );

        _kickPopup.Display();
    }

    private void KickPopup_Validated()
    {
        // Uses the id stored when the kick button was clicked, then refreshes the displays and
        // population count.
        TPSingleton<CharactersManager>.Get( false ).GetCharacter( _characterToKickID, false ).Kill( "Kicked" );
        Refresh();
    }
}
