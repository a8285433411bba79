/*
 * Models one garden plot with three clamped values, plowing 0–100, growth 0–180 and humidity
 * 0–100, plus the seed planted in it, and mirrors them into its saved data on each change. A plot
 * is plowed to 100 before a seed can be planted. GrowPlantation raises growth, scaled down by the
 * distance between humidity and the seed's best value. From 80 growth, ExecuteAction harvests,
 * paying most near 100. Setters raise the plot events, and Refresh pushes the state to gauges,
 * labels and buttons.
 */
using System.Collections;
using UnityEngine;
using CydaRex;
using UnityEngine.Events;
using System;

public class GardenParcel : TPBehavior
{
    [Header("Header Refs")]
    [SerializeField] protected UILabel _parcelTitle;
    [SerializeField] protected UILabel _stateInfoLabel;
    [SerializeField] protected UISprite _stateInfoIcon;
    [Header("Gauges Refs")]
    [SerializeField] protected GenericTweeningGauge _growthGauge;
    [SerializeField] protected GenericTweeningGauge _growthBestValue;
    [SerializeField] protected GenericTweeningGauge _growthHarvestableValue;
    [SerializeField] protected GenericTweeningGauge _plowingGauge;
    [SerializeField] protected GenericTweeningGauge _humidityGauge;
    [SerializeField] protected GenericTweeningGauge _humidityBestValue;
    [Header("LowerPart Refs")]
    [SerializeField] protected UILabel _humidifyButtonInfo;
    [SerializeField] protected GameObject _harvestInfosHolder;
    [SerializeField] protected ItemQuantityDisplay _harvestedItem;
    [SerializeField] protected TweenAlpha _plantSeedHolder;
    [SerializeField] protected UIPlaySound _plantSeedSfxPlaySound;
    /// <summary>
    /// Indexed by the UsedSeed value kept in saved data: UseSeed stores a seed's position here and
    /// Load reads it back, so reordering this array changes which seed a save restores.
    /// </summary>
    [Space]
    [SerializeField] protected GardenSeed[] _seedTypes;

    /// <summary>
    /// Zero-based plot number, taken from the GameObject name in Awake.
    /// </summary>
    protected int _parcelIndex;
    protected SavedData_GardenParcel _savedData = new SavedData_GardenParcel();
    protected float _growth;
    public event UnityAction HumidityChanged;
    protected float _humidity;
    protected float _plowing;
    protected GardenSeed _usedSeed;
    protected FloatEvent _onPlotValueChanged;
    protected GardenGrowthEvent _onGrowthValueChanged;

    /// <summary>
    /// Game flag whose true value multiplies growth by 1.25.
    /// </summary>
    protected const string Fertilizer1_FlagID = "CAMP_ENTITY_Crops_Fertilizer1";

    // Display
    protected const string StateInfoPrefix = "GardenPopup_Parcel_Info_";
    protected const string StateIconPrefix = "UI_GardenPopUp_Portrait_";
    protected const string State_Plowed = "Plowed";
    protected const string State_Plowing = "PlowingInProgress";

    [Serializable]
    public class GardenParcelDebug
    {
        public float plowingToAdd;
        public float growthToAdd;
        public float humidityToAdd;
    }
    [Space(10f)]
    public GardenParcelDebug DbgDataGardenParcel;

    /// <summary>
    /// Clamped to 0–180. Throughout this class 80 is the harvestable threshold and 100 the best
    /// harvest point.
    /// </summary>
    protected float _Growth
    {
        get
        {
            return _growth;
        }
        set
        {
            // Every set, even to the same value, writes the save data and raises the growth event
            // with the current seed.
            _growth = Mathf.Clamp(value, 0, 180f);
            _SavedData.Growth = _growth;

            _OnGrowthValueChanged.Invoke(_usedSeed, _growth);
        }
    }
    public float _Humidity
    {
        get
        {
            return _humidity;
        }
        protected set
        {
            // Only an incoming value different from the stored one updates the save data and
            // raises HumidityChanged; unlike the other setters, an equal value is silent.
            if (_humidity != value)
            {
                _humidity = Mathf.Clamp(value, 0f, 100f);
                _SavedData.Humidity = _humidity;

                if (HumidityChanged != null)
                    HumidityChanged.Invoke();
            }
        }
    }
    protected float _Plowing
    {
        get
        {
            return _plowing;
        }
        set
        {
            _plowing = Mathf.Clamp(value, 0, 100f);
            _SavedData.Plowing = _plowing;

            _OnPlotValueChanged.Invoke(_plowing);
        }
    }
    /// <summary>
    /// Created lazily so the setters can invoke it during Load or Awake before any listener has
    /// subscribed.
    /// </summary>
    public FloatEvent _OnPlotValueChanged
    {
        get
        {
            if (_onPlotValueChanged == null)
            {
                _onPlotValueChanged = new FloatEvent();
            }
            return _onPlotValueChanged;
        }
    }
    public GardenGrowthEvent _OnGrowthValueChanged
    {
        get
        {
            if (_onGrowthValueChanged == null)
            {
                _onGrowthValueChanged = new GardenGrowthEvent();
            }
            return _onGrowthValueChanged;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The second space-separated word of the GameObject name is read as a 1-based number, so a
        // parcel named "Parcel 3" gets index 2.
        if (!int.TryParse(name.Split(' ')[1], out _parcelIndex))
        {
            TPDebug.LogError("Parcel index not setted correctly !");
            _parcelIndex = -1;
        }
        _parcelIndex--;

        // Labels are filled now and again on each language change; OnDestroy removes the handler.
        OnLocalize();
        Localization.onLocalize += OnLocalize;

        // Marker gauges on the 0–180 and 0–100 scales; their values are tweened in when a seed is
        // planted.
        _growthBestValue.Init(string.Empty, 100f, 180f);
        _growthHarvestableValue.Init(string.Empty, 80f, 180f);
        _humidityBestValue.Init(string.Empty, 0f, 100f);
    }

    protected void OnDestroy()
    {
        Localization.onLocalize -= OnLocalize;
    }

    public SavedData_GardenParcel _SavedData
    {
        get
        {
            return _savedData;
        }

        set
        {
            _savedData = value;
        }
    }

    public void Load(SavedData_GardenParcel savedData)
    {
        // The seed is cleared before the setters run, so the growth event reports no seed until
        // UseSeed restores it.
        _SavedData = savedData;
        _usedSeed = null;
        _Growth = _SavedData.Growth;
        _Humidity = _SavedData.Humidity;
        _Plowing = _SavedData.Plowing;

        // A stored index outside _seedTypes gives a null seed, which UseSeed ignores, so the plot
        // stays unplanted.
        int index = (int)_SavedData.UsedSeed;
        GardenSeed seed = (index >= 0 && index < _seedTypes.Length) ? _seedTypes[index] : null;
        UseSeed(seed);
    }

    public void Refresh()
    {
        _plowingGauge.Value = _Plowing;
        _growthGauge.Value = _Growth;
        _humidityGauge.Value = _Humidity;
        // The plant buttons appear only on a fully plowed, empty plot; the harvest panel appears
        // only once a planted plot reaches 80 growth.
        _plantSeedHolder.gameObject.SetActive(_Plowing == 100f && _usedSeed == null);
        _harvestInfosHolder.SetActive(_Growth >= 80f && _usedSeed != null);
        _growthGauge.gameObject.SetActive(_usedSeed != null);
        _plowingGauge.gameObject.SetActive(_usedSeed == null);

        _humidityBestValue.gameObject.SetActive(_usedSeed != null);

        if (_usedSeed != null)
        {
            _harvestedItem.AssignedItemId = _usedSeed._HarvestedItemID;

            _stateInfoLabel.text = _usedSeed._PlantName;
            _stateInfoIcon.spriteName = StateIconPrefix + _usedSeed.name;
            if (_Growth >= 80f)
            {
                // The harvest preview is the effect multiplier × the growth multiplier × the
                // seed's min and max quantity, each end rounded. For example, 1.2 × 1.0 × (4, 6)
                // gives (5, 7).
                Vector2 harvestQuantity = GetEffectMultiplier() * GetHarvestGrowthMultiplier() * _usedSeed._HarvestQuantity;
                _harvestedItem.ItemQuantityRange = new Vector2(Mathf.Round(harvestQuantity.x), Mathf.Round(harvestQuantity.y));
            }
        }
        else if (_Plowing < 100f)
        {
            _stateInfoIcon.spriteName = StateIconPrefix + State_Plowing;
            _stateInfoLabel.text = Localization.Get(StateInfoPrefix + State_Plowing);
        }
        else
        {
            _stateInfoIcon.spriteName = StateIconPrefix + State_Plowed;
            _stateInfoLabel.text = Localization.Get(StateInfoPrefix + State_Plowed);
        }
    }

    public override void Init()
    {
        base.Init();

        // Re-raises both events with the current values, so listeners added before Init see the
        // loaded state.
        _OnPlotValueChanged.Invoke(_plowing);
        _OnGrowthValueChanged.Invoke(_usedSeed, _growth);
    }

    /// <summary>
    /// A null seed is ignored. Otherwise the seed and its array position in the save are updated,
    /// the planting animation starts on Logic's coroutine runner, and the growth event fires.
    /// </summary>
    public void UseSeed(GardenSeed seed)
    {
        if (seed != null)
        {
            _usedSeed = seed;

            for (int i = 0; i < _seedTypes.Length; i++)
            {
                if (_seedTypes[i] == seed)
                {
                    _SavedData.UsedSeed = (E_GardenSeed)i;
                    break;
                }
            }

            Logic.Get().StartCoroutine(PlayUseSeedTransition());

            _OnGrowthValueChanged.Invoke(_usedSeed, _growth);
        }
    }

    /// <summary>
    /// Disables the plant buttons and tweens the three marker gauges in over half a second, then
    /// waits for all of them. It then plays the plant holder's alpha tween forward, rewinds it once
    /// it is disabled, and ends with a full Refresh.
    /// </summary>
    protected IEnumerator PlayUseSeedTransition()
    {
        UIButton[] plantButtons = _plantSeedHolder.GetComponentsInChildren<UIButton>();
        foreach (var plantButton in plantButtons)
        {
            plantButton.isEnabled = false;
        }

        if (_plantSeedSfxPlaySound != null)
            _plantSeedSfxPlaySound.Play();

        _humidityBestValue.gameObject.SetActive(true);
        _humidityBestValue.Value = 0f;
        Logic.Get().StartCoroutine(_humidityBestValue.TweenTo(_usedSeed._BestHumidity, .5f, -1));

        _plowingGauge.gameObject.SetActive(false);
        _growthGauge.gameObject.SetActive(true);
        _growthBestValue.gameObject.SetActive(true);
        _growthBestValue.Value = 0f;
        Logic.Get().StartCoroutine(_growthBestValue.TweenTo(100f, .5f, -1));
        _growthHarvestableValue.gameObject.SetActive(true);
        _growthHarvestableValue.Value = 0f;
        Logic.Get().StartCoroutine(_growthHarvestableValue.TweenTo(80f, .5f, -1));

        yield return new WaitWhile(()=> _humidityBestValue._Tweening || _growthBestValue._Tweening || _growthHarvestableValue._Tweening);

        _plantSeedHolder.PlayForward();
        yield return new WaitWhile(() => _plantSeedHolder.enabled);
        _plantSeedHolder.ResetToBeginning();

        Refresh();
    }

    public void AddDefaultHumidity()
    {
        // Adds a random amount from the configured humidify range, the same range shown on the
        // humidify button.
        AddHumidity(RandomManager.Random(DataLookup.__GARDEN_HUMIDIFY_RANGE.x, DataLookup.__GARDEN_HUMIDIFY_RANGE.y));
    }
    public void AddHumidity(float humidity)
    {
        _Humidity += humidity;

        // The gauge tweens to the clamped value, not to the raw sum.
        Logic.Get().StartCoroutine(_humidityGauge.TweenTo(_Humidity, -1, -1));
    }

    public bool _NeedToExecuteAction
    {
        get
        {
            // True when a harvest or a plowing step is pending, matching the two branches of
            // ExecuteAction.
            return _Growth >= 80f || _Plowing < 100f;
        }
    }

    /// <summary>
    /// Harvest takes precedence over plowing. A harvest rolls an integer in the seed's quantity
    /// range, scales it by effectBonus and the growth multiplier, and rounds; a roll of 5 with
    /// bonus 1.2 and multiplier 1.5 gives 9 items. It then empties the plot and lowers plowing by a
    /// random amount from the loss range. The plant buttons return only at 100 plowing.
    /// </summary>
    public void ExecuteAction(float effectBonus)
    {
        if (_Growth >= 80f)
        {
            int itemReceived = Mathf.RoundToInt(RandomManager.RandomInt((int)_usedSeed._HarvestQuantity.x, (int)_usedSeed._HarvestQuantity.y) * effectBonus * GetHarvestGrowthMultiplier());
            CActionEffect.GiveItem(_usedSeed._HarvestedItemID, itemReceived);

            _usedSeed = null;
            _SavedData.UsedSeed = E_GardenSeed.None;
            _Growth = 0;
            _Plowing -= RandomManager.Random(DataLookup.__GARDEN_HARVESTING_PLOWING_LOSS.x, DataLookup.__GARDEN_HARVESTING_PLOWING_LOSS.y);
        }
        else if (_Plowing < 100f)
        {
            float previousPloying = _Plowing;
            // Plow gain is effectBonus times a roll from the plow rate range, clamped at 100 by
            // the setter. The log entry records the values before and after.
            _Plowing += effectBonus * RandomManager.Random(DataLookup.__GARDEN_PLOW_RATE.x, DataLookup.__GARDEN_PLOW_RATE.y);

            TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(
                new DLE_Plowing(
                    TPSingleton<DayManager>.Get()._CurrentlyActingCampEntity,
                    previousPloying, _Plowing
                )
            );
        }
    }

    public void GrowPlantation()
    {
        // Growth per call is (1 − humidity malus) × a roll in the seed's growth range × the
        // fertilizer multiplier. For example, malus 0.18, roll 10 and fertilizer 1.25 give 10.25.
        if (_usedSeed != null)
            _Growth += (1f - GetHumidityGrowthMalus()) * RandomManager.Random(_usedSeed._GrowthRate.x, _usedSeed._GrowthRate.y) * GetGrowthRateUpgradeMultiplier();
    }

    public void OnLocalize()
    {
        // The title shows the index 1-based.
        _parcelTitle.text = Localization.Format("GardenPopup_Parcel_Title", (_parcelIndex + 1).ToString());
        _plowingGauge.Init(Localization.Get("GardenPopup_Parcel_Plowing"), _Plowing, 100f);
        _growthGauge.Init(Localization.Get("GardenPopup_Parcel_Growth"), _Growth, 180f);
        _humidityGauge.Init(Localization.Get("GardenPopup_Parcel_Humidity"), _Humidity, 100f);
        _humidifyButtonInfo.text = Localization.Format("GardenPopup_Parcel_HumidifyInfo",
                                                        DataLookup.__GARDEN_HUMIDIFY_RANGE.x,
                                                        DataLookup.__GARDEN_HUMIDIFY_RANGE.y);
    }

    public void OnGrowthTooltip(bool show)
    {
        if (show && _usedSeed != null)
        {
            // Uses the same factors as GrowPlantation, applied to both ends of the seed's growth
            // range; the harvest threshold shown is 80.
            float growthMultiplier = GetGrowthRateUpgradeMultiplier() * (1f - GetHumidityGrowthMalus());
            string tooltip = Localization.Format(
                "GardenPopup_Parcel_Tooltip_Growth",
                Mathf.Round(growthMultiplier * _usedSeed._GrowthRate.x).NguiFormattedColoredFloatDisplay(),
                Mathf.Round(growthMultiplier * _usedSeed._GrowthRate.y).NguiFormattedColoredFloatDisplay(),
                80f
            );

            // The malus is shown as a negative percentage, and only when it rounds to a nonzero
            // value; 0.18 becomes -18.
            int humidityMalus = Mathf.RoundToInt(GetHumidityGrowthMalus() * 100);
            if (humidityMalus != 0)
            {
                string malusInfo = Localization.Format(
                    "GardenPopup_Parcel_Tooltip_Growth_HumidityMalus",
                    ((float)-humidityMalus).NguiFormattedColoredFloatDisplay(false, true)
                );
                tooltip = string.Format("{0} {1}", tooltip, malusInfo);
            }

            UITooltip.Show(tooltip);
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void OnHumidityTooltip(bool show)
    {
        if (show)
        {
            // Shows the popup's nightly humidity range for the current weather, the same lookup
            // ApplyNightEffects uses.
            var weatherEffect = Logic.Get().PopupsRef.GardenPopup.GetNightHumidityChange(TPSingleton<DayManager>.Get()._WeatherManager.Weather);
            UITooltip.Show(
                Localization.Format("GardenPopup_Parcel_Tooltip_Humidity",
                    Mathf.Round(weatherEffect.x).NguiFormattedColoredFloatDisplay(),
                    Mathf.Round(weatherEffect.y).NguiFormattedColoredFloatDisplay(),
                    TPSingleton<DayManager>.Get()._WeatherManager._WeatherName
                )
            );
        }
        else
        {
            UITooltip.Hide();
        }
    }

    public void OnPlowingTooltip(bool show)
    {
        // Plowing details are shown only while no seed is planted.
        if (show && _usedSeed == null)
        {
            float multiplier = GetEffectMultiplier();
            UITooltip.Show(Localization.Format("GardenPopup_Parcel_Tooltip_Plowing",
                Mathf.Round(multiplier * DataLookup.__GARDEN_PLOW_RATE.x).NguiFormattedColoredFloatDisplay(),
                Mathf.Round(multiplier * DataLookup.__GARDEN_PLOW_RATE.y).NguiFormattedColoredFloatDisplay()
            ));
        }
        else
        {
            UITooltip.Hide();
        }
    }

    /// <summary>
    /// Grows linearly with the distance from the seed's best humidity and is capped at 0.45 from 50
    /// points away. Humidity 70 with best 50 gives 20 × 0.45 / 50 = 0.18. A planted seed is
    /// required.
    /// </summary>
    protected float GetHumidityGrowthMalus()
    {
        float humidityMalus = Mathf.Abs(_Humidity - _usedSeed._BestHumidity);
        return humidityMalus > 50f ? 0.45f : humidityMalus * 0.45f / 50f;
    }

    protected float GetGrowthRateUpgradeMultiplier()
    {
        GameFlag fertilizerUpgrade0_Flag = TPSingleton<GameFlags>.Get().GetFlag(Fertilizer1_FlagID);
        if (fertilizerUpgrade0_Flag != null && fertilizerUpgrade0_Flag.value)
            return 1.25f;

        return 1f;
    }
    
    protected float GetHarvestGrowthMultiplier()
    {
        // Growth is measured from the best point, 100. Above it the zone spans 100–180, below it
        // 80–100. Closeness (1 at 100, 0 at the zone edge) is remapped onto the after-best or
        // before-best range: growth 140 gives 1 − 40/80 = 0.5, and growth 90 gives 1 − 10/20 =
        // 0.5. Mathf.Sign(0) is 1, so exactly 100 counts as after-best.
        float currentGrowth = _Growth - 100f;
        bool inPositiveZone = Mathf.Sign(currentGrowth) >= 0;
        float zoneAmplitude = Mathf.Abs((inPositiveZone ? 180f : 80f) - 100f);
        currentGrowth = 1f - Mathf.Clamp01(Mathf.Abs(currentGrowth) / zoneAmplitude);
        Vector2 multRange = inPositiveZone ? DataLookup.__GARDEN_HARVESTING_AFTER_BEST_MULT_RANGE : DataLookup.__GARDEN_HARVESTING_BEFORE_BEST_MULT_RANGE;
        return currentGrowth.Remap(0, 1, multRange.x, multRange.y);
    }

    protected float GetEffectMultiplier()
    {
        // Uses the x component of the Crops camp entity's first action estimate, computed for its
        // assigned characters.
        var camp = Logic.Get().GetCampEntity("Crops");
        return camp.GetActionEstimatedResults(0, camp._AssignedCharacters).x;
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    /// <summary>
    /// These editor context-menu helpers add the debug amounts through the clamping setters, then
    /// refresh the display.
    /// </summary>
    [ContextMenu("Plow!")]
    void PlowDbg()
    {
        _Plowing += DbgDataGardenParcel.plowingToAdd;
        Refresh();
    }
    [ContextMenu("Grow!")]
    void GrowDbg()
    {
        _Growth += DbgDataGardenParcel.growthToAdd;
        Refresh();
    }
    [ContextMenu("Water!")]
    void HumidifyDbg()
    {
        _Humidity += DbgDataGardenParcel.humidityToAdd;
        Refresh();
    }
}
