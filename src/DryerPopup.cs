using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The drying rack's popup, which also runs the rack. The player puts a food to dry in an empty
/// slot (its drying effect list takes the food and the salt); each night every drying slot may be
/// stolen from, may rot (more likely in wet weather) or dries by the weather's dry rate, and is
/// Dried at 100. Clicking a dried, rotten or stolen slot collects it (the food's collect effect
/// list, or the rotten one) and empties it.
/// </summary>
public class DryerPopup : CampEntityBasicPopup
{
    #region Nested types

    /// <summary>A food the rack can dry.</summary>
    [Serializable]
    public class DryableFood
    {
        public string ItemId;
        [Tooltip("Effect list run when the food is put to dry (it takes the food and what drying it costs).")]
        public string DryEffectListId;
        [Tooltip("Effect list run when the dried food is collected.")]
        public string CollectEffectListId;
        [Tooltip("What the inventory must hold, beside the food, to put it to dry (what its drying effect list takes).")]
        public DataInventoryEntry[] RequiredItems;
        [Tooltip("The button putting this food to dry.")]
        public UIButton DryBtn;
        [Tooltip("The slots this food can dry in; none for any slot of the rack.")]
        public DryerSlot[] Slots;

        public DryableFood()
        {
        }

        public DryableFood(string itemId, string dryEffectListId, string collectEffectListId)
        {
            ItemId = itemId;
            DryEffectListId = dryEffectListId;
            CollectEffectListId = collectEffectListId;
        }
    }

    /// <summary>How a weather affects the drying food, per night.</summary>
    [Serializable]
    public class WeatherDryingEffect
    {
        public E_Weather Weather;
        [Tooltip("Dryness (0 to 100) gained per night, as a random value in [x, y].")]
        public Vector2 DryRate;
        [Tooltip("Chance (in percent) that a drying food rots during the night.")]
        public float RotProbability;
    }

    /// <summary>A multiplier applied to a probability while a flag is up.</summary>
    [Serializable]
    public class FlaggedProbabilityMultiplier
    {
        public string FlagId;
        public float Multiplier = 1f;
    }

    #endregion

    #region Inspector

    [Header("SUBCLASS: DryerPopup", order = -1)]
    [Header("Refs")]
    [SerializeField]
    protected List<DryerSlot> _slots = new List<DryerSlot>();

    [Header("Foods")]
    [SerializeField]
    protected DryableFood[] _foods = new DryableFood[]
    {
        new DryableFood("Raw Meat", "CAMP_CA_DryMeat", "CAMP_CA_CollectDriedMeal"),
        new DryableFood("Raw Fish", "CAMP_CA_DryFish", "CAMP_CA_CollectDriedMeal"),
        new DryableFood("Fresh Fruits", "CAMP_CA_DryFruit", "CAMP_CA_CollectDriedFruit")
    };
    [SerializeField, Tooltip("Effect list run when a rotten food is collected.")]
    protected string _collectRottenEffectListId = "CAMP_CA_CollectRottenFood";

    [Header("Night evolution")]
    [SerializeField]
    protected WeatherDryingEffect[] _weatherDryingEffects;
    [SerializeField, Tooltip("Dry rate of a weather missing from the list above.")]
    protected Vector2 _defaultDryRate;
    [SerializeField, Tooltip("Rot probability (percent) of a weather missing from the list above.")]
    protected float _defaultRotProbability;
    [SerializeField, Tooltip("Multipliers of the rot probability while their flag is up.")]
    protected FlaggedProbabilityMultiplier[] _rotProbabilityFlaggedMultipliers;
    [SerializeField, Tooltip("Chance (in percent) that a drying food is stolen during the night.")]
    protected float _stolenProbability;
    [SerializeField, Tooltip("Multipliers of the stolen probability while their flag is up.")]
    protected FlaggedProbabilityMultiplier[] _stolenProbabilityFlaggedMultipliers;

    #endregion

    #region Init

    protected override void Awake()
    {
        base.Awake();

        if (_foods != null)
        {
            for (int i = 0; i < _foods.Length; i++)
            {
                DryableFood food = _foods[i];
                if (food != null && food.DryBtn != null)
                {
                    food.DryBtn.onClick.Add(new EventDelegate(() => PlaceFoodToDry(food)));
                }
            }
        }
    }

    /// <summary>
    /// Called once the game is loaded: each slot announces its state again, and the buttons follow
    /// the slots and the inventory from then on.
    /// </summary>
    public override void Init()
    {
        base.Init();

        for (int i = 0; i < _slots.Count; i++)
        {
            if (_slots[i] == null)
            {
                continue;
            }
            _slots[i]._OnStateChanged.RemoveListener(OnSlotStateChanged);
            _slots[i]._OnStateChanged.AddListener(OnSlotStateChanged);
            _slots[i].Init();
        }

        TPSingleton<Inventory>.Get()._OnInventoryChanged.RemoveListener(OnInventoryChanged);
        TPSingleton<Inventory>.Get()._OnInventoryChanged.AddListener(OnInventoryChanged);
        RefreshDryButtons();
    }

    #endregion

    #region Save

    /// <summary>
    /// The state of each slot, in slot order. Used when saving the camp.
    /// </summary>
    public List<SavedData_DryerSlot> GetDryerSlotsSavedData()
    {
        List<SavedData_DryerSlot> result = new List<SavedData_DryerSlot>();
        for (int i = 0; i < _slots.Count; i++)
        {
            result.Add(_slots[i].GetSavedData());
        }
        return result;
    }

    /// <summary>
    /// Gives each slot its saved state. Saved entries beyond the slot count are ignored.
    /// </summary>
    public void Load(List<SavedData_DryerSlot> savedData)
    {
        for (int i = 0; i < savedData.Count && i < _slots.Count; i++)
        {
            SavedData_DryerSlot data = savedData[i];
            DryerSlot slot = _slots[i];
            if (data.State == E_DryerSlotState.Empty || data.State == E_DryerSlotState.Error)
            {
                slot.State = E_DryerSlotState.Empty;
                continue;
            }

            slot.AssignedItemId = string.IsNullOrEmpty(data.AssignedItemId) ? null : data.AssignedItemId;
            slot.State = data.State;
            if (data.State == E_DryerSlotState.Drying)
            {
                slot.Dryness = data.Dryness;
            }
        }
    }

    #endregion

    #region Display

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        RefreshDryButtons();
    }

    /// <summary>
    /// A food can be put to dry while a slot for it is empty and the inventory holds some, and what
    /// drying it takes.
    /// </summary>
    protected void RefreshDryButtons()
    {
        if (_foods == null)
        {
            return;
        }

        for (int i = 0; i < _foods.Length; i++)
        {
            if (_foods[i] != null && _foods[i].DryBtn != null)
            {
                _foods[i].DryBtn.isEnabled = CanDry(_foods[i]);
            }
        }
    }

    protected void OnSlotStateChanged(int itemIndex, E_DryerSlotState state)
    {
        RefreshDryButtons();
    }

    protected void OnInventoryChanged(DataInventoryEntry entry, int offset)
    {
        RefreshDryButtons();
    }

    #endregion

    #region Drying

    protected bool CanDry(DryableFood food)
    {
        if (food == null || GetEmptySlot(food) == null || TPSingleton<Inventory>.Get().GetItemQuantity(food.ItemId) <= 0)
        {
            return false;
        }
        if (food.RequiredItems != null)
        {
            for (int i = 0; i < food.RequiredItems.Length; i++)
            {
                if (food.RequiredItems[i] != null && TPSingleton<Inventory>.Get().GetItemQuantity(food.RequiredItems[i].ItemId) < food.RequiredItems[i].Quantity)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The first empty slot, among the active slots the food can dry in; null if none.
    /// </summary>
    protected DryerSlot GetEmptySlot(DryableFood food)
    {
        bool anySlot = food.Slots == null || food.Slots.Length == 0;
        for (int i = 0; i < _slots.Count; i++)
        {
            DryerSlot slot = _slots[i];
            if (slot == null || !slot.gameObject.activeSelf || slot.State != E_DryerSlotState.Empty)
            {
                continue;
            }
            if (anySlot || Array.IndexOf(food.Slots, slot) >= 0)
            {
                return slot;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts the food to dry in its first empty slot, paying its drying effect list.
    /// </summary>
    protected void PlaceFoodToDry(DryableFood food)
    {
        if (!CanDry(food))
        {
            return;
        }

        DryerSlot slot = GetEmptySlot(food);
        if (!string.IsNullOrEmpty(food.DryEffectListId))
        {
            DataUsableItemEffectList effects = DataLookup.GetEffectsList(food.DryEffectListId);
            if (effects != null)
            {
                effects.Execute(null);
            }
        }

        slot.AssignedItemId = food.ItemId;
        slot.State = E_DryerSlotState.Drying;
        slot.Dryness = 0f;
        RefreshDryButtons();
    }

    /// <summary>
    /// The night passes on the rack: each drying food may be stolen, else may rot, else dries by
    /// the weather's dry rate.
    /// </summary>
    [ContextMenu("Slots Live Their Own Life")]
    public void SlotsLiveTheirOwnLife()
    {
        E_Weather weather = TPSingleton<DayManager>.Get()._WeatherManager.Weather;
        float stolenProbability = GetStolenProbability();
        float rotProbability = GetRotProbability(weather);
        Vector2 dryRate = GetDryRate(weather);

        for (int i = 0; i < _slots.Count; i++)
        {
            DryerSlot slot = _slots[i];
            if (slot == null || !slot._IsDrying)
            {
                continue;
            }

            if (RandomManager.RandomBool(stolenProbability / 100f))
            {
                slot.State = E_DryerSlotState.Stolen;
            }
            else if (RandomManager.RandomBool(rotProbability / 100f))
            {
                slot.State = E_DryerSlotState.Rotten;
            }
            else
            {
                slot.Dryness += RandomManager.Random(dryRate.x, dryRate.y);
            }
        }
    }

    /// <summary>
    /// Collects a dried, rotten or stolen slot: the dried food or the rotten food goes to the
    /// inventory (nothing for a stolen one), and the slot is emptied.
    /// </summary>
    public void ApplyEffectsAndResetSlot(DryerSlot slot)
    {
        if (slot == null || !slot._IsCollectable)
        {
            return;
        }

        string effectListId = null;
        if (slot.State == E_DryerSlotState.Dried)
        {
            DryableFood food = GetFood(slot.AssignedItemId);
            effectListId = food != null ? food.CollectEffectListId : null;
        }
        else if (slot.State == E_DryerSlotState.Rotten)
        {
            effectListId = _collectRottenEffectListId;
        }

        if (!string.IsNullOrEmpty(effectListId))
        {
            DataUsableItemEffectList effects = DataLookup.GetEffectsList(effectListId);
            if (effects != null)
            {
                effects.Execute(null);
            }
        }

        slot.State = E_DryerSlotState.Empty;
        RefreshDryButtons();
    }

    protected DryableFood GetFood(string itemId)
    {
        return _foods == null || string.IsNullOrEmpty(itemId) ? null : Array.Find(_foods, f => f != null && f.ItemId == itemId);
    }

    #endregion

    #region Rates

    /// <summary>
    /// Dryness (0 to 100) a drying food gains in a night of this weather, as a [min, max] range.
    /// </summary>
    public Vector2 GetDryRate(E_Weather weather)
    {
        WeatherDryingEffect effect = GetWeatherDryingEffect(weather);
        return effect != null ? effect.DryRate : _defaultDryRate;
    }

    /// <summary>
    /// Chance, in percent (rounded), that a drying food rots in a night of this weather, with the
    /// difficulty's rotting multiplier and the flagged multipliers.
    /// </summary>
    public float GetRotProbability(E_Weather weather)
    {
        WeatherDryingEffect effect = GetWeatherDryingEffect(weather);
        float probability = effect != null ? effect.RotProbability : _defaultRotProbability;

        float difficultyMultiplier = 1f;
        TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.RotingChancesMultiplier, ref difficultyMultiplier);
        probability *= difficultyMultiplier * GetFlaggedMultiplier(_rotProbabilityFlaggedMultipliers);

        return Mathf.Round(Mathf.Clamp(probability, 0f, 100f));
    }

    protected float GetStolenProbability()
    {
        return Mathf.Clamp(_stolenProbability * GetFlaggedMultiplier(_stolenProbabilityFlaggedMultipliers), 0f, 100f);
    }

    protected WeatherDryingEffect GetWeatherDryingEffect(E_Weather weather)
    {
        return _weatherDryingEffects == null ? null : Array.Find(_weatherDryingEffects, e => e != null && e.Weather == weather);
    }

    protected static float GetFlaggedMultiplier(FlaggedProbabilityMultiplier[] multipliers)
    {
        float multiplier = 1f;
        if (multipliers == null)
        {
            return multiplier;
        }

        for (int i = 0; i < multipliers.Length; i++)
        {
            if (multipliers[i] == null || string.IsNullOrEmpty(multipliers[i].FlagId))
            {
                continue;
            }
            GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(multipliers[i].FlagId);
            if (flag != null && flag.value)
            {
                multiplier *= multipliers[i].Multiplier;
            }
        }
        return multiplier;
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
