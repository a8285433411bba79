/*
 * Runs the camp's day cycle. It tracks a day number and a time-of-day index from 0 to 3, where 3
 * is night, and whenever either changes it updates the labels, the sky sprites and a colour-lookup
 * camera filter. AdvanceTime drives each step: it runs camp actions, moves to the next time of day
 * and, on reaching night, runs EndDay. EndDay fades to the night camp, plays dialogues, and
 * applies weather, day, sharing, trait and night effects in a fixed order. PrepareCampForDay then
 * restores the day camp, recomputes the weather, starts an instantaneous AdvanceTime that wraps
 * night back to morning, and increments the day. Shared state includes the list of rooms explored
 * during a sequence, the night slot components cached for one night, and a fast-forward speed
 * multiplier that scales every sequence wait.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using CydaRex;

/// <summary>
/// Owns the weather and tribute managers it references. Init initializes both, and OnDestroy
/// terminates the tribute manager.
/// </summary>
public class DayManager : TPSingleton<DayManager> {

    #region Variables

    // Refs
    [Header("Weather"), SerializeField] protected WeatherManager _weatherManager = null;
    [Header("Tribute"), SerializeField] protected TributeManager _tributeManager = null;

    // Fields
    [Header("Night Effects"), SerializeField] protected string _nightHungerEffectListID;
    [SerializeField] protected string _nightFatigueEffectListID;
    [SerializeField] protected string _nightDepressionEffectListID;
    /// <summary>
    /// Resolved in Awake into _FireOverNightEffectList. ApplyNightEffects logs an error and skips
    /// the fire step when that list is null.
    /// </summary>
    [SerializeField] protected string _fireOverNightEffectId = "Night_DecreaseFire";
    /// <summary>
    /// Divided by the effects log speed multiplier in ApplyDayEffects, e.g. 2 s at a multiplier of
    /// 2 gives a 1 s thirst tween.
    /// </summary>
    [SerializeField] protected float _nightThirstChangeDuration;
    [SerializeField] protected float _waitAfterNightThirstChange;

    // SFX
    [Header("SFX"), SerializeField] protected AudioClip _nightRoomTypeAmbientClip = null;
    /// <summary>
    /// Indexed by the integer value of the current weather in PrepareCampForNight, so its length
    /// must exceed the highest weather value.
    /// </summary>
    [SerializeField] protected AudioClip[] _nightWeatherAmbientClips = new AudioClip[4];

    [Header("Refs"), SerializeField]
    protected UILabel DayNumberLabel = null;
    [SerializeField] protected UILabel TimeOfDayLabel = null;
    [SerializeField] protected UILabel TimeOfDayAsIntLabel = null;
    [SerializeField] protected SpriteRenderer SkyRenderer = null;
    [SerializeField] protected SpriteRenderer SkyBlendRenderer = null;
    public AmplifyColorEffect DayTimeCamFilter = null;
    [SerializeField] protected TPAnimatedDisplay _NightTimePhasesTitleAnim;
    [SerializeField] protected UILabel _nightTimeStepsTitle;
    [SerializeField] protected LutMaskGenerator _maskGenerator;
    [SerializeField] protected GameObject _daytimeAmbientVisualsContainer = null;

    /// <summary>
    /// Base transition durations. The public _Sequence* properties return them divided by
    /// _SequenceSpeedMult.
    /// </summary>
    [Header("AdvanceTime Sequence Cam Data"), SerializeField]
    protected float _scrollDuration = 0.1f;

    [SerializeField] protected float _blurDuration = 1f;
    [SerializeField] protected float _waitDuration = 1f;

    // Variables
    public List<Room> RoomsExploredDuringThisSequence { get; set; }

    /// <summary>
    /// -1 means no time set yet. Init replaces any negative value with 0 (morning), while Load can
    /// set it beforehand.
    /// </summary>
    private int _timeOfDay = -1;
    protected int _dayNumber;
    protected float _dayTimeBlendValue;
    protected Tweener _dayTimeVisualsTweener;
    /// <summary>
    /// Number of time-of-day slots. _NextTimeOfDay wraps the index modulo this count.
    /// </summary>
    public const int DAYTIME_DIVISION = 4;
    protected const float DleHideDelay = 1.2f;

    /// <summary>
    /// Base delay between night step titles. EnableLightSpeedMode rebuilds _inBetweenNightStepsWait
    /// from it divided by the speed multiplier, e.g. 0.8 / 2 = 0.4 s.
    /// </summary>
    protected const float _inBetweenNightStepsDelay = 0.8f;
    protected WaitForSeconds _inBetweenNightStepsWait;

    private bool _isInLightSpeedMode;

    /// <summary>
    /// Filled in PrepareCampForNight and cleared in PrepareCampForDay. Both refresh helpers return
    /// without doing anything while it is null, that is, outside the night.
    /// </summary>
    protected ARH_Slot_NightFireCamp[] _nightActiveArhs = null;

    #endregion
    #region Getters/Setters

    /// <summary>
    /// Besides storing the value, the setter refreshes the label, the tribute time remaining and
    /// the battle difficulty. Difficulty is floor(day × multiplier), e.g. day 7 with multiplier 1.5
    /// gives floor(10.5) = 10. The multiplier starts at 1 and is passed by ref, so if the modifier
    /// call leaves it alone, difficulty equals the day number.
    /// </summary>
    public int _DayNumber {
        get { return _dayNumber; }
        protected set {
            _dayNumber = value;
            DayNumberLabel.text = _dayNumber.ToString();
            _TributeManager.RefreshTimeRemaining();

            // Refresh battles difficulty
            float battlesDifficultyMult = 1f;
            Logic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.BattlesDifficultyMultiplier,
                                                                 ref battlesDifficultyMult);
            BattleLauncher.Get().BattleDifficulty = Mathf.FloorToInt(_dayNumber * battlesDifficultyMult);
        }
    }

    /// <summary>
    /// The setter only updates labels: index 0 shows "1/2", any other index shows "2/2", and the
    /// name is localized from the key "DayTime_" plus the index. Sky and LUT visuals change only
    /// when a caller also runs ApplyTimeOfDayChanges.
    /// </summary>
    public int _TimeOfDay {
        get { return _timeOfDay; }
        protected set {
            _timeOfDay = value;
            if (_timeOfDay == 0) {
                TimeOfDayAsIntLabel.text = "1/2";
            } else {
                TimeOfDayAsIntLabel.text = "2/2";
            }
            TimeOfDayLabel.text = Localization.Get(string.Format("DayTime_{0}", _timeOfDay));
        }
    }

    /// <summary>
    /// Index 3 is night. 0, 1 and 2 are morning, mid day and evening in the properties below.
    /// </summary>
    public bool _IsNight { get { return _TimeOfDay == 3; } }

    public bool _IsMorning { get { return _TimeOfDay == 0; } }
    public bool _IsMidDay { get { return _TimeOfDay == 1; } }
    public bool _IsEvening { get { return _TimeOfDay == 2; } }

    /// <summary>
    /// Mathf.Repeat wraps the index: 1 gives 2, 3 (night) gives 0, and the unset -1 gives 0.
    /// </summary>
    public int _NextTimeOfDay { get { return Mathf.FloorToInt(Mathf.Repeat(_TimeOfDay + 1, DAYTIME_DIVISION)); } }

    public bool _AdvancingTime { get; protected set; }
    public bool _ExecutingCampActions { get { return Logic.Get().CampRoom._ExecutingCampActions; } }
    /// <summary>
    /// Null outside AdvanceTime. During the night it is the night fire camp entity; otherwise it is
    /// whatever the camp room reports as acting.
    /// </summary>
    public CampEntity _CurrentlyActingCampEntity {
        get {
            return !_AdvancingTime ? null : _IsNight ? Logic.Get().GetCampEntity("NightFireCamp") :
                                                       Logic.Get().CampRoom._CurrentlyActingCampEntity;
        }
    }
    /// <summary>
    /// Starts at the lower bound, grows by 0.02 per day, and is clamped to both bounds. For
    /// example, with bounds (0.1, 0.3), day 5 gives 0.2 and day 15 gives 0.4, clamped to 0.3.
    /// </summary>
    public float _CampEntityConditionDecreasePerActor {
        get {
			return Mathf.Clamp(
                DataLookup.__CAMPENTITY_CONDITION_DECREASE_PER_USE_BOUNDARIES.x + _DayNumber * 0.02f,
                DataLookup.__CAMPENTITY_CONDITION_DECREASE_PER_USE_BOUNDARIES.x,
                DataLookup.__CAMPENTITY_CONDITION_DECREASE_PER_USE_BOUNDARIES.y
            );
        }
    }

    /// <summary>
    /// Relies on Awake having built the dictionary. After that the "Fatigue" key always exists, so
    /// only a null list is guarded, and that case returns the helper's error vector.
    /// </summary>
    public Vector2 _NightFatigueDecrease {
        get {
            if (_NightStateEffectLists["Fatigue"] == null) {
                return TPHelpers.__VECTOR2_ERROR;
            }
            return TPHelpers.EnsureVectorIsPositiveAndMinMax(_NightStateEffectLists["Fatigue"].GetEstimatedResults());
        }
    }

    public Dictionary<string, DataUsableItemEffectList> _NightStateEffectLists { get; private set; }
    public DataUsableItemEffectList _FireOverNightEffectList { get; protected set; }
    public LutMaskGenerator _MaskGenerator { get { return _maskGenerator; } }
    public WeatherManager _WeatherManager { get { return _weatherManager; } }
    public TributeManager _TributeManager { get { return _tributeManager; } }

    /// <summary>
    /// Fast-forward ("light speed") mode selects the settings' maximum multiplier instead of the
    /// player's chosen one.
    /// </summary>
    public float _SequenceSpeedMult {
        get { 
            return _isInLightSpeedMode ? SettingsManager.Get()._SequenceSpeedMultMax : SettingsManager.Get()._SequenceSpeedMult;
        }
    }

    public float _SequenceScrollDuration { get { return _scrollDuration / _SequenceSpeedMult; } }
    public float _SequenceBlurDuration { get { return _blurDuration / _SequenceSpeedMult; } }
    public float _SequenceWaitDuration { get { return _waitDuration / _SequenceSpeedMult; } }

    /// <summary>
    /// The three transition totals are combinations of the scaled durations. With scroll 0.1, blur
    /// 1 and wait 1 at multiplier 2: first = 0.5 + 0.5 = 1.0, without scroll = 2 × 0.5 + 0.5 = 1.5,
    /// total = 0.05 + 1.5 = 1.55.
    /// </summary>
    public float _FirstTransitionDuration { get { return _SequenceBlurDuration + _SequenceWaitDuration; } }
    public float _TransitionDurationWithoutScroll { get { return 2 * _SequenceBlurDuration + _SequenceWaitDuration; } }
    public float _TotalTransitionDuration { get { return _SequenceScrollDuration + _TransitionDurationWithoutScroll; } }

    #endregion
    #region Events

    /// <summary>
    /// Each event is created lazily on first access, so listeners can subscribe before Awake. A
    /// non-instant AdvanceTime invokes this one with true at its start and false at its end.
    /// </summary>
    public BoolEvent _OnAdvanceTime {
        get { return _onAdvanceTime = _onAdvanceTime ?? new BoolEvent(); }
    }

    public UnityEvent _OnDayStarted {
        get { return _onDayStarted = _onDayStarted ?? new UnityEvent(); }
    }

    public UnityEvent _OnFinishedAutoExploringRooms {
        get { return _onFinishedAutoExploringRooms = _onFinishedAutoExploringRooms ?? new UnityEvent(); }
    }

    public UnityEvent _OnNightStarted {
        get { return _onNightStarted = _onNightStarted ?? new UnityEvent(); }
    }

    public DayTimeEvent _OnDayTimeChanged {
        get { return _onDayTimeChanged = _onDayTimeChanged ?? new DayTimeEvent(); }
    }

    private BoolEvent _onAdvanceTime;
    private UnityEvent _onDayStarted;
    private UnityEvent _onFinishedAutoExploringRooms;
    private UnityEvent _onNightStarted;
    private DayTimeEvent _onDayTimeChanged;

    #endregion
    #region Debug

    /// <summary>
    /// Inspector debug settings. skipNight bypasses every night step in EndDay, TimeOfDay feeds
    /// SetTimeOfDayDbg, and weather feeds SetWeatherDbg.
    /// </summary>
    public DayManagerDebug CustomDebug;

    [Serializable]
    public class DayManagerDebug {
        public bool skipNight = false;

        [Tooltip("0 = Morning\n1 = Afternoon\n2 = Evening")]
        public int TimeOfDay = 0;
        public E_Weather weather;

        public DayManagerDebug() { }
    }

    #endregion

    #region Monobehaviour

    /// <summary>
    /// Builds the explored-room list and the night effect lists, locates and activates the mask
    /// generator, and subscribes to language changes and fast-forward changes.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        RoomsExploredDuringThisSequence = new List<Room>();

        // Init night effect lists
        _NightStateEffectLists = new Dictionary<string, DataUsableItemEffectList>() {
            { "Hunger", DataLookup.GetEffectsList(_nightHungerEffectListID) },
            { "Fatigue", DataLookup.GetEffectsList(_nightFatigueEffectListID) },
            { "Depression", DataLookup.GetEffectsList(_nightDepressionEffectListID) },
        };

        // Init fire over night effect list
        _FireOverNightEffectList = DataLookup.GetEffectsList(_fireOverNightEffectId);

        // Init mask generator
        if (_maskGenerator == null) {
            // When no generator is assigned, it is searched for under the camera filter's
            // hierarchy.
            _maskGenerator = DayTimeCamFilter.GetComponentInChildren<LutMaskGenerator>();
            if (_maskGenerator == null) {
                TPDebug.LogError("LutMaskGenerator not found in DayManager", this);
            }
        }
        // A generator whose object is inactive is switched on here.
        if (_maskGenerator != null && !_maskGenerator.gameObject.activeSelf) {
            _maskGenerator.gameObject.SetActive(true);
        }

        // Update on each change of language
        Localization.onLocalize += OnLocalize;

        FastForwardManager.Get()._OnFastForwardChanged.AddListener(EnableLightSpeedMode);
        // The listener only fires on later changes, so the current state is applied now. This also
        // creates _inBetweenNightStepsWait before any night step yields on it.
        EnableLightSpeedMode(FastForwardManager.Get()._FastForward);
    }

    /// <summary>
    /// The fast-forward listener is removed only when Get(true) yields a manager. The localization
    /// handler is always removed, and the tribute manager is terminated.
    /// </summary>
    protected void OnDestroy() {
        if (FastForwardManager.Get(true)) {
            FastForwardManager.Get()._OnFastForwardChanged.RemoveListener(EnableLightSpeedMode);
        }
        Localization.onLocalize -= OnLocalize;
        _tributeManager.Terminate();
    }

    #endregion
    #region Init/Load/Terminate

    /// <summary>
    /// A positive day or non-negative time already set by Load is kept. Otherwise the game starts
    /// on day 1 in the morning. Sunny weather is forced only for a game that was not loaded, and
    /// then the visuals and shelter links are applied.
    /// </summary>
    public override void Init() {
        base.Init();

        _WeatherManager.Init();
        _tributeManager.Init();

        // Init day number
        if (_DayNumber <= 0) {
            _DayNumber = 1;
        }

        // Morning
        if (_TimeOfDay < 0) {
            _TimeOfDay = 0;
        }

        // Init manager with first day weather (if it is not loaded from a previous save)
        if (!SaveManager.Get()._LoadedGame) {
            _weatherManager.Weather = E_Weather.Sun;
        }

        ApplyTimeOfDayChanges();
        InitShelterEffects();
    }

    /// <summary>
    /// Links only the fatigue and depression night lists to the "Shelter" camp entity. The hunger
    /// list is left unlinked.
    /// </summary>
    public void InitShelterEffects() {
        CampEntity shelterEntity = Logic.Get().GetCampEntity("Shelter");

        if (_NightStateEffectLists["Fatigue"] != null) {
            _NightStateEffectLists["Fatigue"].AssociatedCampEntity = shelterEntity;
        }
        if (_NightStateEffectLists["Depression"] != null) {
            _NightStateEffectLists["Depression"].AssociatedCampEntity = shelterEntity;
        }
    }

    /// <summary>
    /// Goes through the property setters, so labels and battle difficulty refresh. Sky and LUT are
    /// applied later, when Init runs ApplyTimeOfDayChanges.
    /// </summary>
    public void Load(int dayNumber, int timeOfDay) {
        _DayNumber = dayNumber;
        _TimeOfDay = timeOfDay;
    }

    #endregion
    #region AdvanceTime

    /// <summary>
    /// With instantaneous set, it skips camp actions, HUD toggling, events and night handling, and
    /// only moves the time and applies its visuals. Otherwise it runs camp actions, advances time,
    /// runs EndDay or the daytime follow-ups, then handles the dog, the demo end check and the
    /// weather popup before handing input back.
    /// </summary>
    public IEnumerator AdvanceTime(bool instantaneous = false) {
        // Do not save during advance time (or else it will save charsaving positions when we go to campfire during night)
        SaveManager.Get().BlockSave();

        // Disable ClosePopup on tutorial flag
        GameFlag flag = GameFlags.Get().GetFlag("MISC_Tutorial_ClickOnNext");
        if (flag != null && flag.value) {
            flag.value = false;
        }
        flag = GameFlags.Get().GetFlag("MISC_Tutorial_ClickOnNext2");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        // if not instantaneous, execute camp actions
        if (!instantaneous) {
            _AdvancingTime = true;
            _OnAdvanceTime.Invoke(true);

            // Disable global input
            HudDisplayManager.Get().EnableHUD(false, false);

            // _IsEvening is read before the time changes, so camp actions run when leaving morning
            // or mid day. Leaving evening goes straight to night without them.
            if (!_IsEvening) {
                yield return Logic.Get().StartCoroutine(Logic.Get().CampRoom.ExecuteCampActions());
            }
        }

        // For example, evening 2 becomes night 3, and night 3 wraps to morning 0.
        _TimeOfDay = _NextTimeOfDay;

        if (!instantaneous) {
            // Night, end the day
            if (_IsNight) {
                // A demo whose end time is night ends here, before EndDay plays the night.
                if (DemoManager.Get()._Demo && _DayNumber >= DemoManager.Get()._DemoEndDay && 
                                               DemoManager.Get()._DemoEndTimeOfDay == 3) {
                    Logic.Get().GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(_DayNumber, "Demo");
                    yield return Logic.Get().GameOver();
                    yield break;	
                }

                // EndDay plays the whole night and, through PrepareCampForDay, starts an inner
                // instantaneous AdvanceTime from 3 to 0. That inner call also blocks and unblocks
                // saving.
                yield return EndDay();
            } else {
                ApplyTimeOfDayChanges();

                if (_IsEvening) {
                    HudDisplayManager.Get().EnableCorrectHUD();
                } else if (_IsMidDay) {
                    yield return PlayMidDayDialogues(0.2f);
                }
            }
        } else {
            // The instant path still applies the sky, LUT and day-time event for the new index.
            ApplyTimeOfDayChanges();
        }

        // The direct cast and field access assume the "Dog" entity exists and is a DogCampEntity.
        DogCampEntity dogEntity = (DogCampEntity)Logic.Get().CampRoom.GetCampEntity("Dog");
        if (dogEntity._WaitingToAppear) {
            yield return dogEntity.ScrollToAndAppear(true, false);
        }

        // Disable WaitTransitionEnd on tutorial flag
        flag = GameFlags.Get().GetFlag("MISC_Tutorial_WaitTransitionEnd");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        flag = GameFlags.Get().GetFlag("MISC_Tutorial_WaitForEndOfDay");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        // Covers demo end times other than night, compared with the index just reached. The game
        // is saved before the game-over screen.
        if (DemoManager.Get()._Demo && _DayNumber >= DemoManager.Get()._DemoEndDay &&
                                                        DemoManager.Get()._DemoEndTimeOfDay == _TimeOfDay) {
            SaveManager.Get().Save(false, true);
            Logic.Get().GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(_DayNumber, "Demo");
            yield return Logic.Get().GameOver();
            yield break;
        }

        // After a night, StartDay has opened the weather popup, so input stays off until the
        // player closes it.
        yield return Logic.Get().PopupsRef.WeatherPopup.WaitForClosure();

        if (!instantaneous) {
            // Enable global input
            HudDisplayManager.Get().EnableHUD(true, false);
            _OnAdvanceTime.Invoke(false);
            _AdvancingTime = false;
        }

        SaveManager.Get().UnblockSave();
    }

    /// <summary>
    /// Saves, shows the day's weather popup, shows the newsletter popup on day 3 in convention
    /// demos, and sends an analytics event when that integration exists.
    /// </summary>
    public void StartDay() {
        SaveManager.Get().Save(!Logic.Get().IronMan, true);
        Logic.Get().PopupsRef.WeatherPopup.Display();

        if (DemoManager.Get(true) != null && DemoManager.Get()._Convention && _DayNumber == 3) {
            DemoManager.Get().DisplayNewsletterPopup();
        }

        if (UnityAnalyticsIntegration.Get(true)) {
            UnityAnalyticsIntegration.Get().SendNewDayEvent();
        }
    }

    /// <summary>
    /// Fades into the night camp, plays dialogues, then applies weather, day, water, food, trait
    /// and night effects in that order. It then fades back, prepares the day camp and either ends a
    /// demo or starts the next day.
    /// </summary>
    public IEnumerator EndDay() {

        if (_extendedDebug.Logs) {
            TPDebug.Log("__________END OF THE DAY__________", this);
        }

        GameFlag flag = GameFlags.Get().GetFlag("MISC_Tutorial_EndDay");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        NightFireCampEntity nightFireCampEntity = Logic.Get().GetCampEntity("NightFireCamp") as NightFireCampEntity;

        // Hide potential popups
        Logic.Get().HideAllPopups();

        // Music and ambience fade out together with the screen, and the camp is only rearranged
        // once the fade is done and the room has loaded.
        SoundManager.Get().StartCoroutine(SoundManager.Get().ChangeMusicSourcePlaylistWithFades(1, 1.5f, 1f, 1f));
        SoundManager.Get().TransitionToAudioMixerSnapshot("No Ambient", 1.5f);
        yield return Logic.Get().ScreenFade(false, 1.5f);
        while (!Logic.Get().RoomIsLoaded) {
            yield return null;
        }

        PrepareCampForNight(nightFireCampEntity);

        yield return Logic.Get().ScreenFade(true, 1.5f);

        // Read after the fade-in but before any night step lowers the fire. It decides the
        // achievement unlocked at the end of EndDay.
        bool nightWithoutFire = FireIntensityManager.Get().Value <= 0;

        if (!CustomDebug.skipNight) {
            {
                // Do not play normal dials if mandatory dialogues have been played
                yield return PlayNightDialogues();
            }
            EffectsLog.Get().FlushDynamicLog();

            // Display start of night camp screen
            Logic.Get().CampHudMiscRef.NightTimeArhContainer.SetActive(true);

            // A cached wait already scaled by the fast-forward multiplier.
            yield return _inBetweenNightStepsWait;

            // Fast-forward changes are allowed during the automatic effect steps and locked during
            // the two sharing popups. ShareTheFood also locks them at its end, before they are
            // allowed again below.
            FastForwardManager.Get().AllowChange = true;

            yield return ApplyWeatherEffects(nightFireCampEntity);
            yield return ApplyDayEffects();

            FastForwardManager.Get().AllowChange = false;
            {
                yield return ShareTheWater();
                yield return ShareTheFood();
            }
            FastForwardManager.Get().AllowChange = true;

            yield return ApplyTraitEffects();
            yield return ApplyNightEffects(nightFireCampEntity);

            // Hide current night step title
            yield return DisplayNightTimeStepTitle(null);
        }

        // Fade out
        if (!DemoManager.Get()._Demo || _DayNumber < DemoManager.Get()._DemoEndDay - 1 || DemoManager.Get()._DemoEndTimeOfDay != 0) {
            // Skipped only in a demo ending at morning, from the day before the end day on. For
            // example, with end day 5, the night of day 4 keeps the night music.
            SoundManager.Get().StartCoroutine(SoundManager.Get().ChangeMusicSourcePlaylistWithFades(0, 1.5f, 1f, 1f));
        }
        SoundManager.Get().TransitionToAudioMixerSnapshot("No Ambient", 1.5f);
        yield return Logic.Get().ScreenFade(false, 1.5f);

        // PrepareCampForDay increments the day, so every check below sees the new day number.
        PrepareCampForDay();

        // Re-init levels on endless mode
        if (Logic.Get()._EndlessMode && ((_DayNumber - 1) % DataLookup.__LEVELRESET_INTERVAL) == 0) {
            // Runs after the increment. With an interval of 5, it fires when the new day is 6, 11,
            // 16 and so on.
            yield return LevelData.Get().ResetEmptyRooms(Logic.Get()._LevelFile);
        }

        if (!DemoManager.Get()._Demo || _DayNumber < DemoManager.Get()._DemoEndDay - 1 || DemoManager.Get()._DemoEndTimeOfDay != 0) {
            // Uses the same demo condition as the music switch above, so the ending demo stays
            // faded out.
            yield return Logic.Get().ScreenFade(true, 1.5f);
        }

        // Unlocked when the fire was already out at the start of the night.
        if (SteamStatsAndAchievements.Get(true) && nightWithoutFire) {
            SteamStatsAndAchievements.Get().UnlockAchievement("Fails_03");
        }

        // A demo ending at morning ends here, once the new day reaches the end day.
        if (DemoManager.Get()._Demo && _DayNumber >= DemoManager.Get()._DemoEndDay && DemoManager.Get()._DemoEndTimeOfDay == 0) {
            SaveManager.Get().Save(false, true);
            Logic.Get().GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(_DayNumber, "Demo");
            yield return Logic.Get().GameOver();
            yield break;
        }

        StartDay();
    }

    /// <summary>
    /// Returns at once when no rooms were explored. Otherwise it gives input back to the HUD and
    /// clears _AdvancingTime while the player is sent to the first room. It waits until the camp
    /// room is current again, then restores the advancing state.
    /// </summary>
    public IEnumerator AutoVisitRoomsJustExplored() {
        if (RoomsExploredDuringThisSequence.Count == 0) {
            yield break;
        }

        yield return new WaitForSeconds(0.5f);

        // Reassign input to hud
        HudDisplayManager.Get().EnableHUD(true, false);
        _AdvancingTime = false;

        AutoVisitNextRoomInList();
        yield return new WaitUntil(() => Logic.Get()._CurrentRoomIsCampRoom);

        yield return new WaitForSeconds(.5f);

        _AdvancingTime = true;
        HudDisplayManager.Get().EnableHUD(false, false);
    }

    /// <summary>
    /// Does nothing on an empty list or a null first entry. GoToRoom takes the room by ref, and
    /// whatever it leaves in r is written back into the list.
    /// </summary>
    public void AutoVisitNextRoomInList() {
        if (RoomsExploredDuringThisSequence.Count == 0 || RoomsExploredDuringThisSequence[0] == null) {
            return;
        }
        Room r = RoomsExploredDuringThisSequence[0];
        LevelData.Get().GoToRoom(ref r);
        RoomsExploredDuringThisSequence[0] = r;
    }

    /// <summary>
    /// The finished event fires only when this call actually removed a room and the list is now
    /// empty.
    /// </summary>
    public void RemoveRoomIfInMyList(Room room) {
        if (RoomsExploredDuringThisSequence.Remove(room)) {
            if (RoomsExploredDuringThisSequence.Count == 0) {
                _OnFinishedAutoExploringRooms.Invoke();
            }
        }
    }

    /// <summary>
    /// Switches the ambience to the night clips for the current weather and shows the night screen.
    /// It moves characters to the fire camp, caches the night slot components, lights the fire and
    /// binds its intensity event, moves the camera, hides daytime visuals and sets up the night HUD
    /// before notifying listeners.
    /// </summary>
    private void PrepareCampForNight(NightFireCampEntity nightFireCampEntity) {
        // Change ambient audio clips
        Logic.Get().CampRoom.ChangeRoomTypeAmbientSfx(_nightRoomTypeAmbientClip);
        Logic.Get().CampRoom.ChangeWeatherAmbientSfx(_nightWeatherAmbientClips[(int) _WeatherManager.Weather]);
        SoundManager.Get().TransitionToAudioMixerSnapshot("Normal", 1f);

        // Enable NightDisplay
        Logic.Get().CampRoom._NightTimeScreenTr.gameObject.SetActive(true);

        CharactersManager.Get().BackupAllSlotsAndGoToFireCamp(false);

        // Init night active components
        _nightActiveArhs = Logic.Get().CampHudMiscRef.NightTimeArhContainer.GetComponentsInChildren<ARH_Slot_NightFireCamp>();

        // Put fire camp to night state
        nightFireCampEntity.StartLightEffect();
        nightFireCampEntity.SetFireIntensityChangedEvent(FireIntensityManager.Get()._OnFireIntensityChanged);

        // Put cam inplace
        ParallaxScrollingCam.Get().GoToPosition(Logic.Get().CampRoom._NightTimeScreenTr.position);

        if (_daytimeAmbientVisualsContainer != null) {
            _daytimeAmbientVisualsContainer.SetActive(false);
        }

        HudDisplayManager.Get().SetupNightHUD(true);

        _OnNightStarted.Invoke();
    }

    /// <summary>
    /// Mandatory dialogues are all played, front to back, and removed from the list as they finish.
    /// One normal dialogue follows only if there were fewer mandatory ones than the nightly
    /// maximum; for example, with a maximum of 2, one mandatory dialogue still allows a normal one.
    /// A null list allows it too.
    /// </summary>
    private IEnumerator PlayNightDialogues(float delayBetweenDials = 0.8f) {
        WaitForSeconds delay = new WaitForSeconds(delayBetweenDials);

        List<DataNightDialogue> mandatoryDials = DataNightDialogues.GetMandatoryDialoguesForThisNight();
        bool normalDialCanBePlayed = true;
        if (mandatoryDials != null) {
            normalDialCanBePlayed = mandatoryDials.Count < DataNightDialogues.__MaxNightDialogues;
            while (mandatoryDials.Count > 0) {
                yield return delay;
                yield return mandatoryDials[0].Play();
                mandatoryDials.RemoveAt(0);
            }
        }
        if (!normalDialCanBePlayed) {
            yield break;
        }

        // And one random night dialog (and optional for tuto)
        DataNightDialogue normalDial = DataNightDialogues.GetOneNormalDialogueForThisNight();
        if (normalDial != null) {
            yield return delay;
            yield return normalDial.Play();
        }
    }

    /// <summary>
    /// Same rule as the night version, but an animosity dialogue can play only when no mandatory
    /// dialogue did, and it then rules out the normal one. The animosity queue is updated in every
    /// case.
    /// </summary>
    private IEnumerator PlayMidDayDialogues(float delayBetweenDials = 0.8f) {
        WaitForSeconds delay = new WaitForSeconds(delayBetweenDials);

        List<DataNightDialogue> mandatoryDials = DataNightDialogues.GetMandatoryDialoguesForThisMidDay();
        bool normalDialCanBePlayed = true;
        if (mandatoryDials != null && mandatoryDials.Count > 0) {
            normalDialCanBePlayed = mandatoryDials.Count < DataNightDialogues.__MaxMidDayDialogues;
            while (mandatoryDials.Count > 0) {
                yield return delay;
                yield return mandatoryDials[0].Play();
                mandatoryDials.RemoveAt(0);
            }
        }
        // Play Animosity dial, unless a dial has just been played
        else if (Logic.Get()._Animosity._IsAnAnimosityDialWaitingToBePlayed) {
            yield return Logic.Get()._Animosity.TryPlayAnimosityDialogue();
            normalDialCanBePlayed = false;
        }
        Logic.Get()._Animosity.UpdateAnimosityDialoguesQueue();
        if (!normalDialCanBePlayed) {
            yield break;
        }

        // And one random mid-day dialog
        DataNightDialogue normalDial = DataNightDialogues.GetOneNormalDialogueForThisMidDay();
        if (normalDial != null) {
            yield return delay;
            yield return normalDial.Play();
        }
    }

    /// <summary>
    /// Sunny weather skips the whole step, title included. The fire's intensity event is detached
    /// before the fire decrease so that DisplayDleAndTweenLight can drive the light from the log.
    /// </summary>
    private IEnumerator ApplyWeatherEffects(NightFireCampEntity nightFireCampEntity) {
        if (_extendedDebug.Logs) {
            TPDebug.Log("__ Applying weather effects ___", this);
        }

        if (_weatherManager.Weather == E_Weather.Sun) {
            yield break;
        }

        yield return DisplayNightTimeStepTitle("Night_WeatherEffects");

        _weatherManager.ApplyFatigueEffects();
        yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);

        _weatherManager.ApplyDepressionEffects();
        yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);

        nightFireCampEntity.SetFireIntensityChangedEvent(null);
        _weatherManager.ApplyFireDecreaseOverNight();
        yield return DisplayDleAndTweenLight(nightFireCampEntity);
    }

    /// <summary>
    /// Runs the hunger list on all characters and shows its log. It then applies thirst to living
    /// characters only, refreshes every thirst display with durations scaled by the log speed, and
    /// waits frame by frame until none is still tweening.
    /// </summary>
    private IEnumerator ApplyDayEffects() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("___ Applying day effects ___", this);
        }

        List<CharacterEntity> characters = CharactersManager.Get()._Characters;
        yield return DisplayNightTimeStepTitle("Night_DayEffects");

        if (_NightStateEffectLists["Hunger"] != null) {
            _NightStateEffectLists["Hunger"].Execute(characters);
        }
        yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);

        foreach (CharacterEntity character in characters) {
            if (character != null && !character._IsDead) {
                character.ApplyNightThirstEffects();
            }
        }
        ThirstDisplay[] thirstDisplays = Logic.Get().CampHudMiscRef.NightTimeArhContainer.GetComponentsInChildren<ThirstDisplay>();
        float speedMult = EffectsLog.Get()._DLE_SpeedMult;
        foreach (ThirstDisplay thirstDisplay in thirstDisplays) {
            thirstDisplay.Refresh(_nightThirstChangeDuration / speedMult, _waitAfterNightThirstChange / speedMult);
        }

        // There is no timeout: the loop ends only when every display reports it is not tweening.
        while (true) {
            bool tweening = false;
            foreach (ThirstDisplay thirstDisplay in thirstDisplays) {
                tweening |= thirstDisplay._Tweening;
            }
            if (!tweening) {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Its title uses a fixed 0.25 s pause instead of the default wait. The popup is shown before
    /// the tutorial flag is cleared, and the step ends when the popup closes.
    /// </summary>
    private IEnumerator ShareTheWater() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("___ Share the water ___", this);
        }

        yield return DisplayNightTimeStepTitle("ShareTheWater", 0.25f);

        Logic.Get().PopupsRef.ShareTheWaterPopup.Display();
        GameFlag flag = GameFlags.Get().GetFlag("MISC_Tutorial_WaitForShareTheWaterPopup");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        yield return Logic.Get().PopupsRef.ShareTheWaterPopup.WaitForClosure();
    }

    /// <summary>
    /// Slot previews switch to food-sharing mode while the popup is open. They switch back only
    /// after the effects log has finished showing the sharing results.
    /// </summary>
    private IEnumerator ShareTheFood() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("___ Share the food ___", this);
        }

        yield return DisplayNightTimeStepTitle("ShareTheFood");

        Logic.Get().PopupsRef.ShareTheFoodPopup.Display();
        RefreshARHsStatesImpactForFoodSharing(true);
        GameFlag flag = GameFlags.Get().GetFlag("MISC_Tutorial_WaitForShareTheFoodPopup");
        if (flag != null && flag.value) {
            flag.value = false;
        }

        yield return Logic.Get().PopupsRef.ShareTheFoodPopup.WaitForClosure();

        // Refresh states impact after food share
        yield return EffectsLog.Get().WaitUntilDisplayFinished();
        FastForwardManager.Get().AllowChange = false;
        RefreshARHsStatesImpactForFoodSharing(false);
    }

    /// <summary>
    /// Applies trait-driven state changes for five states in a fixed order. Then, for each filled
    /// fire camp slot, it updates the character's traits, runs the weather disease list on that
    /// character alone and shows any resulting logs.
    /// </summary>
    private IEnumerator ApplyTraitEffects() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("___ Applying traits effects ___", this);
        }

        NightFireCampEntity nightFireCamp = (NightFireCampEntity)Logic.Get().CampRoom.GetCampEntity("NightFireCamp");

        // Traits night state changes
        yield return ApplyTraitsNightStateChange("Fatigue");
        yield return ApplyTraitsNightStateChange("Hunger");
        yield return ApplyTraitsNightStateChange("Sickness");
        yield return ApplyTraitsNightStateChange("Injury");
        yield return ApplyTraitsNightStateChange("Depression");

        // Traits evolution
        DataUsableItemEffectList effectList = _weatherManager.GetDiseaseEffectList();
        if (_extendedDebug.Logs) {
            TPDebug.Log("___ Managing traits evolution ___", this);
        }
        foreach (CampEntitySlot slot in nightFireCamp._Slots) {
            if (slot != null && slot._RealAssignedCharacter != null) {

                // Add / Remove traits
                if (slot._RealAssignedCharacter._TraitsManager.UpdateTraits()) {
                    if (_extendedDebug.Logs) {
                        TPDebug.Log("--Traits list has changed (can be added or removed trait(s))", slot._RealAssignedCharacter);
                    }
                    // Asking for the same title again returns at once, because
                    // DisplayNightTimeStepTitle compares with the text already shown.
                    yield return DisplayNightTimeStepTitle(locId: "Night_TraitsEffects");
                }

                if (effectList != null) {
                    if (_extendedDebug.Logs) {
                        TPDebug.Log("--Check for overnight diseases", slot._RealAssignedCharacter);
                    }
                    effectList.Execute(new List<CharacterEntity>() { slot._RealAssignedCharacter });
                }

                // Display results
                if (EffectsLog.Get()._HasLogs) {
                    yield return DisplayNightTimeStepTitle(locId: "Night_TraitsEffects");
                    yield return EffectsLog.Get().DisplayCurrentDynamicLog(false);
                }
            }
        }
    }

    /// <summary>
    /// Uses two passes so that every character's change lands in one effect log entry. The first
    /// pass rolls a change per filled slot; the second walks the slots again with a separate
    /// counter. For example, slots [A, null, B] give changes [a, b], applied to A through iChar 0
    /// and to B through iChar 1. Both passes must see the same slots filled.
    /// </summary>
    private IEnumerator ApplyTraitsNightStateChange(string stateID) {
        NightFireCampEntity nightFireCamp = (NightFireCampEntity)Logic.Get().CampRoom.GetCampEntity("NightFireCamp");

        // First, gain / lose the state for all of the characters (if there's any) // Needed so that the thresholds changes (see below) are added in one effect of the effect log
        List<float> stateChanges = new List<float>();
        bool stateChangeHappened = false;
        foreach (CampEntitySlot slot in nightFireCamp._Slots) {
            if (slot != null && slot._RealAssignedCharacter != null) {
                Vector2 range = slot._RealAssignedCharacter._TraitsManager.GetNightStateChange(stateID);
                stateChanges.Add(RandomManager.Random(range.x, range.y));
                // Only a nonzero roll marks a change. If every roll is zero, no title is shown and
                // nothing is applied.
                stateChangeHappened |= stateChanges[stateChanges.Count - 1] != 0f;
            }
        }

        // Execute state changes and print describing effect log
        if (stateChangeHappened) {
            yield return DisplayNightTimeStepTitle(locId: "Night_TraitsEffects");
            for (int j = 0, iChar = 0; j < nightFireCamp._Slots.Count; ++j) {
                if (nightFireCamp._Slots[j] != null && nightFireCamp._Slots[j]._RealAssignedCharacter != null) {
                    nightFireCamp._Slots[j]._RealAssignedCharacter.AddToStateValueFromId(stateID, stateChanges[iChar]);
                    ++iChar;
                }
            }
            yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);
        }
    }

    /// <summary>
    /// Runs fatigue, then depression, then dog effects, then the fire decrease, then the building
    /// updates. It then shows the rotten food popup when needed, and finally updates the condition
    /// and attrition of each active camp entity.
    /// </summary>
    private IEnumerator ApplyNightEffects(NightFireCampEntity nightFireCampEntity) {
        if (_extendedDebug.Logs) {
            TPDebug.Log("___Start applying night effects___", this);
        }

        List<CharacterEntity> characters = CharactersManager.Get()._Characters;

        yield return DisplayNightTimeStepTitle("Night_NightEffects");
        // Fatigue
        if (_NightStateEffectLists["Fatigue"] != null) {
            _NightStateEffectLists["Fatigue"].Execute(characters);
        }
        yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);

        // State decrease
        if (_NightStateEffectLists["Depression"] != null) {
            _NightStateEffectLists["Depression"].Execute(characters);
        }
        yield return EffectsLog.Get().DisplayCurrentDynamicLog(true, DleHideDelay);

        // Dog effects (loyalty, end night state, dig hole)
        if (DogManager.Get().IsDogInCamp) {
            yield return DogManager.Get().ExecuteNightEffects();
        }

        // Fire
        if (_FireOverNightEffectList != null) {
            // Same detach, apply and reattach pattern as the weather fire step.
            nightFireCampEntity.SetFireIntensityChangedEvent(null);
            _FireOverNightEffectList.Execute();
            yield return DisplayDleAndTweenLight(nightFireCampEntity);
        }
        else {
            TPDebug.LogError("_FireOverNightEffectList is null");
        }

        // Traps
        CampEntity campEntity = null;
        campEntity = Logic.Get().GetCampEntity("Hunting");
        if (campEntity != null && campEntity._IsBuilt) {
            Logic.Get().PopupsRef.HuntingPopup.TrapsLiveTheirOwnLife();
        }
        // MeatDryer
        campEntity = Logic.Get().GetCampEntity("MeatDryer");
        if (campEntity != null && campEntity._IsBuilt) {
            Logic.Get().PopupsRef.DryerPopup.SlotsLiveTheirOwnLife();
        }
        // Crops
        campEntity = Logic.Get().GetCampEntity("Crops");
        if (campEntity != null && campEntity._IsBuilt) {
            Logic.Get().PopupsRef.GardenPopup.ApplyNightEffects();
        }
        // Pens
        campEntity = Logic.Get().GetCampEntity("Pens");
        if (campEntity != null && campEntity._IsBuilt) {
            Logic.Get().PopupsRef.PensPopup.ApplyNightEffects();
        }

        // Rotten food piles
        FastForwardManager.Get().AllowChange = false;
        // Fast-forward changes were locked on the line above. The popup is shown and awaited only
        // when ComputeRottenFood returns true.
        RottenFoodPopup rottenFoodPopup = Logic.Get().PopupsRef.RottenFoodPopup;
        if (rottenFoodPopup.ComputeRottenFood()) {
            rottenFoodPopup.Display();
            yield return rottenFoodPopup.WaitForClosure();
        }

        // Follows the camp room's execution order and skips null entries and inactive objects.
        CampEntity[] campEntities = Logic.Get().CampRoom.CampEntitiesExecutionOrder;

        // Update CampEntities condition and attrition 
        for (int i = 0; i < campEntities.Length; ++i) {
            if (campEntities[i] != null && campEntities[i].gameObject.activeInHierarchy) {
                campEntities[i].ApplyNightConditionChange();
                campEntities[i].ApplyNightAttritionChange();
            }
        }
    }

    /// <summary>
    /// Reverses the night setup. The weather is recomputed before the inner AdvanceTime, so the new
    /// sky and LUT use the new weather.
    /// </summary>
    private void PrepareCampForDay() {
        Logic.Get().CampRoom.ChangeRoomTypeAmbientSfx(null);
        Logic.Get().CampRoom.ChangeWeatherAmbientSfx(null);

        if (!DemoManager.Get()._Demo || _DayNumber < DemoManager.Get()._DemoEndDay - 1 || DemoManager.Get()._DemoEndTimeOfDay != 0) {
            SoundManager.Get().TransitionToAudioMixerSnapshot("Normal", 1f);
        }

        NightFireCampEntity fireCamp = Logic.Get().GetCampEntity("NightFireCamp") as NightFireCampEntity;
        if (fireCamp != null) {
            fireCamp.StopLightEffect();
        }

        // Called with true here and with false in PrepareCampForNight.
        CharactersManager.Get().BackupAllSlotsAndGoToFireCamp(true);
        _nightActiveArhs = null;

        if (_daytimeAmbientVisualsContainer != null) {
            _daytimeAmbientVisualsContainer.SetActive(true);
        }
        ParallaxScrollingCam.Get().Reinit();

        Logic.Get().CampHudMiscRef.NightTimeArhContainer.SetActive(false);
        Logic.Get().CampRoom._NightTimeScreenTr.gameObject.SetActive(false);

        HudDisplayManager.Get().SetupNightHUD(false);

        // Refresh weather
        _weatherManager.ComputeDayWeather();
        // StartCoroutine runs AdvanceTime up to its first yield before returning, so time is set
        // to 0 and visuals are applied while the day number is still the old one.
        base.StartCoroutine(AdvanceTime(true));

        _DayNumber += 1;
        _OnDayStarted.Invoke();
    }

    /// <summary>
    /// Starts the log display as a separate coroutine. While a DLE plays, the fire's intensity
    /// event follows the log's tweened value until the display finishes. The fire manager's event
    /// is reattached in every case.
    /// </summary>
    private IEnumerator DisplayDleAndTweenLight(NightFireCampEntity nightFireCampEntity) {
        base.StartCoroutine(EffectsLog.Get().DisplayCurrentDynamicLog(false));
        if (EffectsLog.Get()._IsPlayingDLE) {
            nightFireCampEntity.SetFireIntensityChangedEvent(EffectsLog.Get()._CurrentDLE._TweenedValueChanged);
            yield return EffectsLog.Get().WaitUntilDisplayFinished();
        }
        nightFireCampEntity.SetFireIntensityChangedEvent(FireIntensityManager.Get()._OnFireIntensityChanged);
    }

    #endregion

    /// <summary>
    /// Stores the mode, then re-scales both the title animation speed and the cached wait between
    /// night steps.
    /// </summary>
    protected void EnableLightSpeedMode(bool enable) {
        _isInLightSpeedMode = enable;
        _NightTimePhasesTitleAnim.SetSpeed(_SequenceSpeedMult);
        _inBetweenNightStepsWait = new WaitForSeconds(_inBetweenNightStepsDelay / _SequenceSpeedMult);
    }

    /// <summary>
    /// Completes any running tween first, so its end value is applied before a new one starts. The
    /// tween is relative: a blend of 0.5 with an offset of 0.25 reaches 0.75 over the duration. It
    /// returns immediately, so callers don't wait for the tween.
    /// </summary>
    public IEnumerator AdvanceTimeVisuals(float offset, float duration) {
        if (_dayTimeVisualsTweener != null) {
            _dayTimeVisualsTweener.Complete();
        }
        _dayTimeVisualsTweener = DOTween.To(() => DayTimeBlendValue, v => DayTimeBlendValue = v, offset, duration)
                                        .SetEase(Ease.Linear)
                                        .SetRelative()
                                        .SetId("DayTimeVisuals");
        yield break;
    }

    #region Weather

    /// <summary>
    /// Resets the blend to 0 so the current time shows fully. It then picks the sky and LUT pair
    /// for the current and next time and notifies listeners with the new index.
    /// </summary>
    public void ApplyTimeOfDayChanges() {
        if (_extendedDebug.Logs) {
            Debug.Log(string.Format("_TimeOfDay changed, applying resulting effects."), this);
        }

        DayTimeBlendValue = 0f;
        ApplyDayTimeSkyVisuals();
        ApplyDayTimeLUT();
        _OnDayTimeChanged.Invoke(_TimeOfDay);
    }

    /// <summary>
    /// The base sprite shows the current time and the blend sprite the next one; the blend is done
    /// by fading the base sprite's alpha.
    /// </summary>
    public void ApplyDayTimeSkyVisuals() {
        SkyRenderer.sprite = Logic.Get().CurrentRoom.GetSkyForWeatherAndDayTime(_weatherManager.Weather, _TimeOfDay);
        SkyBlendRenderer.sprite = Logic.Get().CurrentRoom.GetSkyForWeatherAndDayTime(_weatherManager.Weather, _NextTimeOfDay);
    }

    public void ApplyDayTimeLUT() {
        DayTimeCamFilter.LutTexture = Logic.Get().CurrentRoom.GetLutForWeatherAndDayTime(_weatherManager.Weather, _TimeOfDay);
        DayTimeCamFilter.LutBlendTexture = Logic.Get().CurrentRoom.GetLutForWeatherAndDayTime(_weatherManager.Weather, _NextTimeOfDay);
        DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
    }

    /// <summary>
    /// One setter drives both the camera filter blend and the sky fade. 0 shows the current time
    /// and 1 the next.
    /// </summary>
    public float DayTimeBlendValue {
        get { return _dayTimeBlendValue; }
        set {
            _dayTimeBlendValue = value;
            DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
            SkyBlendAmount = _dayTimeBlendValue;
        }
    }

    /// <summary>
    /// Alpha is clamp01(1 - value), e.g. a value of 0.3 gives alpha 0.7, which reads back as 0.3.
    /// Values above 1 read back as 1.
    /// </summary>
    public float SkyBlendAmount {
        get { return 1f - SkyRenderer.color.a; }
        protected set { SkyRenderer.color = new Color(SkyRenderer.color.r, SkyRenderer.color.g, SkyRenderer.color.b, Mathf.Clamp01(1f - value)); }
    }

    /// <summary>
    /// Localizes a non-empty id and returns at once if that text is already shown. Otherwise it
    /// hides any displayed title after the step wait, then shows the new one and refreshes slot
    /// previews. A null or empty id only hides. A negative delay uses the default wait, 0 adds
    /// none, and a positive value waits that many seconds.
    /// </summary>
    public IEnumerator DisplayNightTimeStepTitle(string locId, float overridePostAppearDelay = -1) {
        // If new locId, update text
        if (!string.IsNullOrEmpty(locId)) {
            locId = Localization.Get(locId);
        }
        if (locId == _nightTimeStepsTitle.text) {
            yield break;
        }

        // Hide old one
        if (_NightTimePhasesTitleAnim._IsDisplayed) {
            yield return _inBetweenNightStepsWait;
            yield return _NightTimePhasesTitleAnim.Display(false);
        }
        _nightTimeStepsTitle.text = locId;

        // And display new one
        if (!string.IsNullOrEmpty(locId)) {
            RefreshARHsStatesImpact();
            yield return _NightTimePhasesTitleAnim.Display(true);
            if (overridePostAppearDelay < 0f) {
                yield return _inBetweenNightStepsWait;
            } else if (overridePostAppearDelay > 0f) {
                yield return new WaitForSeconds(overridePostAppearDelay);
            }
        }
    }

    public Sprite _SkySprite {
        get { return SkyRenderer.sprite; }
    }

    public Texture _LutTexture {
        get { return DayTimeCamFilter.LutTexture; }
    }

    /// <summary>
    /// Does nothing outside the night, when no slot components are cached.
    /// </summary>
    private void RefreshARHsStatesImpact() {
        if (_nightActiveArhs == null) {
            return;
        }
        foreach (ARH_Slot_NightFireCamp arh in _nightActiveArhs) {
            arh.RefreshContentStatesImpact();
        }
    }

    private void RefreshARHsStatesImpactForFoodSharing(bool enable) {
        if (_nightActiveArhs == null) {
            return;
        }
        foreach (ARH_Slot_NightFireCamp arh in _nightActiveArhs) {
            arh.RefreshContentStatesImpactForFoodSharing(enable);
        }
    }

    #endregion

    #region EditorCallbacks

    // Called by sequence effect event
    public void AdvanceTimeCallback() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("__________ADVANCING TIME__________", this);
        }

        // The coroutine runs on this component, so destroying it or deactivating its GameObject
        // stops the sequence partway.
        StartCoroutine(AdvanceTime());
    }

    // Called by above tweeners listeners
    public void OnDayTimeVisualsTweenerUpdate() {
        // Pushes the stored blend to the filter and sky without changing it.
        DayTimeCamFilter.BlendAmount = _dayTimeBlendValue;
        SkyBlendAmount = _dayTimeBlendValue;
    }

    /// <summary>
    /// Reassigning through the setters redoes their localized label updates. The day setter also
    /// re-runs the tribute and difficulty refresh.
    /// </summary>
    private void OnLocalize() {
        _DayNumber = _DayNumber;
        _TimeOfDay = _TimeOfDay;
    }

    /// <summary>
    /// Forwards tooltip visibility to the weather manager.
    /// </summary>
    private void OnWeatherTooltip(bool show) {
        _weatherManager.OnTooltip(show);
    }

    #endregion

    #region Debug

    /// <summary>
    /// PageDown adds a day, W cycles the weather and X cycles the daytime slots, reapplying visuals
    /// where needed.
    /// </summary>
    protected override void DebugInputs() {
        base.DebugInputs();

        if (Input.GetKeyDown(KeyCode.PageDown)) {
            _DayNumber += 1;
        }

        // Cycle weathers
        if (Input.GetKeyDown(KeyCode.W)) {
            // Wraps past the highest weather index back to 0: with a highest index of 3, weather 3
            // gives 4 % 4 = 0.
            _weatherManager.Weather = (E_Weather) (((int) _weatherManager.Weather + 1) % (TPHelpers.HighestValueInEnumAsIndex<E_Weather>() + 1));
            ApplyTimeOfDayChanges();
        }

        // Cycle daytimes
        if (Input.GetKeyDown(KeyCode.X)) {
            if (_IsNight) {
                return;
            }
            // Cycles only 0, 1 and 2, and the key does nothing at night.
            _TimeOfDay = (_TimeOfDay + 1) % 3;
            ApplyTimeOfDayChanges();
        }
    }

    [ContextMenu("Set TimeOfDay")]
    protected void SetTimeOfDayDbg() {
        // Ignored at night, or when the requested index is above DAYTIME_DIVISION - 1, which is 3.
        if (_IsNight || CustomDebug.TimeOfDay > DAYTIME_DIVISION - 1) {
            return;
        }
        _TimeOfDay = CustomDebug.TimeOfDay;
        ApplyTimeOfDayChanges();
    }

    [ContextMenu("Set Weather")]
    protected void SetWeatherDbg() {
        _weatherManager.Weather = CustomDebug.weather;
        ApplyTimeOfDayChanges();
    }

    [ContextMenu("Next Tribute")]
    private void NextTribute() {
        // Advances the tribute manager to its next tribute.
        _tributeManager.NextTribute();
    }

    [ContextMenu("OnDayStarted Invoke")]
    private void DBG_OnDayStartedInvoke() {
        // Fires the day-started event without running any day transition.
        _OnDayStarted.Invoke();
    }

    #endregion
}
