/*
 * Controls the game HUD's visibility, its interactivity and which animated layout is shown. Awake
 * caches the top-right buttons, and Start then subscribes EnableCorrectHUD to three DayManager
 * events, so after rooms finish auto-exploring, night starts or day starts, the animator switches
 * to the state that fits the current room and time of day. Whole panels are shown or hidden
 * through their alpha, either at once or by a DOTween fade run in a coroutine, and the caller that
 * last enabled one is remembered. EnableHUD toggles button interactivity without touching alpha,
 * and SetGameModeHUD picks which game-mode buttons appear in the top-right grid.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Sirenix.OdinInspector;
using DG.Tweening;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Have to do some stuff differently for OLD NGUI.
/// Other stuff too, but mostly NGUI-related!
/// </summary>
public class HudDisplayManager : TPSingleton<HudDisplayManager>
{
    #region Inspector Fields
    [SerializeField]
    private Animator _changingHudPartsAnimator = null;

    [SerializeField]
    private UIPanel _dayContainer = null;

    [SerializeField, FormerlySerializedAs("_topRightButtons")]
    private UIWidget _topRightButtonsContainer = null;

    [SerializeField]
    protected UIButton _questButton = null;
    [SerializeField]
    protected UIButton _recruitmentPopupButton = null;

    [SerializeField]
    protected UIPanel _hudPanel = null;

    [Space(10)]
    public HudDisplayManagerDebug DbgDataHudDisplayManager = new HudDisplayManagerDebug();
    [Serializable]
    public class HudDisplayManagerDebug
    {
        // put debug vars here

        } /* end of debug vars */

    #endregion Inspector Fields

    #region Properties

    public TPBehavior _LastEnablingAlphaBehavior { get; private set; }
    /// <summary>
    /// Any alpha above zero counts as enabled, so a panel partway through a fade reads as enabled.
    /// </summary>
    public bool _IsHUDenabled { get { if (_hudPanel.alpha <= 0) return false; return true; } }

    #endregion Properties

    #region Fields
    private UIButton[] _topRightBtns;
    #endregion Fields

    #region Initialization
    protected override void Awake()
    {
        base.Awake();

        // Passing true includes buttons on inactive children, so buttons hidden at this point are
        // still toggled later by EnableHUD.
        _topRightBtns = _topRightButtonsContainer.GetComponentsInChildren<UIButton>(true);
    }
    protected void Start()
    {
        if (_hudPanel == null)
            TPDebug.LogError("Hud Display Manager doesn't have field HUDpanel set");

        // whenever a day event ends, we must adjust which up we show
        DayManager.Get()._OnFinishedAutoExploringRooms.AddListener(EnableCorrectHUD);
        DayManager.Get()._OnNightStarted.AddListener(EnableCorrectHUD);
        DayManager.Get()._OnDayStarted.AddListener(EnableCorrectHUD);
    }
    /// <summary>
    /// Enabling the night HUD hides the day container and the top-right buttons by setting their
    /// alpha to 0, and disabling it restores both to 1.
    /// </summary>
    public void SetupNightHUD(bool enable)
    {
        float val;

        if (enable)
        {
            val = 0;
        }
        else
        {
            val = 1;
        }

        _dayContainer.alpha = val;
        _topRightButtonsContainer.alpha = val;
    }
    #endregion Initialization

    #region Public Functions
    public void EnableHUDCompletely(bool enable, TPBehavior firer = null, float duration = -1)
    {
        EnablePanelCompletely(enable, _hudPanel, firer, duration);
    }
    public void EnablePanelCompletely(bool enable, UIPanel panel, TPBehavior firer, float duration = -1)
    {
        // Only an enabling call records its firer; a disabling call clears the record whatever
        // firer it passes.
        _LastEnablingAlphaBehavior = enable ? firer : null;

        // A duration of zero or less, including the default -1, sets alpha at once, while a
        // positive one fades over that many seconds.
        if (duration <= 0)
        {
            panel.alpha = enable ? 1 : 0;
        }
        else
        {
            StartCoroutine(EnablePanelAnimated(enable, duration, panel));
        }
    }

    private IEnumerator EnablePanelAnimated(bool enable, float duration, UIPanel panel)
    {
        Sequence s = DOTween.Sequence();
        // The fade targets alpha 1 to show or 0 to hide and starts from the panel's current alpha,
        // so a half-faded panel continues from where it is.
        int endVal = enable ? 1 : 0;
        s.Insert(0, DOTween.To(() => panel.alpha,
                                    (float v) => panel.alpha = v,
                                    endVal,
                                    duration).SetEase(Ease.InOutSine));

        yield return s.WaitForCompletion();
        yield return null;
    }

    /// <summary>
    /// In the camp room, night gives CampAtNight, evening gives EndDay and any other time gives
    /// Camp. Outside camp, any room explored in this sequence gives AutoVisitRooms and none gives
    /// BackToCamp. A crossfade time of 0 switches states immediately.
    /// </summary>
    public void EnableCorrectHUD()
    {
        if (Logic.Get()._CurrentRoomIsCampRoom)
        {
            if (DayManager.Get()._IsNight)
            {
                _changingHudPartsAnimator.CrossFade("CampAtNight", 0.0f);
            }
            else
            {
                if (DayManager.Get()._IsEvening)
                {
                    _changingHudPartsAnimator.CrossFade("EndDay", 0.0f);
                }
                else
                {
                    _changingHudPartsAnimator.CrossFade("Camp", 0.0f);
                }
            }
        }
        else
        {
            if (DayManager.Get().RoomsExploredDuringThisSequence.Count > 0)
            {
                _changingHudPartsAnimator.CrossFade("AutoVisitRooms", 0.0f);
            }
            else
            {
                _changingHudPartsAnimator.CrossFade("BackToCamp", 0.0f);
            }
        }
    }

    public void EnableHUD(bool doEnable, bool ignoreCampScreenScrollBtns = false)
    {
        Logic l = Logic.Get();
        l.MapButtonNotif.IsEnabled = doEnable;
        l.CampConditionBtnNotif.IsEnabled = doEnable;
        // The advance-time and end-day buttons stay disabled while the tutorial blocks moving on,
        // even when doEnable is true.
        l.ButtonsRef.AdvanceTimeBtn.isEnabled = doEnable && !l._Tutorial._DisableNext;
        l.ButtonsRef.BackToCampBtn.isEnabled = doEnable;
        l.ButtonsRef.EndDayBtn.isEnabled = doEnable && !l._Tutorial._DisableNext;
        l.ButtonsRef.WaterFireBtn.isEnabled = doEnable;
        DayManager.Get()._WeatherManager._WeatherBtn.isEnabled = doEnable;

        // Camp HUD BG objs
        l.CampHudMiscRef.CharactersSideBar.IsEnabled = doEnable;

        foreach (UIButton btn in _topRightBtns)
            btn.isEnabled = doEnable;

        // Passing true leaves the camp screen scroll buttons in whatever state they already have.
        if (!ignoreCampScreenScrollBtns)
        {
            foreach (CampScreenScrollBtn scrnScrlBtn in l.ButtonsRef.CampScreenBtns)
                scrnScrlBtn.IsEnabled = doEnable;
        }
    }

    public void SetGameModeHUD(E_GameMode gameMode)
    {
        _questButton.gameObject.SetActive(gameMode == E_GameMode.Story);
        _recruitmentPopupButton.gameObject.SetActive(gameMode == E_GameMode.Endless);

        // Lays out the top-right grid again after the two buttons change their active state.
        _topRightButtonsContainer.GetComponentInChildren<UIGrid>().Reposition();
    }

    #endregion Public Functions

    #region Private Functions

    #endregion Private Functions

    #region Input Functions
    /// <summary>
    /// Called by Update through TPInput. Insert any contextual inputs here
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    #endregion Input Functions
}
