/*
 * Models one camp structure: it holds slots that characters are dragged into, runs its
 * CampEntityAction during the day sequence, and keeps a condition and an attrition value, each
 * clamped to 0..100 and mirrored into SavedData_CampEntity. Awake creates default saved data and
 * finds the action; Init replaces that data with the loaded entry for this object's name and
 * restores values, slots, use counts and HUD bindings. When the entity is unlocked,
 * PrepareForFadeIn hides its renderers and stores their alphas. ScrollToAndAppear and FadeIn then
 * read those backups through FadeInPercentage01, and CleanAfterFadeIn releases them. A linked HUD
 * panel is refreshed through events on inventory, water, slot and condition changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CydaRex;
using UnityEngine;
using UnityEngine.Events;

public class CampEntity : Entity {

    // =============================================
    [HeaderAttribute("Visuals")]
    [SerializeField]
    protected Vector2 _hudInfoDisplayOffset = new Vector2(0f, 10f);
    /// <summary>
    /// Optional transform used as _DleTarget in place of the base target.
    /// </summary>
    [SerializeField]
    protected Transform _dleTargetOverride;
    /// <summary>
    /// Renderers that fade out while the entity fades in, and are deactivated once the fade ends.
    /// </summary>
    [SerializeField]
    protected SpriteRenderer[] _fadeTheseOutOnFadeIn;

    [HeaderAttribute("Apparition")]
    [SerializeField]
    protected bool _fadeInWhenUnlocked = true;
    /// <summary>
    /// When set, this source plays on appearance instead of the shared crafted-entity sound.
    /// </summary>
    [SerializeField]
    protected AudioSource _overrideApparitionSfx;

    [HeaderAttribute("Condition")]
    public bool UsesConditionSystem = true;
    /// <summary>
    /// Read by other code; not used inside this class.
    /// </summary>
    public string ConditionAssociatedResourceId = "Wood";
    public Vector2 ConvertResourceIntoConditionRange = new Vector2(5f, 10f);

    [HeaderAttribute("Attrition")]
    public bool UsesAttritionSystem;
    [SerializeField]
    protected Vector2 _attritionUseChangeRange;
    [SerializeField]
    protected Vector2 _attritionNightChangeRange;

    [HeaderAttribute("Relationships")]
    [SerializeField]
    protected Vector2 _cooperationOpinionOffset;
    // =============================================



    public bool _IsBuilt { get { return gameObject.activeSelf; } }

    // Meta Vars, not saved
    public bool TargetedByStorm { get; set; }
    /// <summary>
    /// Stays null when no matching HUD object is found; every HUD call below checks this first.
    /// </summary>
    protected AutoRefreshingHud_CampEntity _hudInfo;
    protected ParticleSystem[] _particles;
    protected Animator[] _animators;
    protected SpriterDotNetUnity.SpriterDotNetBehaviour[] _spriterBehaviours;
    protected Tweener _fadeInTweener;
    /// <summary>
    /// Current fade progress, kept in 0..1 by the FadeInPercentage01 setter.
    /// </summary>
    protected float _fadeInPercentage01;
    /// <summary>
    /// Original alpha of each registered SpriteRenderer, indexed the same way as the registry
    /// iterates; filled by PrepareForFadeIn and freed by CleanAfterFadeIn.
    /// </summary>
    protected float[] _alphaBckup;
    protected float[] _spriterBehavioursAlphaBckup;
    protected float[] _fadeTheseOutOnFadeInAlphaBckup;
    /// <summary>
    /// Reset at the start of GoToAndExecuteAction and set once an action or storm log has been
    /// shown.
    /// </summary>
    protected bool _hasDisplayedDleDuringExecuteAction;


    // Data saved for both modes
    protected float _condition;
    public const float __MIN_CONDITION = 0f;
    public const float __MAX_CONDITION = 100f;
    protected float _attrition;
    public const float __MIN_ATTRITION = 0f;
    public const float __MAX_ATTRITION = 100f;

    /// <summary>
    /// Rebuilt on each use in GoToAndExecuteAction, because its size depends on how many characters
    /// are assigned.
    /// </summary>
    protected DataUsableItemEffect _decreaseEffectPerUse;
    protected DataUsableItemEffect _decreaseEffectPerNight;
    /// <summary>
    /// Built in Start from the weather manager's storm damage range, and run by
    /// ExecuteSpecialAction when TargetedByStorm is set.
    /// </summary>
    protected DataUsableItemEffect _brokenByStormEffect;


    // Saved Only
    public SavedData_CampEntity _SavedData { get; protected set; }


    // =============================================

    // Events
    UnityEvent _onShouldRefreshMyHudCompletely;
    /// <summary>
    /// Event fields are created on first access through their properties, so callers never receive
    /// null.
    /// </summary>
    protected CampSlotEvent _onCharacterIn;
    protected CampSlotEvent _onCharacterOut;
    UnityEvent _onAssignedCharacterSkillChange;
    UnityEvent _onAssignedCharacterStateChange;
    FloatEvent _onConditionChanged;
    UnityEvent _onConditionThresholdReached;
    FloatEvent _onAttritionChanged;





    // =============================================
    protected override void Awake() {
        // The base Awake runs first so that members from Entity are ready before the action
        // lookup.
        base.Awake();

        if (_Action == null) {
            _Action = GetComponent<CampEntityAction>();
            if (_Action != null) {
                // Any important change on the action rebinds the ammo listeners and forces a full
                // HUD refresh.
                _Action._OnImportantThingsChanged.AddListener(RefreshMyHudCompletely);
            }
        }

        // Default data used until Init finds a loaded entry under this object's name.
        _SavedData = new SavedData_CampEntity();
    }


    protected override void Start() {
        base.Start();

        // While the camp actions popup is open the HUD panel is hidden, and it returns when the
        // popup closes; advancing time also hides it.
        Logic.Get().PopupsRef.CActionsPopup.Events.OnDisplay.AddListener(HideArh);
        Logic.Get().PopupsRef.CActionsPopup.Events.OnHide.AddListener(DisplayArh);
        DayManager.Get()._OnAdvanceTime.AddListener(HideHudInfo);

        if (UsesConditionSystem) {
            // The per-night effect is a fixed -1 before multipliers, with two flagged multipliers
            // of -0.15 each; it only exists when the condition system is on, and
            // ApplyNightConditionChange depends on it.
            _decreaseEffectPerNight = DataUIE.AddToConditionCampEntity(new Vector2(-1, -1f), name).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials1", -0.15f).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials2", -0.15f);
            _brokenByStormEffect = DataUIE.AddToConditionCampEntity(DayManager.Get()._WeatherManager._CampEntityDamageDueToStormRange, name).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials1", -0.15f).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials2", -0.15f);
        }
        // =============================================
    }

    // -----------------------------------------------------------
    protected override void InitGraphs() {
        base.InitGraphs();

        if (_spriterBehaviours == null) {
            // Inactive children are included, so behaviours on hidden parts are also faded.
            _spriterBehaviours = GetComponentsInChildren<SpriterDotNetUnity.SpriterDotNetBehaviour>(true);
        }
    }

    // -----------------------------------------------------------
    public override void Init() {
        base.Init();

        if (Logic.Get().LoadedCampEntities != null && Logic.Get().LoadedCampEntities.ContainsKey(name)) {
            // Loaded data replaces the default object itself, so later writes to Condition and
            // Attrition go straight into the loaded entry.
            _SavedData = Logic.Get().LoadedCampEntities[name];
        }

        // Slots are built before HUD and action handling because both read _Slots.
        InitSlots();

        if (UsesConditionSystem) {
            // A negative saved value is treated as nothing stored, so the entity starts at full
            // 100.
            if (_SavedData.Condition >= 0) {
                Condition = _SavedData.Condition;
            }
            else {
                Condition = 100;
            }
        }

        if (UsesAttritionSystem) {
            if (_SavedData.Attrition >= 0) {
                Attrition = _SavedData.Attrition;
            }
            else {
                Attrition = 100;
            }
        }

        CampEntityChangingAction action = _Action as CampEntityChangingAction;
        if (_SavedData.ActionsNbUse != null && _SavedData.ActionsNbUse.Count > 0) { // succeed => saved data was changed by action at least once => we want to apply precedent multiple state management
            if (action != null) {
                // Each stored count is written after selecting its action index, so index i gets
                // count i. The last written index stays current unless a saved CurrentActionIndex
                // overrides it below.
                for (int i = 0; i < _SavedData.ActionsNbUse.Count; i++) {
                    if (_SavedData.ActionsNbUse[i] >= -1) { // if original state (-2), we don't want to try and change it, thus crashing
                        action.CurrentActionIndex = i;
                        action.NbUses = _SavedData.ActionsNbUse[i];
                    }
                }
            }
            else if (_SavedData.ActionsNbUse[0] >= -1) {
                _Action.NbUses = _SavedData.ActionsNbUse[0];
            }
        }

        if (_SavedData.CurrentActionIndex >= 0 && action != null) {
            action.CurrentActionIndex = _SavedData.CurrentActionIndex;
        }

        // The HUD must exist before RemoveCampAction, whose EnableSlots call may move characters
        // away.
        InitHud();
        if (_Action != null && _Action.NbUses == 0) {
            // An action with no uses left is removed for good, which also turns off the condition
            // system and the slots.
            RemoveCampAction();
        }

        if (_Action != null && !String.IsNullOrEmpty(_Action._EffectsListId) && _ActionAmmoId != null) {
            // The ammo id picks one source to watch: one of the two water supplies, or the general
            // inventory for any other item id.
            if (_ActionAmmoId == "PotableWater") {
                WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(OnAmmoQuantityChanged);
            }
            else if (_ActionAmmoId == "NonPotableWater") {
                WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.AddListener(OnAmmoQuantityChanged);
            }
            else {
                Inventory.Get()._OnInventoryChanged.AddListener(OnInventoryEntryChanged);
            }
        }

        // The HUD is refreshed at the start of each day.
        DayManager.Get()._OnDayStarted.AddListener(RefreshOnChange);
    }




    // =================
    public bool _WaitingToAppear { get; protected set; }
    // -----------------------------------------------------------
    public void PrepareForFadeIn() {
        // Entities that should not fade in keep full visibility and never set _WaitingToAppear.
        if (!_fadeInWhenUnlocked) {
            return;
        }

        // Sub-components and alpha backups are captured only once; a repeated call leaves the
        // existing backups and zeroed alphas as they are, so the original alphas are not
        // overwritten with 0.
        if (!AreSubComponentsRegistered<SpriteRenderer>()) {
            RegisterSubComponents<SpriteRenderer>();
            _alphaBckup = new float[AllMySubComponents["spriterenderer"].SubComponents.Length];

            if (_fadeTheseOutOnFadeIn != null && _fadeTheseOutOnFadeIn.Length > 0) {
                _fadeTheseOutOnFadeInAlphaBckup = new float[_fadeTheseOutOnFadeIn.Length];
                for (int i = 0; i < _fadeTheseOutOnFadeIn.Length; i++) {
                    PrepareExternalRendererForFadeOut(i);
                }
            }

            if (_spriterBehaviours != null && _spriterBehaviours.Length > 0) {
                _spriterBehavioursAlphaBckup = new float[_spriterBehaviours.Length];
                for (int i = 0; i < _spriterBehaviours.Length; i++) {
                    PrepareSpriterBehaviourForFadeIn(i);
                }
            }

            DoToAllSubComponents<SpriteRenderer>(PrepareRendererForFadeIn);
        }
        // Particles and animators are switched off even when the alpha backups already exist;
        // ScrollToAndAppear or DebugAppearInstantly turn them back on.
        ShowParticleSystems(false);
        PlayAnimations(false);
        _WaitingToAppear = true;
    }
    /// <summary>
    /// Tagged DontFade renderers are skipped here and in every later fade step, so they stay
    /// visible throughout.
    /// </summary>
    public void PrepareRendererForFadeIn(SpriteRenderer r) {
        if (r.tag == "DontFade") {
            return;
        }

        // The slot comes from the registry's __IterationIndex, the same index
        // SetAlphaToCurrentPercentage reads, so both must visit the renderers in the same order.
        _alphaBckup[AllMySubComponents["spriterenderer"].__IterationIndex] = r.color.a;
        r.color = new Color(r.color.r, r.color.g, r.color.b, 0f);
    }
    /// <summary>
    /// Only the alpha is stored; these renderers stay visible at first and lose alpha as the fade
    /// progresses.
    /// </summary>
    public void PrepareExternalRendererForFadeOut(int index) {
        SpriteRenderer r = _fadeTheseOutOnFadeIn[index];
        if (r == null || r.tag == "DontFade") {
            return;
        }

        // Entries for null or DontFade renderers stay 0 and are never read.
        _fadeTheseOutOnFadeInAlphaBckup[index] = r.color.a;
    }
    public void PrepareSpriterBehaviourForFadeIn(int index) {
        SpriterDotNetUnity.SpriterDotNetBehaviour b = _spriterBehaviours[index];
        if (b == null || b.tag == "DontFade") {
            return;
        }

        _spriterBehavioursAlphaBckup[index] = b.Color.a;
        // Spriter behaviours use their own Color property rather than a SpriteRenderer, so they
        // are zeroed separately.
        b.Color = new Color(b.Color.r, b.Color.g, b.Color.b, 0f);
    }

    // ...........
    protected void ShowParticleSystems(bool show) {
        // Children are cached on first use, inactive ones included, so later calls toggle the same
        // set.
        if (_particles == null) {
            _particles = GetComponentsInChildren<ParticleSystem>(true);
        }
        if (_particles != null) {
            for (int i = 0; i < _particles.Length; i++) {
                _particles[i].gameObject.SetActive(show);
            }
        }
    }
    protected void PlayAnimations(bool play) {
        if (_animators == null) {
            _animators = GetComponentsInChildren<Animator>(true);
        }
        if (_animators != null) {
            for (int i = 0; i < _animators.Length; i++) {
                _animators[i].enabled = play;
            }
        }
    }

    /// <summary>
    /// When nothing is waiting to appear, it only re-enables particles and animations. Otherwise it
    /// scrolls to the entity, optionally fades it in, pauses, and optionally scrolls back to the
    /// stored camera x.
    /// </summary>
    public IEnumerator ScrollToAndAppear(bool appear = true, bool scrollBackToPreviousPos = true) {
        if (_WaitingToAppear) {
            _WaitingToAppear = false;

            // Captured before the scroll, since afterwards the camera sits over this entity.
            float xPosBackup = ParallaxScrollingCam.Get()._transform.position.x;
            yield return AutoScrollTo(DayManager.Get()._SequenceScrollDuration);

            if (appear) {
                yield return FadeIn();
            }

            // Wait before scrolling back no matter what
            yield return new WaitForSeconds(0.5f / DayManager.Get()._SequenceSpeedMult);

            if (scrollBackToPreviousPos) {
                SoundManager.Get().PlayCamSwipeOutSound();
                yield return ParallaxScrollingCam.Get().AutoScrollTo(xPosBackup, DayManager.Get()._SequenceScrollDuration);
            }
        }

        ShowParticleSystems(true);
        PlayAnimations(true);
    }
    /// <summary>
    /// A second caller during a running fade just waits for the first tween and leaves the cleanup
    /// to it.
    /// </summary>
    protected IEnumerator FadeIn() {
        if (_fadeInTweener != null) {
            yield return _fadeInTweener.WaitForCompletion();
            yield break;
        }

        FadeInPercentage01 = 0;
        PlayAppearSfx();
        // The tween lasts 2 seconds divided by the sequence speed; at a multiplier of 4 that is
        // 0.5 seconds, eased in and out.
        _fadeInTweener = DOTween.To(() => FadeInPercentage01, (float v) => FadeInPercentage01 = v, 1f, 2f / DayManager.Get()._SequenceSpeedMult).SetId(_Name + " FadeIn").SetEase(Ease.InOutQuad);
        yield return _fadeInTweener.WaitForCompletion();
        // Forces the end state if the tween completed short of 1, so every renderer ends at its
        // full stored alpha.
        if (FadeInPercentage01 != 1f) {
            FadeInPercentage01 = 1f;
        }
        // Must run after the final alpha is applied, because it frees the backups the setter
        // reads.
        CleanAfterFadeIn();
    }
    // -----------------------------------------------------------
    protected void SetAlphaToCurrentPercentage(SpriteRenderer r) {
        if (r.tag == "DontFade") {
            return;
        }

        // The stored alpha is scaled by progress: a backup of 0.8 at 25% gives 0.2.
        r.color = new Color(r.color.r, r.color.g, r.color.b, _alphaBckup[AllMySubComponents["spriterenderer"].__IterationIndex] * FadeInPercentage01);
    }
    public float FadeInPercentage01 {
        get { return _fadeInPercentage01; }
        set {
            // Each assignment re-applies alpha to all three renderer groups. Values outside 0..1
            // are clamped, so 1.3 behaves as 1.
            _fadeInPercentage01 = Mathf.Clamp01(value);
            DoToAllSubComponents<SpriteRenderer>(SetAlphaToCurrentPercentage);

            if (_fadeTheseOutOnFadeIn != null && _fadeTheseOutOnFadeIn.Length > 0) {
                for (int i = 0; i < _fadeTheseOutOnFadeIn.Length; i++) {
                    SpriteRenderer r = _fadeTheseOutOnFadeIn[i];
                    if (r == null || r.tag == "DontFade") {
                        continue;
                    }

                    // This group uses the inverse: a backup of 0.8 at 25% gives 0.6, and 0 at the
                    // end.
                    r.color = new Color(r.color.r, r.color.g, r.color.b, _fadeTheseOutOnFadeInAlphaBckup[i] * (1f - FadeInPercentage01));
                }
            }

            if (_spriterBehaviours != null && _spriterBehaviours.Length > 0) {
                for (int i = 0; i < _spriterBehaviours.Length; i++) {
                    SpriterDotNetUnity.SpriterDotNetBehaviour b = _spriterBehaviours[i];
                    if (b == null || b.tag == "DontFade") {
                        continue;
                    }

                    b.Color = new Color(b.Color.r, b.Color.g, b.Color.b, _spriterBehavioursAlphaBckup[i] * FadeInPercentage01);
                }
            }
        }
    }
    protected void PlayAppearSfx() {
        if (_overrideApparitionSfx != null) {
            _overrideApparitionSfx.Play();
        }
        else {
            SoundManager.Get().PlayCraftedEntityAppearSfxSound();
        }
    }
    // -----------------------------------------------------------
    public void CleanAfterFadeIn() {
        _fadeInTweener = null;
        ClearSubComponents<SpriteRenderer>();
        _alphaBckup = null;

        if (_fadeTheseOutOnFadeIn != null && _fadeTheseOutOnFadeIn.Length > 0) {
            for (int i = 0; i < _fadeTheseOutOnFadeIn.Length; i++) {
                SpriteRenderer r = _fadeTheseOutOnFadeIn[i];
                if (r == null || r.tag == "DontFade") {
                    continue;
                }

                // These renderers are fully transparent at this point, so they are deactivated
                // rather than left in place.
                r.gameObject.SetActive(false);
            }
            _fadeTheseOutOnFadeInAlphaBckup = null;
        }

        _spriterBehavioursAlphaBckup = null;
    }
    // -----------------------------------------------------------
    public IEnumerator AutoScrollTo(float duration = -1) {
        // Turns this entity's world x into a camp screen and scrolls there; a duration of -1 is
        // passed on as given.
        yield return Logic.Get().CampRoom.AutoScrollCamToScreenCoroutine(Logic.Get().CampRoom.ComputeScreenFromPos(_transform.position.x), duration);
    }
    // -----------------------------------------------------------
    public string _PortraitBigPath {
        // The empty argument gives "UI_EntityPortrait_" followed by the object name; the small
        // variant inserts "_Small" before the underscore.
        get { return string.Format("UI_EntityPortrait{0}_{1}", "", name); }
    }
    public string _PortraitSmall {
        get { return string.Format("UI_EntityPortrait{0}_{1}", "_Small", name); }
    }
    // -----------------------------------------------------------
    public override Transform _DleTarget { get { return _dleTargetOverride != null ? _dleTargetOverride : base._DleTarget; } }
    // -----------------------------------------------------------
    public virtual void InitHud() {
        // The HUD panel is matched by child name under the camp HUD root, so it must share this
        // object's name.
        Transform t = Logic.Get().CampHudMiscRef.CampEntitiesOnlyArh.transform.Find(name);

        if (t != null) {
            _hudInfo = t.gameObject.GetComponent<AutoRefreshingHud_CampEntity>();
            _hudInfo.Target = this;
        }
        else if (_Action != null && _extendedDebug.Logs) {
            TPDebug.LogWarning(string.Format("CampEntity {0} couldn't find its hud_info despite having a CampAction. Maybe it's not a problem, but don't expect some UI for it.", name));
        }
    }
    // -----------------------------------------------------------
    public virtual void DisplayHudInfo(bool display = true) {
        if (_hudInfo != null) {
            // The panel is shown only when asked and at least one character is assigned, so an
            // empty entity never shows it.
            _hudInfo.gameObject.SetActive(display && _HasAssignedCharacters);
        }
    }
    /// <summary>
    /// A thin wrapper that flips the flag.
    /// </summary>
    public void HideHudInfo(bool hide = true) {
        DisplayHudInfo(!hide);
    }
    public void HideArh() {
        DisplayHudInfo(false);
    }
    public void DisplayArh() {
        DisplayHudInfo(true);
    }
    // -----------------------------------------------------------
    public void ForceHUDSlotsActivation(bool active) {
        if (_hudInfo == null) {
            return;
        }
        _hudInfo.ForceHUDSlotsActivation(active);
    }
    // -----------------------------------------------------------
    public virtual void RefreshHudInfoOnDraggedChar(CampEntitySlot slot) {
        // Runs before the null check, so the panel's visibility is updated even when no refresh
        // follows.
        DisplayHudInfo();
        if (_hudInfo == null) {
            return;
        }

        for (int i = 0; i < _Slots.Count; i++) {
            // When the dragged slot's character is already really assigned here and hovering, the
            // panel keeps its current content.
            if (_Slots[i]._RealAssignedCharacter == slot.AssignedCharacter && slot._IsCharacterOver) {
                // exception: if a slot has the character dragged over
                // But we can do this because we keep the script realtime references clean
                return;
            }
        }

        _hudInfo.RefreshHudInfoOnDraggedChar(slot);
    }
    // -----------------------------------------------------------
    public Vector2 GetHudInfoPosition() {
        if (_hudInfo == null) {
            return Vector2.zero;
        }
        // Measures from the sprite pivot up to the top edge: with a height of 4 and a pivot y of
        // 0.5 the point is 2 units above the transform, and with a pivot y of 0 it is 4 units
        // above.
        Vector2 viewportPos = Camera.main.WorldToViewportPoint(OptionalRefSpriteRenderer.transform.position + new Vector3(0f, OptionalRefSpriteRenderer.bounds.size.y * (1f - TPHelpers.GetSpritePivot(OptionalRefSpriteRenderer.sprite).y), 0f));
        // The serialized offset is added in NGUI space after the conversion, 10 units up by
        // default.
        return WorldToUiSpaceConverter.Get().ViewportToNGUISpace(viewportPos) + _hudInfoDisplayOffset;
    }
    // -----------------------------------------------------------
    // -----------------------------------------------------------
    public void RefreshMyHudCompletely() {
        // All three possible subscriptions are removed first so that re-adding never doubles a
        // listener when the ammo id changes.
        Inventory.Get()._OnInventoryChanged.RemoveListener(OnInventoryEntryChanged);
        WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.RemoveListener(OnAmmoQuantityChanged);
        WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.RemoveListener(OnAmmoQuantityChanged);
        if (_Action != null && !String.IsNullOrEmpty(_Action._EffectsListId) && _ActionAmmoId != null) {
            if (_ActionAmmoId == "PotableWater") {
                WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(OnAmmoQuantityChanged);
            }
            else if (_ActionAmmoId == "NonPotableWater") {
                WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.AddListener(OnAmmoQuantityChanged);
            }
            else {
                Inventory.Get()._OnInventoryChanged.AddListener(OnInventoryEntryChanged);
            }
        }

        // Lets the HUD rebuild itself after the listeners match the current ammo source.
        _OnShouldRefreshMyHudCompletely.Invoke();
    }
    // -----------------------------------------------------------
    // -----------------------------------------------------------
    // -----------------------------------------------------------
    public UnityEvent _OnShouldRefreshMyHudCompletely {
        get {
            if (_onShouldRefreshMyHudCompletely == null) {
                _onShouldRefreshMyHudCompletely = new UnityEvent();
            }
            return _onShouldRefreshMyHudCompletely;
        }
    }
    // -----------------------------------------------------------
    // -----------------------------------------------------------
    // -----------------------------------------------------------
    public List<CampEntitySlot> _Slots { get; protected set; }
    // -----------------------------------------------------------
    public virtual List<CharacterEntity> _AssignedCharacters {
        get {
            if (_Slots == null) {
                return null;
            }
            List<CharacterEntity> l = new List<CharacterEntity>();
            for (int i = 0; i < _Slots.Count; i++) {
                if (_Slots[i].AssignedCharacter != null)
                    l.Add(_Slots[i].AssignedCharacter);
            }
            return l;
        }
    }
    // -----------------------------------------------------------
    public virtual int _NbAssignedCharacters {
        get {
            // Null slots are skipped, so the count covers only slots that hold a character.
            return (_Slots == null) ? 0 : _Slots.FindAll((CampEntitySlot s) => { return s != null && s.AssignedCharacter != null; }).Count;
        }
    }
    // -----------------------------------------------------------
    public CampSlotEvent _OnCharacterIn {
        get {
            if (_onCharacterIn == null) {
                _onCharacterIn = new CampSlotEvent();
            }
            return _onCharacterIn;
        }
    }
    public CampSlotEvent _OnCharacterOut {
        get {
            if (_onCharacterOut == null) {
                _onCharacterOut = new CampSlotEvent();
            }
            return _onCharacterOut;
        }
    }
    public virtual bool _HasAssignedCharacters {
        get {
            // Stops at the first occupied slot.
            return _Slots == null ? false : _Slots.Find(s => s.AssignedCharacter != null) != null;
        }
    }
    public virtual List<CampEntitySlot> _AvailableSlots {
        get {
            // A slot is free when it holds no character and its parent either has no
            // FlaggedElement or that element's object is active, so slots under inactive flagged
            // parts are left out.
            return (_Slots == null) ? null : _Slots.FindAll((CampEntitySlot s) => {
                if (s != null && s.AssignedCharacter == null) {
                    FlaggedElement fe = s.transform.parent.GetComponent<FlaggedElement>();
                    if (fe == null || fe.gameObject.activeSelf) {
                        return true;
                    }
                }
                return false;
            });
        }
    }
    // -----------------------------------------------------------
    public void InitSlots() {
        // Slots are collected from inactive children too, so every slot is wired whether or not it
        // is visible yet.
        _Slots = new List<CampEntitySlot>();
        GetComponentsInChildren<CampEntitySlot>(true, _Slots);
        for (int i = 0; i < _Slots.Count; i++) {
            if (_Slots[i] == null) {
                continue;
            }
            _Slots[i].Init(this);
            // Slot events are forwarded to this entity's own events and refresh the HUD.
            _Slots[i]._OnCharacterIn.AddListener(OnCharacterAdd);
            _Slots[i]._OnCharacterOut.AddListener(OnCharacterRemove);
        }
    }
    // -----------------------------------------------------------
    public void EnableSlots(bool enable) {
        for (int i = 0; i < _Slots.Count; i++) {
            if (_Slots[i] == null) {
                continue;
            }
            _Slots[i].Enable(enable);
            if (!enable && _Slots[i].AssignedCharacter != null) {
                // Disabling a slot moves its character to the camp room's first available default
                // slot, so no character stays inside a disabled entity.
                Logic.Get().CampRoom.PlaceCharacterInFirstDefaultSlotAvailable(_Slots[i].AssignedCharacter);
            }
        }
    }
    // -----------------------------------------------------------
    public void PlaceCharacterInFirstSlotAvailable(CharacterEntity character) {
        if (_Slots == null) {
            TPDebug.LogError("PlaceCharacterInFirstSlotAvailable() => Slots is null. Aborting..", this);
        }
        else if (character == null) {
            TPDebug.LogError("PlaceCharacterInFirstSlotAvailable() => character is null. Aborting..", this);
        }
        else if (_AssignedCharacters.Contains(character)) {
            return;
        }
        else {
            List<CampEntitySlot> l = _AvailableSlots;
            if (l.Count > 0) {
                // The first free slot is taken, in the order returned by GetComponentsInChildren.
                character.CurrentSlot = l[0];
            }
            else {
                TPDebug.LogWarning("PlaceCharacterInFirstSlotAvailable() => no empty slot found in Slots.. Aborting..", this);
            }
        }
    }


    // =============================================
    public CampEntityAction _Action { get; protected set; }
    public bool NeedToRemoveCampAction { get; set; }
    /// <summary>
    /// Scrolls to the entity, waits and highlights it, runs the normal action when
    /// _NeedsToExecuteAction holds, then the storm action when it applies, and finally clears the
    /// highlight.
    /// </summary>
    public IEnumerator GoToAndExecuteAction() {
        _hasDisplayedDleDuringExecuteAction = false;

        if (_NeedsToExecuteSpecialAction || _Action != null) {
            if (_extendedDebug.Logs) {
                TPDebug.Log("Waiting for camera travelling.", this);
            }

            yield return AutoScrollTo(DayManager.Get()._SequenceScrollDuration);
            yield return new WaitForSeconds(DayManager.Get()._SequenceWaitDuration);
            yield return EntityHighligther.Get().AnimatedBlur(this, DayManager.Get()._SequenceBlurDuration);

            if (_NeedsToExecuteAction) {
                // The opinion change is applied before the action, with Charisma as multiplier and
                // no skill experience gained.
                DataUsableItemEffect opinionEffect = DataUIE.AddToOpinion(_cooperationOpinionOffset).SetSkillMultiplier("Charisma").SetDontAddXpToSkill(true);
                opinionEffect.Execute(_AssignedCharacters);

                // Started on the Logic object and awaited, so the sequence waits for the whole
                // action.
                yield return Logic.Get().StartCoroutine(ExecuteAction());

                if (UsesConditionSystem) {
                    // The loss grows with the number of actors: a per-actor decrease of 2 with 3
                    // characters gives -6, before the flagged multipliers.
                    float change = -DayManager.Get()._CampEntityConditionDecreasePerActor * _AssignedCharacters.Count;
                    _decreaseEffectPerUse = DataUIE.AddToConditionCampEntity(new Vector2(change, change), gameObject.name).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials1", -0.15f).AddFlaggedMultiplier("CAMP_ENTITY_Workshop_Materials2", -0.15f);
                    _decreaseEffectPerUse.Execute();
                }

                if (UsesAttritionSystem) {
                    float mul = 1f;
                    Logic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.NaturalResourcesUseLossMultiplier, ref mul);
                    // A random value from the use range is scaled by the difficulty multiplier;
                    // for a range of 2..4 and a multiplier of 1.5, the result lies between 3 and
                    // 6.
                    AddToAttrition(TPHelpers.RandomFloatInRange(_attritionUseChangeRange) * mul);
                }
                _hasDisplayedDleDuringExecuteAction = true;
            }

            if (_NeedsToExecuteSpecialAction) {
                yield return ExecuteSpecialAction();
            }

            yield return EntityHighligther.Get().AnimatedBlur(null, DayManager.Get()._SequenceBlurDuration);
        }
        else if (_extendedDebug.Logs) {
            TPDebug.LogError("No action for this CampEntity. Aborting...", this);
        }
    }
    public virtual IEnumerator ExecuteAction() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("Executing action", this);
        }

        // Counts and HUD are updated only after the action coroutine has finished.
        yield return Logic.Get().StartCoroutine(_Action.Execute(_AssignedCharacters));
        AddToStatsUsages();
        // The HUD content is refreshed only when the action's use count is non-negative.
        if (_ActionNbUses >= 0 && _hudInfo != null) {
            _hudInfo.RefreshContent();
        }
    }
    // -----------------------------------------------------------
    protected virtual void AddToStatsUsages() {
        foreach (CharacterEntity character in _AssignedCharacters) {
            // The NightFireCamp entity is left out of the per-character activity statistics.
            if (name != "NightFireCamp") {
                if (!character._SavedData.Statistics.ActivitiesCount.ContainsKey(this.name)) {
                    // The counter is created at 0 and then incremented, so the first use records
                    // 1.
                    character._SavedData.Statistics.ActivitiesCount[this.name] = 0;
                }
                character._SavedData.Statistics.ActivitiesCount[this.name]++;
            }
        }
    }
    // -----------------------------------------------------------
    public virtual IEnumerator ExecuteSpecialAction() {
        if (_extendedDebug.Logs) {
            TPDebug.Log("Executing SPECIAL action", this);
        }

        // Earlier log entries are flushed so that the display below shows only what the storm
        // effect added.
        TPSingleton<EffectsLog>.Get().FlushDynamicLog();

        if (TargetedByStorm) {
            _brokenByStormEffect.Execute();
            // The weather title and log appear only when the storm effect logged something.
            if (TPSingleton<EffectsLog>.Get()._HasLogs) {
                yield return DayManager.Get().DisplayNightTimeStepTitle("Night_WeatherEffects");
                yield return EffectsLog.Get().DisplayCurrentDynamicLog();
                yield return DayManager.Get().DisplayNightTimeStepTitle(null);
                _hasDisplayedDleDuringExecuteAction = true;
            }
            // The flag is cleared after handling, so the same storm is applied only once.
            TargetedByStorm = false;
        }
    }
    // -----------------------------------------------------------
    public virtual bool TryChangingActionToExecuteItDespiteProblems() {
        // The base entity never retries; as a virtual method a derived class can return true.
        return false;
    }
    // -----------------------------------------------------------
    public void RemoveCampAction() {
        if (_Action == null) {
            return;
        }

        if (_extendedDebug.Logs) {
            TPDebug.Log(string.Format("Removing CampAction \"{0}\" (type {1})", _Action._Name, _Action.GetType()), this);
        }

        // The action component is destroyed, and every later call that reaches through _Action
        // sees null.
        Destroy(_Action);
        _Action = null;

        if (UsesConditionSystem) {
            UsesConditionSystem = false;
        }

        // Disabling the slots also moves any assigned characters elsewhere, as done in
        // EnableSlots.
        EnableSlots(false);
        NeedToRemoveCampAction = false;
    }
    // -----------------------------------------------------------
    public virtual Vector2 GetActionEstimatedResults(int listElemIndex = 0, List<CharacterEntity> overrideTargets = null) {
        if (_Action == null) {
            // Without an action it returns the helper's error vector.
            return TPHelpers.__VECTOR2_ERROR;
        }
        // Passed targets replace the assigned characters, so results can be estimated for a group
        // that is not assigned.
        return _Action.GetEstimatedResults(overrideTargets == null ? _AssignedCharacters : overrideTargets, listElemIndex);
    }
    public virtual string _ActionName { get { return _Action._Name; } }
    public int _ActionNbUses { get { return _Action.NbUses; } }
    public virtual float GetActionPower(int listElemIndex = 0) {
        if (_Action == null) {
            // Without an action it returns float.MaxValue.
            return float.MaxValue;
        }
        return _Action.GetActionPower(_AssignedCharacters, listElemIndex);
    }
    public virtual string _ActionPowerAsString { get { return _Action._ActionPowerFormattedText; } }
    public float _AverageOpinion { get { return CharacterEntity.GetTotalRelationshipScore(_AssignedCharacters); } }
    // -----------------------------------------------------------
    public virtual bool _NeedsToExecuteAction {
        get {
            // All four must hold: the object is active, someone is assigned, the ammo is
            // sufficient, and the states the action improves would still change.
            return gameObject.activeSelf && _HasAssignedCharacters && _ActionHasEnoughAmmo && !_ActionPositivelyImpactedStatesWontChange;
        }
    }
    public virtual bool _NeedsToExecuteSpecialAction { get { return gameObject.activeSelf && TargetedByStorm; } }
    protected virtual bool _caseAllowingPotentialExecutionRepair { get { return false; } }
    public bool _MightStillExecuteActionDespiteProblems {
        get {
            // In this class it is always false, because _caseAllowingPotentialExecutionRepair
            // returns false unless overridden.
            return gameObject.activeSelf && !_NeedsToExecuteAction && _caseAllowingPotentialExecutionRepair;
        }
    }
    public virtual string _ActionAmmoId { get { return _Action._AmmoId; } }
    public virtual string _ActionAmmoName { get { return _Action._AmmoName; } }
    public virtual float _ActionAmmoNeededQuantity { get { return _Action._AmmoNeededQuantity; } }
    public virtual bool _ActionHasEnoughAmmo { get { return _Action._HasEnoughAmmo; } }
    public virtual bool _ActionPositivelyImpactedStatesWontChange { get { return _Action._PositivelyImpactedStatesWontChange; } }
    // -----------------------------------------------------------
    [Serializable]
    public class CampEntityDebug {
        public float Condition = 100f;
        public float Attrition = 50f;
    }
    public CampEntityDebug CustomDebug2;
    // -----------------------------------------------------------
    public void ApplyNightConditionChange() {
        if (UsesConditionSystem) {
            // Uses the per-night effect built in Start.
            _decreaseEffectPerNight.Execute();
        }
    }
    public virtual float Condition {
        get {
            return _condition;
        }
        set {
            float old = _condition;
            // The value is clamped to 0..100 and written to the saved data on every set, so the
            // saved value always matches the clamped field.
            _condition = Mathf.Clamp(value, __MIN_CONDITION, __MAX_CONDITION);
            _SavedData.Condition = _condition;

            _OnConditionChanged.Invoke(_condition);

            // The threshold event fires only on a decrease whose value falls into a different
            // multiplier band; rises never trigger it.
            if (old > _condition) {
                int multThresholdIndexOld = Logic.Get()._DataCampEntityCondition.GetMultThresholdIndexForConditionValue(old);
                int multThresholdIndexNew = Logic.Get()._DataCampEntityCondition.GetMultThresholdIndexForConditionValue(_condition);
                if (multThresholdIndexNew != multThresholdIndexOld) {
                    _OnConditionThresholdReached.Invoke();
                }
            }

            RefreshOnChange();
        }
    }
    /// <summary>
    /// A condition of 75 gives 0.75.
    /// </summary>
    public virtual float _Condition01 { get { return Condition / __MAX_CONDITION; } }
    /// <summary>
    /// The x component of the nightly effect's estimate is exposed as the expected change.
    /// </summary>
    public float _ConditionDecreaseThisNight { get { return _decreaseEffectPerNight.GetEstimatedResults().x; } }
    public FloatEvent _OnConditionChanged {
        get {
            if (_onConditionChanged == null) {
                _onConditionChanged = new FloatEvent();
            }
            return _onConditionChanged;
        }
    }
    public UnityEvent _OnConditionThresholdReached {
        get {
            if (_onConditionThresholdReached == null) {
                _onConditionThresholdReached = new UnityEvent();
            }
            return _onConditionThresholdReached;
        }
    }
    public virtual void AddToCondition(float offset) {
        // Only losses are scaled by the difficulty modifier; gains pass through unchanged.
        if (offset < 0) { // DECREASE!
            float mul = 1f;
            Logic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.EntityConditionLossMultiplier, ref mul);
            offset *= mul;
        }

        // The log entry records the unclamped target. From 30 with offset -40 it shows 30 to -10,
        // while the setter stores 0.
        TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_CampEntityConditionChange(this, Condition, Condition + offset));
        // The setter raises the change and threshold events and refreshes the HUD.
        Condition += offset;
        if (_extendedDebug.Logs) {
            TPDebug.Log(string.Format("Condition {0}{1} ({2}%)", offset < 0 ? "" : "+", offset, Condition), this);
        }
    }
    // -----------------------------------------------------------
    public void ApplyNightAttritionChange() {
        if (UsesAttritionSystem) {
            float mul = 1f;
            Logic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.NaturalResourcesNightIncreaseMultiplier, ref mul);
            // A random value from the nightly range is scaled by the difficulty multiplier before
            // being added.
            AddToAttrition(TPHelpers.RandomFloatInRange(_attritionNightChangeRange) * mul);
        }
    }
    public virtual float Attrition {
        get {
            return _attrition;
        }
        set {
            // As with Condition, the value is clamped and written to the saved data, but there is
            // no threshold event and no HUD refresh.
            _attrition = Mathf.Clamp(value, __MIN_ATTRITION, __MAX_ATTRITION);
            _SavedData.Attrition = _attrition;
            _OnAttritionChanged.Invoke(_attrition);
        }
    }
    public virtual float _Attrition01 { get { return Attrition / __MAX_ATTRITION; } }
    public FloatEvent _OnAttritionChanged {
        get {
            if (_onAttritionChanged == null) {
                _onAttritionChanged = new FloatEvent();
            }
            return _onAttritionChanged;
        }
    }
    public Vector2 _AttritionUseChangeRange { get { return _attritionUseChangeRange; } }
    public Vector2 _AttritionNightChangeRange { get { return _attritionNightChangeRange; } }
    /// <summary>
    /// Applies no multiplier itself, so each caller scales the offset first.
    /// </summary>
    public void AddToAttrition(float offset) {
        Attrition += offset;
        if (_extendedDebug.Logs) {
            TPDebug.Log(string.Format("Attrition {0}{1} ({2}%)", offset < 0 ? "" : "+", offset, Attrition), this);
        }
    }
    // -----------------------------------------------------------
    public void RefreshOnChange() {
        if (_hudInfo != null) {
            _hudInfo.RefreshOnChange();
        }
    }


    // =============================================
    // =============================================
    public override void OnHover(bool isOver) {
        base.OnHover(isOver);

        if (ParallaxScrollingCam.Get()._IsScrolling) {
            return;
        }
    }


    // =============================================
    public override void OnEntityFlagValueChanged(bool flagVal) {
        base.OnEntityFlagValueChanged(flagVal);

        // Wait until inited
        if (!Logic.Get()._IsInited) {
            return;
        }

        if (flagVal) {
            // Only a flag turning true prepares the entity to appear; the actual fade happens
            // later in ScrollToAndAppear.
            PrepareForFadeIn();
        }
    }


    // =============================================
    // =============================================
    protected virtual void OnCharacterRemove(CampEntitySlot slot) {
        _OnCharacterOut.Invoke(slot);
        DisplayHudInfo(true);
    }
    protected virtual void OnCharacterAdd(CampEntitySlot slot) {
        _OnCharacterIn.Invoke(slot);
        DisplayHudInfo(true);
    }
    // =============================================
    // =============================================
    // =============================================
    public virtual void OnAssignedCharacterSkillChange(DataSkill skill) {
        // Only a change to the skill linked to the current action is forwarded.
        if (skill == _Action._AssociatedSkill) {
            _OnAssignedCharacterSkillChange.Invoke();
        }
    }
    public virtual void OnAssignedCharacterTraitsChange(CharacterTrait trait) {
        // Trait and state changes raise both events, since either can affect the skill-based
        // display.
        _OnAssignedCharacterStateChange.Invoke();
        _OnAssignedCharacterSkillChange.Invoke();
    }
    public virtual void OnAssignedCharacterStateChange(string state) {
        _OnAssignedCharacterStateChange.Invoke();
        _OnAssignedCharacterSkillChange.Invoke();
    }
    public UnityEvent _OnAssignedCharacterSkillChange {
        get {
            if (_onAssignedCharacterSkillChange == null) {
                _onAssignedCharacterSkillChange = new UnityEvent();
            }
            return _onAssignedCharacterSkillChange;
        }
    }
    public UnityEvent _OnAssignedCharacterStateChange {
        get {
            if (_onAssignedCharacterStateChange == null) {
                _onAssignedCharacterStateChange = new UnityEvent();
            }
            return _onAssignedCharacterStateChange;
        }
    }

    // =============================================
    // =============================================
    public void OnInventoryEntryChanged(DataInventoryEntry ammo, int value) {
        // Inventory changes are filtered to the item the action consumes.
        if (_Action != null && ammo.ItemId == _ActionAmmoId) {
            OnAmmoQuantityChanged();
        }
    }
    public void OnAmmoQuantityChanged() {
        if (_hudInfo == null) {
            return;
        }
        _hudInfo.RefreshContentAmmo();
        _hudInfo.RefreshContentName();
    }


    // =============================================
    protected override void DebugInputs() {
        base.DebugInputs();
    }
    public void DebugAppearInstantly() {
        // Does nothing unless a fade is pending.
        if (!_WaitingToAppear) {
            return;
        }
        _WaitingToAppear = false;

        // Jumps straight to full opacity, then performs the same cleanup as a completed fade, so
        // the backups are freed just as in FadeIn.
        FadeInPercentage01 = 1f;
        ShowParticleSystems(true);
        PlayAnimations(true);
        CleanAfterFadeIn();
        DisplayHudInfo(true);
    }
    // =============================================
}
