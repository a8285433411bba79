/*
 * A selectable UI entry for one dog action: it shows the action's name, background, unlock icon,
 * energy cost and an effect panel, and reflects energy, unlock and selection state. Setting
 * ActionID looks the action up in DogManager and assigns Action, whose setter builds the static
 * parts, refreshes the dynamic parts and initialises the effect panel. DogManager's energy and
 * action-lock events are subscribed in Awake and removed in OnDestroy, and they drive later
 * refreshes. Turning the toggle on makes this entry's action DogManager's current action.
 */
using System;

using UnityEngine;

using CydaRex;

public class DogActionDisplay : TPBehavior
{
    //==================================================================================================================
    // INSPECTOR

    [Header("Settings")]
    [SerializeField]
    [TooltipAttribute("index 0 is locked, 1 is unlocked")]
    protected CydaRex.DataFloatToStringTable _unlockedIconSpriteNames;
    [SerializeField]
    [TooltipAttribute("index 0 is not selected, 1 is selected")]
    protected CydaRex.DataFloatToStringTable _energyBackgroundSprtnames;
    [SerializeField]
    protected float _lockedHorizontalOffset;
    [SerializeField]
    [TooltipAttribute("Only the alpha is used")]
    protected DataColor _lockedColor;

    [Header("Refs")]
    [SerializeField]
    protected UIButton _button;
    [SerializeField]
    protected UIToggle _toggle;
    [Space]
    [SerializeField]
    protected UILabel _nameDisplay;
    [SerializeField]
    protected UISprite _backgroundSprite;
    [Space]
    [SerializeField]
    protected UIWidget _container;
    [SerializeField]
    protected UISprite _unlockedIcon;
    [Space]
    [SerializeField]
    protected GameObject _actionLockedDisplay;
    [Space]
    [SerializeField]
    protected GameObject _energyCostHolder;
    [SerializeField]
    protected UISprite _energyCostBackground;
    [SerializeField]
    protected UILabel _energyCostDisplay;
    [Space]
    [SerializeField]
    protected DogActionEffectDisplay _effectDisplay;

    protected DogAction _action;


    [SerializeField]
    protected string _actionID;
    //==================================================================================================================
    // METHODS

    #region UNITY
    protected override void Awake() {
        base.Awake();

        // These listeners stay attached while the object is disabled; OnDestroy removes both,
        // after checking that the singleton still exists.
        TPSingleton<DogManager>.Get(false)._OnEnergyChanged.AddListener(OnDogEnergyChanged);
        TPSingleton<DogManager>.Get(false)._OnActionLockEnabledChanged.AddListener(RefreshActionLockedDisplay);

        // Refreshs with inspector value, if any
        if (_actionID != null)
            ActionID = _actionID; // Note: this setter automatically refreshes the display
    }

    protected override void OnEnable() {
        base.OnEnable();

        // On the first activation Awake has already run, so an action set from the inspector is
        // present here.
        RefreshDynamicContent();
    }

    protected void OnDestroy() {
        if (TPSingleton<DogManager>.Get(true)) {
            TPSingleton<DogManager>.Get(false)._OnEnergyChanged.RemoveListener(OnDogEnergyChanged);
            TPSingleton<DogManager>.Get(false)._OnActionLockEnabledChanged.RemoveListener(RefreshActionLockedDisplay);
        }
    }
    #endregion

    /// <summary>
    /// Parts that depend only on the action itself. The unlock icon is shown only for actions with
    /// an energy threshold, so a threshold of 0 hides it.
    /// </summary>
    protected void InitStaticContent() {
        if (Action != null) {
            RefreshName();

            if (_backgroundSprite != null)
                _backgroundSprite.spriteName = Action._BackgroundSprite;

            if (_unlockedIcon != null)
                _unlockedIcon.gameObject.SetActive(Action._EnergyThresholdToUnlock > 0);
        }
    }
    protected void RefreshName() {
        if (Action != null && _nameDisplay != null)
            _nameDisplay.text = Action._Name;
    }
    /// <summary>
    /// The panel is reparented under _container, so it follows the container's horizontal locked
    /// offset. MarkParentAsChanged makes NGUI re-find the panel for the moved widgets.
    /// </summary>
    protected void InitEffectDisplay() {
        if (_effectDisplay == null)
            return;

        _effectDisplay.InitWithAction(_action);

        _effectDisplay.transform.SetParent(_container.transform);
        _effectDisplay.transform.localPosition = new Vector3(595, 0, 0);

        NGUITools.MarkParentAsChanged(_effectDisplay.gameObject);
    }

    /// <summary>
    /// Example: with not enough energy the container shifts right by _lockedHorizontalOffset, and
    /// the unlock icon uses table index 0 (locked). A cost of (0,0) hides the cost holder. A cost
    /// of (2.4, 5.6) shows "2-6", and (3, 3) shows "3".
    /// </summary>
    public void RefreshDynamicContent() {
        if (Action != null) {
            if (_button != null)
                _button.isEnabled = Action._IsUnlocked;

            if (_container != null) {
                _container.transform.localPosition =
                    (Action._HasEnoughEnergy ? 0 : _lockedHorizontalOffset) * Vector2.right;
                _container.color = Action._IsUnlocked ? Color.white : _lockedColor._Color;
            }
            if (_unlockedIcon != null && _unlockedIconSpriteNames != null)
                _unlockedIcon.spriteName = _unlockedIconSpriteNames.GetValue(Action._HasEnoughEnergy ? 1 : 0);
            if (_energyCostBackground != null && _toggle != null && _energyBackgroundSprtnames != null)
                _energyCostBackground.spriteName = _energyBackgroundSprtnames.GetValue(_toggle.value ? 1 : 0);
            if (_energyCostHolder != null)
                _energyCostHolder.gameObject.SetActive(Action._FinalEnergyCost != Vector2.zero);
            if (_energyCostDisplay != null) {
                Vector2 finalEnergyCost = Action._FinalEnergyCost;

                _energyCostDisplay.text = (finalEnergyCost.x != finalEnergyCost.y) ?
                    string.Format("{0}-{1}", Mathf.Round(finalEnergyCost.x), Mathf.Round(finalEnergyCost.y)) :
                        Mathf.Round(finalEnergyCost.x).ToString();
            }

            if (_effectDisplay != null) {
                _effectDisplay.RefreshEffect();
                _effectDisplay.RefreshSelectedAppearance(_toggle.value);
            }
        }
    }

    /// <summary>
    /// The notify flag is passed to UIToggle.Set and decides whether the toggle's change callbacks
    /// fire. The lock overlay is then updated from DogManager's current lock state.
    /// </summary>
    public void Select(bool select, bool notify) {
        if (_toggle != null)
            _toggle.Set(select, notify);

        RefreshDynamicContent();
        RefreshActionLockedDisplay(TPSingleton<DogManager>.Get(false).ActionLockEnabled);
    }
    /// <summary>
    /// The overlay appears only when action locking is on and this entry is selected.
    /// </summary>
    public void RefreshActionLockedDisplay(bool actionLockEnabled) {
        if (_actionLockedDisplay != null)
            _actionLockedDisplay.SetActive(actionLockEnabled && _toggle.value);
    }

    #region PROPERTIES
    public string ActionID {
        get { return _actionID; }
        set {
            _actionID = value;

            Action = TPSingleton<DogManager>.Get(false)._DogActions.GetDogAction(_actionID); // Note: this setter automatically refreshes the display
        }
    }
    /// <summary>
    /// Order matters: static content, then dynamic content, then the effect panel. A null action
    /// still goes through these steps before the error is logged.
    /// </summary>
    public DogAction Action {
        get { return _action; }
        set {
            _action = value;

            InitStaticContent();
            RefreshDynamicContent();

            InitEffectDisplay();

            if (_action == null)
                TPDebug.LogError("null Action is not supported");
        }
    }
    #endregion

    /// <summary>
    /// [b] is NGUI bold markup, so the action name is bold above the action's own tooltip text.
    /// </summary>
    public string GetTooltipText() {
        return string.Format("[b]{0}[/b]\n{1}", Action._Name, Action.GetTooltipText());
    }

    #region _EVENTS
    protected void OnDogEnergyChanged(float dogEnergy) {
        RefreshDynamicContent();
    }

    /// <summary>
    /// Only switching on changes DogManager's current action; switching off leaves it as it was.
    /// </summary>
    public void OnToggleValueChanged() {
        if (_toggle != null && _toggle.value)
            TPSingleton<DogManager>.Get(false).CurrentAction = Action;
    }

    /// <summary>
    /// Receives NGUI's tooltip message for this widget.
    /// </summary>
    protected void OnTooltip(bool show) {
        if (show)
            UITooltip.Show(GetTooltipText());
        else
            UITooltip.Hide();
    }

    /// <summary>
    /// Receives NGUI's localization message, so the name is re-read when the language changes.
    /// </summary>
    protected void OnLocalize() {
        RefreshName();
    }

    #endregion

    #region DEBUG

    [Serializable]
    public class DogUpgradeDisplayDebug { }

    [Space(10)]
    public DogUpgradeDisplayDebug DbgDataDogUpgradeDisplay;

    protected override void DebugInputs() {
        base.DebugInputs();
    }
    #endregion

    #region DEBUG

    /// <summary>
    /// Editor context-menu entry that reapplies the serialized ID, rebuilding the whole display.
    /// </summary>
    [ContextMenu("Refresh ActionID")]
    protected void RefreshActionID_DBG() {
        ActionID = _actionID;
    }

    #endregion
}
