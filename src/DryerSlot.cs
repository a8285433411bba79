/*
 * Represents one slot of a drying rack: it holds which food is drying, how dry it is (0 to 100)
 * and a state, and keeps its icon, good/bad effects, collect animation, dryness gauge and button
 * in step with that state. Setting State is the hub: when the state becomes Empty it clears the
 * item and dryness, then it redraws the visuals and raises _OnStateChanged with the food's index.
 * Setting Dryness clamps it and, on reaching 100, switches the state to Dried. Clicks and tooltips
 * go to the dryer popup held by the Logic singleton, which applies effects, resets the slot and
 * gives the dry rate for the current weather.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class DryerSlot : TPBehavior {
    [SerializeField]
    protected DataFloatToStringTable[] _iconSpritesTables; // One per FoodChoice available
    [SerializeField]
    protected DataFloatToIntTable _fxSpritesTable;
    [SerializeField]
    protected UISprite _iconSprt;   // State correct food
    [SerializeField]
    protected UIProgressBar _drynessGauge;
    [SerializeField]
    protected GameObject _goodFxGo;
    [SerializeField]
    protected GameObject _badFxGo;
    [SerializeField]
    protected TPAnimatedDisplay _collectableAnim;

    // INTERNAL
    protected string _assignedItemId = null;    // To a specific FoodType to dry
    protected float _dryness = 0;
    protected UIButton _btn;
    /// <summary>
    /// Created lazily by _OnStateChanged, so listeners can subscribe at any time, even before
    /// Awake.
    /// </summary>
    protected DryerSlotStateEvent _onStateChanged;

    // Class members and debug --------------------------------------------------
    // State of the DryRack slot
    protected E_DryerSlotState _state = E_DryerSlotState.Error;

    [Serializable]
    public class DryerSlotDebug {
        public E_DryerSlotState NewState;
    }
    public DryerSlotDebug DbgDataDryerSlot;

    // Awake - Update - Destroy -------------------------------------------------
    protected override void Awake() {
        base.Awake();

        // Fetched before the state is set, so the Empty assignment below can update the button's
        // enabled flag.
        _btn = GetComponent<UIButton>();

        if(State == E_DryerSlotState.Error) {
            State = E_DryerSlotState.Empty;
        }
    }
    protected override void OnEnable() {
        base.OnEnable();

        if(_collectableAnim != null) {
            // Restarts the collect animation on every enable, because the State setter skips it
            // while the object is inactive in the hierarchy.
            StartCoroutine(_collectableAnim.Display(_IsCollectable));
        }
    }

    // INIT METHODS -------------------------------------------------------------

    public override void Init() {
        base.Init();

        // Re-broadcasts the current state so listeners added after Awake receive it too.
        _OnStateChanged.Invoke(AssignedItemInternalIndex, State);
    }

    /// <summary>
    /// Snapshot of id, state and dryness; the dryness is the clamped 0 to 100 value.
    /// </summary>
    public SavedData_DryerSlot GetSavedData() {
        SavedData_DryerSlot ret = new SavedData_DryerSlot();
        ret.AssignedItemId = _assignedItemId;
        ret.State = State;
        ret.Dryness = Dryness;

        return ret;
    }

    // Parameters REFRESHMENT ---------------------------------------------------
    public string AssignedItemId {
        get {
            return _assignedItemId;
        }
        set {
            _assignedItemId = value;

        }
    }
    /// <summary>
    /// Fixed mapping from item id to the index used by the sprite tables and the state event; any
    /// other id, including null, gives -1.
    /// </summary>
    protected int AssignedItemInternalIndex {
        get {
            switch(AssignedItemId) {
                case "Raw Meat":
                    return 0;
                case "Raw Fish":
                    return 1;
                case "Fresh Fruits":
                    return 2;
            }

            return -1;
        }
    }

    public E_DryerSlotState State {
        get {
            return _state;
        }
        set {
            _state = value;

            // Empty always wipes the item id and dryness; the Dryness setter cannot loop back here
            // because 0 never reaches 100.
            if(_state == E_DryerSlotState.Empty) {
                AssignedItemId = null;
                Dryness = 0f;
            }

            if(_btn != null) {
                // Only collectable states (Dried, Rotten, Stolen, with the object active) make the
                // slot clickable.
                _btn.isEnabled = _IsCollectable;
            }

            // FOOD CHOICE SPRITE
            if(_iconSprt != null) {
                string spriteName = null;
                // A missing table, an unknown item (index -1) or an out-of-range index leaves
                // spriteName null, which hides the icon.
                if(_iconSpritesTables != null
                    && AssignedItemInternalIndex >= 0
                    && AssignedItemInternalIndex < _iconSpritesTables.Length
                    && _iconSpritesTables[AssignedItemInternalIndex] != null) {

                    spriteName = _iconSpritesTables[AssignedItemInternalIndex].GetStringForValue((int)_state);
                }

                _iconSprt.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
                if(_iconSprt.gameObject.activeSelf) {
                    _iconSprt.spriteName = spriteName;
                }
            }

            // FX
            if(_fxSpritesTable != null) {
                // Both effect objects are set from this one value, so at most one of them is
                // shown.
                int isGoodValue = _fxSpritesTable.GetIntForValue((int)_state);

                if(_goodFxGo != null) {
                    _goodFxGo.SetActive(isGoodValue == 1);
                }
                if(_badFxGo != null) {
                    _badFxGo.SetActive(isGoodValue == -1);
                }
            }

            // Collectable anim
            if(_collectableAnim != null && gameObject.activeInHierarchy) {
                // Coroutines cannot start on an inactive object, so this is skipped there and
                // OnEnable catches up.
                StartCoroutine(_collectableAnim.Display(_IsCollectable));
            }

            // Dryness gauge
            if(_drynessGauge != null) {
                // _IsDrying also requires the slot's own object to be active.
                _drynessGauge.gameObject.SetActive(_IsDrying);
            }

            // Raised last, once every visual shows the new state; for an Empty slot the index is
            // -1 because its id was just cleared.
            _OnStateChanged.Invoke(AssignedItemInternalIndex, _state);
        }
    }

    public DryerSlotStateEvent _OnStateChanged {
        get {
            if(_onStateChanged == null) {
                _onStateChanged = new DryerSlotStateEvent();
            }

            return _onStateChanged;
        }
    }

    public float Dryness {
        get {
            return _dryness;
        }
        set {
            // Example: setting 130 stores 100 and fills the gauge to 1.0; setting 42.5 shows
            // 0.425.
            _dryness = Mathf.Clamp(value, 0, 100);

            if(_drynessGauge != null) {
                _drynessGauge.value = _dryness * 0.01f;
            }

            // The exact comparison holds because the clamp returns exactly 100 for any value at or
            // above it; each such assignment reruns the State setter, even when the slot is
            // already Dried.
            if(_dryness == 100) {
                State = E_DryerSlotState.Dried;
            }
        }
    }

    public bool _IsDrying {
        get {
            // activeSelf checks only this object, not its parents.
            return gameObject.activeSelf
            && State == E_DryerSlotState.Drying;
        }
    }

    public bool _IsCollectable {
        get {
            return gameObject.activeSelf
            && (State == E_DryerSlotState.Dried 
            || State == E_DryerSlotState.Rotten 
            || State == E_DryerSlotState.Stolen);
        }
    }

    // CLICK ACTIONS ------------------------------------------------------------
    public void OnBtnClicked() {
        // The popup applies the effects and resets this slot; the click itself changes nothing
        // here.
        TPSingleton<Logic>.Get().PopupsRef.DryerPopup.ApplyEffectsAndResetSlot(this);
    }

    // TOOLTIP ------------------------------------------------------------------
    public void OnTooltip( bool show ) {
        if(show) {
            // The localization key is built from the state's name, e.g. Drying gives
            // DryerSlotTooltip_Drying.
            string stateLocId = string.Format("DryerSlotTooltip_{0}", State);

            if(_IsDrying) {
                // Display remaining time
                Vector2 dryingRange = TPSingleton<Logic>.Get().PopupsRef.DryerPopup.GetDryRate(TPSingleton<DayManager>.Get()._WeatherManager.Weather);
                // Dryness is floored (57.8 shows as 57) and the weather's dry rate range is
                // written through the x-to-y format.
                UITooltip.Show(Localization.Format(stateLocId, Mathf.Floor(Dryness), TPHelpers.NguiFormattedSignedAndColoredVector2Display(dryingRange, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", false)));
            } else if(Localization.Exists(stateLocId)) {
                UITooltip.Show(Localization.Get(stateLocId));
            }
        } else {
            UITooltip.Hide();
        }
    }

    // UTILS --------------------------------------------------------------------
    protected override void DebugInputs() {
        base.DebugInputs();
    }

    // Debug --
    [ContextMenu("Dbg Set State")]
    protected void DbgSetState() {
        // Goes through the full State setter, so the visuals and the event update as they do in
        // play.
        State = DbgDataDryerSlot.NewState;
    }
}
