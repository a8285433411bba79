/*
 * A difficulty picker with tabbed, scrollable pages, and a way to back out of any change. Awake
 * connects the child buttons and displays to MenuLogic's difficulty manager. It also wires each
 * tab to scroll to its page and subscribes to the manager's change events. Update works the other
 * way and lights the tab that matches the current scroll offset. On display, the current
 * difficulty and settings are backed up. A plain Hide restores them. The validate path goes
 * through HideAndSave instead, which saves the custom settings and bypasses that restore. When
 * saved custom settings already exist, HideAndSave first waits for a confirmation from the save
 * validation popup.
 */
using System;
using DG.Tweening;
using Sirenix.OdinInspector;
using CydaRex;
using UnityEngine;
using TP.UI;

public class DifficultyPopup : FadingPopup
{
    #region Public fields
    #endregion

    #region Private and protected fields

    [Title("Difficulty popup")]
    [SerializeField]
    private GameObject _secondaryLabelHolder = null;

    [SerializeField]
    private GameObject _customDifficultyButton = null;

    [SerializeField]
    private UIScrollView _scrollView = null;

    [SerializeField]
    private float _pageBeginningOffset = 0f;

    /// <summary>
    /// Tab i must pair with page i; OnValidate re-sorts both arrays by world y to keep that pairing
    /// in the editor.
    /// </summary>
    [SerializeField, HorizontalGroup(0)]
    [PropertyTooltip("ordered by decreasing position.y")]
    private OffsetToggle[] _tabs = null;

    [SerializeField, HorizontalGroup(0)]
    [PropertyTooltip("ordered by decreasing position.y")]
    private Transform[] _pages = null;

    [SerializeField]
    private UIButton _validateButton = null;

    [SerializeField]
    private UISprite _highlight = null;

    [SerializeField]
    private ValidationPopup _saveValidationPopup = null;

    /// <summary>
    /// The running scroll tween, reused by ScrollTo so that repeated tab clicks retarget it instead
    /// of stacking tweens.
    /// </summary>
    Tweener _tween = null;
    Sequence _validateButtonTween = null;

    private Vector3 _scrollViewOriginalPosition;

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();
        
        DifficultyBtn[] btns = GetComponentsInChildren<DifficultyBtn>(true);

        for(int i = 0; i < btns.Length; i++)
        {
            btns[i].SetDifficultyManager(MenuLogic.Get()._DifficultyManager);
        }

        _scrollView.ResetPosition();
        // The position is captured after ResetPosition; all scroll targets and the Update offset
        // are measured from it.
        _scrollViewOriginalPosition = _scrollView.transform.localPosition;

        _scrollView.onDragStarted += () =>
        {
            // A user drag stops any tab-driven scroll so the two do not fight over the position.
            _tween.Kill();
        };

        for (int i = 0; i < _tabs.Length; i++)
        {
            // The loop variable is copied because every lambda would otherwise capture the same i,
            // which equals _tabs.Length once the loop ends.
            int index = i;

            _tabs[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                // The target offset is the page's distance from the first page, so tab 0 scrolls
                // back to the original position.
                ScrollTo(_pages[0].localPosition - _pages[index].localPosition);
            }));
        }

        {
            DifficultySettingDisplay[] displays = GetComponentsInChildren<DifficultySettingDisplay>(true);

            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].Init(MenuLogic.Get()._DifficultyManager);

                displays[i].SetGameMode(MenuLogic.Get().GameMode);

                // Each display keeps following later game mode changes after this one-time
                // initialisation.
                MenuLogic.Get().GameModeChanged += displays[i].SetGameMode;
            }

        }

        _saveValidationPopup.Validated += SaveValidationPopup_Validated;
        _validateButton.onClick.Add(new EventDelegate(ValidateButton_Clicked));


        MenuLogic.Get()._DifficultyManager.DifficultyChanged += DifficultyManager_DifficultyChanged;
        MenuLogic.Get()._DifficultyManager.CustomSettingsReloaded += DifficultyManager_SavedCustomSettingsRefreshed;
    }

    protected override void Update()
    {
        base.Update();

        // The offset is positive as the content scrolls up, measured from the position saved in
        // Awake.
        float currentPos = _scrollView.transform.localPosition.y - _scrollViewOriginalPosition.y;

        bool found = false;

        // The scan runs from the last page down, so the deepest page whose threshold is reached
        // wins. Example: page y values 0, -300, -600 and an offset of 20 give thresholds 20, 320
        // and 620. A currentPos of 400 turns tab 1 on and tabs 2 and 0 off.
        for(int i = _pages.Length - 1; i >= 0; i--)
        {
            if(!found)
            {
                if (currentPos >= _pages[0].localPosition.y - _pages[i].localPosition.y + _pageBeginningOffset)
                {
                    _tabs[i].GetComponent<UIToggle>().Set(true, true);
                    found = true;
                    continue;
                }
            }
            _tabs[i].GetComponent<UIToggle>().Set(false, true);
        }

        if (!found)
        {
            // When currentPos is below the first threshold, every tab has been turned off in the
            // loop, so tab 0 is turned back on.
            _tabs[0].GetComponent<UIToggle>().Set(true, true);
        }

    }


    /// <summary>
    /// Unity calls this in the editor when serialized values change. Sorting by descending y keeps
    /// the "ordered by decreasing position.y" rule from the tooltips.
    /// </summary>
    private void OnValidate()
    {
        Array.Sort(_pages, (p1, p2) => 
        {
            Vector3 v1 = p1.position;

            return -v1.y.CompareTo(p2.position.y);
        });
        Array.Sort(_tabs, (t1, t2) => 
        {
            Vector3 v1 = t1.transform.position;

            return -v1.y.CompareTo(t2.transform.position.y);
        });
    }
    #endregion

    private int oldDifficulty;
    /// <summary>
    /// Allocated once and overwritten by Copy on each display.
    /// </summary>
    private DataDifficultySettings oldSettings = new DataDifficultySettings();
    #region Public methods

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        // The custom settings are reloaded before the backup is taken, so the backup holds the
        // current stored state.
        MenuLogic.Get()._DifficultyManager.ReloadCustomDifficultySettings();

        // Backup current data to be able to cancel
        oldDifficulty = MenuLogic.Get()._DifficultyManager.Difficulty;
        oldSettings.Copy(MenuLogic.Get()._DifficultyManager._CurrentDifficultySettings);
    }

    public override void Hide()
    {
        // Every plain Hide restores the backup. HideAndSave calls base.Hide to keep the new value.
        // Runtime custom has no preset to copy back from, so once a preset replaced it, its
        // values come back from the backup.
        if (oldDifficulty == DifficultyManager.__DIFFICULTY_CUSTOM_RUNTIME && MenuLogic.Get()._DifficultyManager.Difficulty != oldDifficulty)
        {
            MenuLogic.Get()._DifficultyManager.SetDifficultySettings(oldSettings);
        }
        MenuLogic.Get()._DifficultyManager.Difficulty = oldDifficulty;

        base.Hide();
    }

    private void HideAndSave()
    {
        MenuLogic.Get()._DifficultyManager.SaveCustomDifficultySettings();
        // base.Hide is called directly here so the restore in this class's Hide is skipped and the
        // new choice is kept.
        MenuLogic.Get()._DifficultyManager.Difficulty = -1;

        base.Hide();
    }
    #endregion

    #region Private methods

    private void ScrollTo(Vector3 position)
    {
        // A new 0.2 s tween starts only when none is playing. It moves the view by the difference
        // from its current position through MoveRelative rather than assigning the position.
        if (_tween == null || !_tween.IsPlaying())
        {
            _tween = DOTween.To(
                () => _scrollView.transform.localPosition,
                p => _scrollView.MoveRelative(p - _scrollView.transform.localPosition),
                _scrollViewOriginalPosition + position,
                0.2f
                );
        }
        else
        {
            // While a tween is playing, it is redirected to the new end from its current value.
            _tween.ChangeEndValue(_scrollViewOriginalPosition + position, true);
        }
    }
    #endregion

    #region Callbacks

    private void DifficultyManager_DifficultyChanged(DifficultyManager source, int difficulty)
    {
        // Both -1 and -2 show the secondary label; -1 is also the value HideAndSave assigns.
        _secondaryLabelHolder.SetActive(difficulty == -1 || difficulty == -2);

        // Any previous highlight sequence is stopped first, so a quick second change cannot leave
        // two tweens writing fillAmount.
        if (_validateButtonTween != null && _validateButtonTween.IsPlaying())
            _validateButtonTween.Kill();

        if (_Visible)
        {
            _validateButtonTween = DOTween.Sequence();
            _validateButtonTween.Append(
                DOTween.To(
                    () => _highlight.fillAmount,
                    v => _highlight.fillAmount = v,
                    difficulty == -2 ? 1 : 0,
                    0.2f
                    )
                );
            // Entering -2 enables the button only after the 0.2 s fill completes; any other value
            // disables it at once.
            _validateButtonTween.InsertCallback(difficulty == -2 ? 0.2f : 0f,
                () =>
                {
                    _validateButton.isEnabled = (difficulty == -2);
                }
                );
            _validateButtonTween.Play();
        }
        else
        {
            // When the popup is hidden, the same end state is applied without animation.
            _highlight.fillAmount = difficulty == -2 ? 1 : 0;
            _validateButton.isEnabled = (difficulty == -2);
        }
    }

    private void DifficultyManager_SavedCustomSettingsRefreshed(DifficultyManager source)
    {
        _customDifficultyButton.SetActive(source.HasSavedCustomSettings);
    }

    #endregion

    #region Button callbacks

    private void ValidateButton_Clicked()
    {
        MenuLogic.Get()._DifficultyManager.ReloadCustomDifficultySettings();

        // The reload just before this check makes HasSavedCustomSettings reflect the stored state.
        // When saved settings exist, the player confirms overwriting them through
        // _saveValidationPopup, whose Validated event leads to HideAndSave.
        if (MenuLogic.Get()._DifficultyManager.HasSavedCustomSettings)
            _saveValidationPopup.Display();
        else
            HideAndSave();
    }

    private void SaveValidationPopup_Validated()
    {
        HideAndSave();
    }

    #endregion
}
