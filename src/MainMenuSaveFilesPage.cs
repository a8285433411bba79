/*
 * A menu page that lists the selected profile's checkpoint saves and starts the game from the
 * chosen one. SetContent preselects the latest save, loads the player profile, and rebuilds the
 * grid with one button per parsed checkpoint file, newest ordering first. Validating starts the
 * game directly for the current save (-1) or the latest save. Otherwise the player must first
 * confirm in the delete-subsequent-saves popup. Back clears the selection to -2, resets the
 * profile and returns to the profiles page. A separate button opens the RNG options popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TP.UI;

[RequireComponent(typeof(TPAnimatedDisplay))]
public class MainMenuSaveFilesPage : TPBehavior
{
    #region Public fields

    #endregion

    #region Private and protected fields

    [SerializeField]
    protected UIButton _validateBtn = null;

    [SerializeField]
    protected ProfileSlotBtn _profileBtn = null;

    [SerializeField]
    protected GameObject _saveFileBtnPrefab = null;

    /// <summary>
    /// This button always shows save index -1, the current save, rather than a checkpoint.
    /// </summary>
    [SerializeField]
    protected SaveSlotBtn _currentSaveBtnb = null;

    [SerializeField]
    protected UIScrollView _checkpointsBtnsScrollView = null;

    [SerializeField]
    protected UIGrid _checkpointsBtnsGrid = null;

    [SerializeField]
    protected UIPlaySound _playSoundSwipe = null;

    private TPAnimatedDisplay _animatedDisplay;

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        _animatedDisplay = GetComponent<TPAnimatedDisplay>();

        MenuLogic.Get()._OnSelectedSaveFileChanged.AddListener(OnSelectedSaveFileChanged);
    }

    protected override void Update()
    {
        base.Update();

        if (!MenuLogic.Get().KeyboardInputsAllowed)
            return;

        if (Input.GetKeyDown(KeyCode.Escape) && _IsVisible)
        {
            OnBackButtonClicked();
        }
    }

    #endregion

    #region Show / hide

    public IEnumerator Show()
    {
        SetContent();

        if (_playSoundSwipe != null)
            _playSoundSwipe.Play();

        // The grid is built and repositioned in SetContent; this yield gives it one frame before
        // the display animation.
        yield return null;

        yield return _animatedDisplay.Display(true);
    }

    public IEnumerator Hide()
    {
        if (_playSoundSwipe != null)
            _playSoundSwipe.Play();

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
        int latestSaveIndex;
        // If LatestSaveIndex returns false, SelectedSaveFile keeps its previous value.
        if (MenuSaveManager.Get().LatestSaveIndex(MenuLogic.Get().SelectedProfile, out latestSaveIndex))
        {
            MenuLogic.Get().SelectedSaveFile = latestSaveIndex;
        }

        // Set profile btn
        if (_profileBtn != null)
        {
            _profileBtn.SetContent(MenuLogic.Get().SelectedProfile);

            // The profile is loaded only when _profileBtn is assigned, because this call sits
            // inside the null check.
            MenuLogic.Get().LoadPlayerProfile();
        }

        // Set current save btn
        if (_currentSaveBtnb != null)
            _currentSaveBtnb.SetContent(-1, MenuLogic.Get().SelectedProfile);

        // Remove previous checkpoint btns
        while (_checkpointsBtnsGrid.transform.childCount > 0)
        {
            // Make them instantly disappear
            _checkpointsBtnsGrid.transform.GetChild(0).gameObject.SetActive(false);
            // The loop ends only if each call detaches the child so childCount drops; GetChild(0)
            // then returns the next child.
            NGUITools.Destroy(_checkpointsBtnsGrid.transform.GetChild(0).gameObject);
        }

        // Create a btn for each available checkpoint
        string [] filenames = MenuSaveManager.GetProfileSaveFilesIds(MenuLogic.Get().SelectedProfile, true);

        // The inverted sort puts the grid's buttons in the opposite of alphanumeric order.
        System.Array.Sort(filenames, MenuSaveManager.InvertedAlphaNumericalSort);

        for (int iK = 0; iK < filenames.Length; iK++)
        {
            // Empty names and the id of save -1, which the current-save button already covers, are
            // skipped.
            if (string.IsNullOrEmpty(filenames[iK]) || MenuSaveManager.Get().IsIdForSaveFile(filenames[iK], -1))
                continue;

            int checkpointSaveIndex;
            // Files whose names do not parse to a checkpoint index get no button.
            if (MenuSaveManager.Get().GetCheckpointIndexFromSaveName(filenames[iK], out checkpointSaveIndex))
            {
                // Add new btn
                SaveSlotBtn saveBtn = NGUITools.AddChild(_checkpointsBtnsGrid.gameObject, _saveFileBtnPrefab).GetComponentInChildren<SaveSlotBtn>();
                saveBtn.SetContent(checkpointSaveIndex, MenuLogic.Get().SelectedProfile);
            }
        }

        // Force grid and scroll view reposition
        _checkpointsBtnsGrid.Reposition();
        _checkpointsBtnsScrollView.ResetPosition();
    }

    public void RefreshValidateBtn()
    {
        if (_validateBtn != null)
            _validateBtn.isEnabled = MenuLogic.Get().SelectedSaveFile != -2;
    }

    #endregion

    #region Buttons callbacks

    public void OnSelectedSaveFileChanged(int selectedSaveFile)
    {
        RefreshValidateBtn();
    }

    public void OnValidateButtonClicked()
    {
        if (MenuLogic.Get().SelectedSaveFile == -1 || MenuSaveManager.Get().IsLatestSave(MenuLogic.Get().SelectedSaveFile, MenuLogic.Get().SelectedProfile))
        {
            // Desired save file is latest: go directly to game scene
            MenuLogic.Get().StartGame();
        }
        else
        {
            // Desired save file is not the latest: delete all saves made after it
            MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToDeleteSubsequentSavesPopup(OnDeleteSubsequentSavesConfirmation));
        }
    }


    public void OnBackButtonClicked()
    {
        // The save selection is cleared and the profile reset before the page goes back.
        MenuLogic.Get().SelectedSaveFile = -2;
        MenuLogic.Get().ResetPlayerProfile();

        StartCoroutine(Hide());

        MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToProfilesPage());
    }

    private void OnDeleteSubsequentSavesConfirmation()
    {
        MenuLogic.Get().StartGame();
    }

    #endregion

    #region Rng options popup

    public void OnRngOptionsPopupBtnClicked()
    {
        MenuLogic.Get().StartCoroutine(MenuLogic.Get().GoToRngOptionsPopup());
    }

    #endregion
}
