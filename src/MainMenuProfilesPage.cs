/*
 * A menu page that lists player profiles and routes the player onward. After a profile is picked,
 * validation leads either to the save files page (load mode) or to a name prompt followed by the
 * game mode page. Back clears the selection and returns to the main page. The page also offers
 * profile deletion through the overwrite popup: it temporarily selects the target profile and
 * keeps the previous selection in _bckpProfileIndex, which the cancel path restores. Escape and
 * Enter mirror the back and validate buttons while the page is visible and MenuLogic allows
 * keyboard input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TP.UI;

[RequireComponent(typeof(TPAnimatedDisplay))]
public class MainMenuProfilesPage : TPBehavior
{
    #region Public fields

    #endregion

    #region Private and protected fields

    [SerializeField]
    protected UIButton _validateBtn = null;

    [SerializeField]
    protected ProfileSlotBtn [] _profileSlotBtns = null;

    [SerializeField]
    protected UIPlaySound _playSoundSwipe = null;

    [SerializeField]
    protected Animator _animator = null;

    [SerializeField]
    protected AnimatorOverrideController _fromLeftAnimatorOverride = null;

    [SerializeField]
    protected AnimatorOverrideController _fromRightAnimatorOverride = null;

    private TPAnimatedDisplay _animatedDisplay;
    /// <summary>
    /// Holds the selection from before a delete request; it is -1 when no request is pending.
    /// </summary>
    private int _bckpProfileIndex;

    #endregion

    #region Public properties

    public bool IsInLoadGameMode { get; set; } = false;

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        _animatedDisplay = GetComponent<TPAnimatedDisplay>();

        // The validate button's enabled state follows MenuLogic's selection changes through this
        // listener.
        MenuLogic.Get()._OnSelectedProfileChanged.AddListener(OnSelectedProfileChanged);

        // Start with transition from right; will be changed each time to Hide is called
        SetTransitionAnimFromLeft(false);
    }

    protected override void Update()
    {
        base.Update();

        // Keys are ignored while MenuLogic blocks them, for example while the name popup has
        // focus.
        if (!MenuLogic.Get().KeyboardInputsAllowed)
            return;

        if (Input.GetKeyDown(KeyCode.Escape) && _IsVisible)
        {
            OnBackButtonClicked();
        }

        if (TPHelpers.AnyEnterKeyPressed() && _IsVisible)
        {
            OnValidateButtonClicked();
        }
    }

    #endregion

    #region Show / hide

    public IEnumerator Show()
    {
        // Each showing starts from a reset profile and no pending delete.
        MenuLogic.Get().ResetPlayerProfile();
        _bckpProfileIndex = -1;

        SetContent();

        if (_playSoundSwipe != null)
            _playSoundSwipe.Play();

        yield return _animatedDisplay.Display(true);
    }

    public IEnumerator Hide(bool fromLeft, bool waitOneFrame = false)
    {
        // The animator controller is swapped before the hide animation so the exit plays in the
        // requested direction.
        SetTransitionAnimFromLeft(fromLeft);

        if (_playSoundSwipe != null)
            _playSoundSwipe.Play();

        if (waitOneFrame)
            yield return null;

        yield return _animatedDisplay.Display(false);

    }

    public bool _IsVisible
    {
        get
        {
            return _animatedDisplay._IsDisplayed;
        }
    }

    #endregion

    #region Setters

    public void SetContent()
    {
        for (int iK = 0; iK < _profileSlotBtns.Length; iK++)
        {
            _profileSlotBtns[iK].SetContent();

            // Delete callbacks are attached only when MenuLogic is not in load-game mode. This
            // flag is separate from IsInLoadGameMode, which OnValidateButtonClicked checks.
            if (!MenuLogic.Get().ProfilePageIsInLoadGameMode)
                _profileSlotBtns[iK].SetDeleteProfileBtnCallback(OnDeleteProfileBtnClicked);
        }
    }

    public void RefreshCurrentlySelectedProfile()
    {
        for (int iK = 0; iK < _profileSlotBtns.Length; iK++)
        {
            // Only the slot whose index equals the current selection is rebuilt.
            if (_profileSlotBtns[iK]._ProfileIndex == MenuLogic.Get().SelectedProfile)
                _profileSlotBtns[iK].SetContent();
        }
    }

    public void RefreshValidateBtn()
    {
        if (_validateBtn != null)
            _validateBtn.isEnabled = (MenuLogic.Get().SelectedProfile != -1);
    }

    private void SetTransitionAnimFromLeft(bool fromLeft)
    {
        if (_animator == null || _fromLeftAnimatorOverride == null || _fromRightAnimatorOverride == null)
            return;

        _animator.runtimeAnimatorController = fromLeft ? _fromLeftAnimatorOverride : _fromRightAnimatorOverride;
    }

    #endregion

    #region Buttons callbacks

    public void GoToGameModePage()
    {
        StartCoroutine(Hide(true));

        MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToGameModePage());
    }

    public void OnSelectedProfileChanged(int selectedProfile)
    {
        RefreshValidateBtn();
    }

    public void OnValidateButtonClicked()
    {
        // This guards Enter presses that arrive while nothing is selected.
        if (MenuLogic.Get().SelectedProfile == -1)
            return;

        if (IsInLoadGameMode)
        {
            // The one-frame wait is requested only on this path, before the page hides.
            StartCoroutine(Hide(true, true));
            MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToSaveFilesPage());
        }
        else
        {
            MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToNameYourProfilePopup(OnNameYourProfileConfirmation));
        }
    }

    public void OnBackButtonClicked()
    {
        // The selection is cleared before leaving, so the main page starts with no profile chosen.
        MenuLogic.Get().SelectedProfile = -1;

        StartCoroutine(Hide(false));

        MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToMainPage(false));
    }

    #endregion

    #region Delete profile

    private void OnDeleteProfileBtnClicked(int profileIndex)
    {
        _bckpProfileIndex = MenuLogic.Get().SelectedProfile;
        // The target profile becomes the selection because the overwrite popup reads
        // SelectedProfile for its slot, and confirmation deletes SelectedProfile.
        MenuLogic.Get().SelectedProfile = profileIndex;

        MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToOverwriteProfilePopup(OnDeleteProfileConfirmation, OnDeleteProfileCancelled));
    }

    private void OnDeleteProfileConfirmation()
    {
        // After deletion the selection stays on the deleted index, and only that slot is
        // refreshed.
        MenuSaveManager.Get().DeleteProfile(MenuLogic.Get().SelectedProfile);

        RefreshCurrentlySelectedProfile();

        _bckpProfileIndex = -1;
    }

    private void OnDeleteProfileCancelled()
    {
        // OverwriteProfilePopup calls this on any hide without validation, so the earlier
        // selection comes back however the popup closed.
        MenuLogic.Get().SelectedProfile = _bckpProfileIndex;
        RefreshCurrentlySelectedProfile();

        _bckpProfileIndex = -1;
    }
    #endregion

    #region Name your profile

    private void OnNameYourProfileConfirmation(string profileName)
    {
        MenuLogic.Get().ProfileDesiredName = profileName;

        GoToGameModePage();
    }

    #endregion
}
