/*
 * Holds the camp's current weather and everything keyed on it. Each day, ComputeDayWeather draws
 * the next weather from weights in a row of _probabilities selected by the current weather.
 * Setting Weather raises _OnWeatherChanged, then updates the HUD icon and the drought bloom.
 * Lookup tables keyed by the weather's integer value supply daytime gain multipliers and the names
 * of night effect lists, which the Apply methods run on living characters or the camp. Init must
 * run first so the night-start listener, which turns the bloom off, is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Sirenix.OdinInspector;

/// <summary>
/// This script manage the weather state of camp and handle its effects
/// </summary>
[System.Serializable]
public class WeatherManager
{
    /// <summary>
    /// One row per current weather, indexed by (int)Weather. Entry i names the difficulty modifier
    /// whose value is the weight of changing to weather i.
    /// </summary>
    [SerializeField]
    [ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
    private E_DifficultyModifierIDArrayWrapper[] _probabilities;
    /// <summary>
    /// Unity cannot serialize nested arrays, so each row is wrapped in a struct with an indexer and
    /// Length.
    /// </summary>
    [System.Serializable]
    private struct E_DifficultyModifierIDArrayWrapper
    {
        [SerializeField]
        [ListDrawerSettings(OnBeginListElementGUI = "OnBeginListElementGUI", OnEndListElementGUI = "OnEndListElementGUI")]
        private E_DifficultyModifierID[] _list;
        public E_DifficultyModifierID this[int index]
        {
            get { return _list[index]; }
            set { _list[index] = value; }
        }
        public int Length { get { return _list.Length; } }
    }

    #region Daytime gameplay effets
    [Header("Daytime gameplay effects")]
    [SerializeField]
    protected DataFloatToFloatTable _fatigueGainMultipliers;
    [SerializeField]
    protected DataFloatToFloatTable _depressionGainMultipliers;
    [SerializeField]
    protected DataFloatToStringTable _waterEffectsIDs;
    #endregion

    #region night time gameplay effets
    [Header("Night time gameplay effects")]
    [SerializeField]
    protected DataFloatToStringTable _nightFatigueEffectsIDs;
    [SerializeField]
    protected DataFloatToStringTable _nightDepressionEffectsIDs;
    [SerializeField]
    protected DataFloatToStringTable _fireOverNightEffectsIDs;
    #endregion

    #region References

    [Header("Refs")]
    [SerializeField]
    protected UIButton _weatherBtn;
    [SerializeField]
    protected UIButton _weatherBtnIcon;

    #endregion // References

    #region FXs References

    [Header("FXs Refs")]
    [SerializeField]
    protected Bloom _droughtBloom;

    #endregion // FXs References

    #region Display

    [Header("Display")]
    [SerializeField]
    protected DataFloatToColorTable _weatherToColor;

    #endregion // Display

    #region fields

    /// <summary>
    /// Starts at E_Weather's default value, and the setter's side effects do not run for it.
    /// </summary>
    protected E_Weather _weather;

    #endregion // fields

    #region callbacks

    private WeatherEvent _onWeatherChanged = null;

    #endregion // callbacks

    #region Evolution

    [Header("Evolution")]
    [SerializeField]
    [Tooltip("Before this day, the weather can't change")]
    protected int _startsChangingAfterDay = 2;

    [SerializeField]
    protected Vector2 _campEntityDamageDueToStormRange = Vector2.one;
    #endregion // Evolution

    // Public methods
    // -------------------------------------------------
    public void Init()
    {
        // The result replaces the stored range before any storm damage code reads it through
        // _CampEntityDamageDueToStormRange.
        _campEntityDamageDueToStormRange = TPHelpers.EnsureVectorIsMinMax(_campEntityDamageDueToStormRange);
        // Registered once per Init call, so calling Init twice adds the listener twice.
        TPSingleton<DayManager>.Get(false)._OnNightStarted.AddListener(OnNightStart);
    }

    /// <summary>
    /// Current weather of the camp
    /// </summary>
    public E_Weather Weather
    {
        get { return _weather; }
        set
        {
            _weather = value;
            // Listeners run before the HUD and bloom refresh, and setting the same weather again
            // still raises the event.
            _OnWeatherChanged.Invoke(_weather);
            RefreshHudElements();
            RefreshVisualEffects();
        }
    }

    public WeatherEvent _OnWeatherChanged
    {
        get
        {
            // Created on first access, so listeners can subscribe before Init or any weather
            // change.
            if (null == _onWeatherChanged)
            {
                _onWeatherChanged = new WeatherEvent();
            }
            return _onWeatherChanged;
        }
    }

    /// <summary>
    /// Use this when the day end to decide what weather is next day
    /// </summary>
    public void ComputeDayWeather()
    {
        // Before day _startsChangingAfterDay the weather stays unchanged and no event is raised.
        if(TPSingleton<DayManager>.Get(false)._DayNumber < _startsChangingAfterDay)
        { 
            return;
        }
        if ((int)Weather < _probabilities.Length)
        {
            // probaHelper holds cumulative weights: with weights 2, 0, 3 it becomes 2, 2, 5.
            float[] probaHelper = new float[(int)_probabilities[(int)Weather].Length];
            for (int i = 0; i < _probabilities[(int)Weather].Length; i++)
            {
                float modifier = 0f;
                TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(_probabilities[(int)Weather][i], ref modifier);
                if (i > 0)
                {
                    probaHelper[i] = probaHelper[i - 1] + modifier;
                }
                else
                {
                    probaHelper[i] = modifier;
                }
            }
            // rand falls between 0 and the total weight, both ends included.
            float rand = Random.Range(0f, probaHelper[probaHelper.Length - 1]);
            for (int i = 0; i < probaHelper.Length; i++)
            {
                // With 2, 2, 5, rand 1.5 stops at i = 0, and rand 3 skips 0 and 1 and picks 2.
                // Exactly 2 picks 0.
                if (rand <= probaHelper[i])
                {
                    // A cumulative sum equal to the previous one marks a zero weight, and that
                    // weather is never chosen.
                    if ((i > 0 && probaHelper[i] > probaHelper[i-1]) || (i==0 && probaHelper[i] != 0f))
                    {
                        Weather = (E_Weather)i;
                        return;
                    }
                }
            }
            // Reached when every weight is zero: rand is 0, entry 0 has zero weight, and the later
            // sums are not greater.
            Debug.LogErrorFormat("random is {0} > max weight {1}", rand, probaHelper[probaHelper.Length - 1]);
        }
        else
        {
            Debug.LogErrorFormat("the weather probabilities array is too short \"{0}\" (weather value \"{1}\"[{2}])", _probabilities.Length, Weather, (int)Weather);
        }
    }

    public void RefreshHudElements()
    {
        if (null != _weatherBtnIcon)
        {
            // The sprite name is built from the enum name, so the atlas needs one
            // "UI_Weather_Small_" sprite for each weather.
            _weatherBtnIcon.normalSprite = "UI_Weather_Small_"+Weather.ToString();
        }
    }

    /// <summary>
    /// this function will set the good state for weather visual effects
    /// </summary>
    /// <param name="forceDisable"></param>
    public void RefreshVisualEffects(bool forceDisable = false)
    {
        if (null != _droughtBloom)
        {
            // forceDisable wins over the weather, and the bloom is on only in drought.
            _droughtBloom.enabled = !forceDisable && Weather == E_Weather.Drought;
        }
    }

    public UIButton _WeatherBtn
    {
        get { return _weatherBtn; }
    }

    public string _WeatherName
    {
        get
        {
            return Localization.Get(Weather.ToString());
        }
    }

    public string _WeatherPortraitSpritename
    {
        get
        {
            return "UI_WeatherPopUp_Portrait_" + Weather.ToString();
        }
    }

    public float GetFatigueGainMultiplier()
    {
        float? retVal = _fatigueGainMultipliers.GetFloatForStrictValue((int)Weather);
        // With no exact entry for the current weather the multiplier is 1, which leaves the gain
        // as it is.
        return retVal.HasValue ? retVal.Value : 1f;
    }

    public float GetDepressionGainMultiplier()
    {
        float? retVal = _depressionGainMultipliers.GetFloatForStrictValue((int)Weather);
        return retVal.HasValue ? retVal.Value : 1f;
    }

    public DataUsableItemEffectList GetFatigueEffectList()
    {
        string listName =_nightFatigueEffectsIDs.GetStringForStrictValue((int)Weather);
        // An empty or missing name in the table gives null, so callers must allow for no effects
        // in that weather.
        return !string.IsNullOrEmpty(listName) ? DataLookup.GetEffectsList(listName) : null; ;
    }

    public DataUsableItemEffectList GetDepressionEffectList()
    {
        string listName = _nightDepressionEffectsIDs.GetStringForStrictValue((int)Weather);
        return !string.IsNullOrEmpty(listName) ? DataLookup.GetEffectsList(listName) : null;
    }

    public DataUsableItemEffectList GetFireEffectList()
    {
        string listName = _fireOverNightEffectsIDs.GetStringForStrictValue((int)Weather);
        return !string.IsNullOrEmpty(listName) ? DataLookup.GetEffectsList(listName) : null;
    }

    public DataUsableItemEffectList GetDiseaseEffectList()
    {
        // No table is used here: the list name comes from the enum name, and the result is passed
        // on directly.
        return DataLookup.GetEffectsList("Weather_Night_Disease_" + Weather.ToString());
    }

    public DataUsableItemEffectList GetWaterEffectList()
    {
        string listName = _waterEffectsIDs.GetStringForStrictValue((int)Weather);
        return !string.IsNullOrEmpty(listName) ? DataLookup.GetEffectsList(listName) : null;
    }

    public Vector2 _CampEntityDamageDueToStormRange
    {
        get
        {
            return _campEntityDamageDueToStormRange;
        }
    }

    public string GetColoredName(E_Weather weather)
    {
        Color? color = _weatherToColor.GetColorForStrictValue((int)weather);
        // White is used when the table has no color for that weather.
        return TPHelpers.NguiFormattedColoredStringDisplay(Localization.Get(weather.ToString()), color.HasValue ? color.Value : Color.white);
    }

    public void ApplyFatigueEffects()
    {
        List<CharacterEntity> chars = TPSingleton<CharactersManager>.Get(false)._Characters;
        DataUsableItemEffectList fatigueEffects = GetFatigueEffectList();
        int charCount = chars.Count;
        if (null != fatigueEffects)
        {
            for (int i = 0; i < charCount; ++i)
            {
                if (null != chars[i] && !chars[i]._IsDead)
                {
                    // Each character gets its own one-element list, so the effects run once per
                    // living character.
                    fatigueEffects.Execute(new List<CharacterEntity>() { chars[i] });
                }
            }
        }
    }

    public void ApplyDepressionEffects()
    {
        List<CharacterEntity> chars = TPSingleton<CharactersManager>.Get(false)._Characters;
        DataUsableItemEffectList depressionEffects = GetDepressionEffectList();
        int charCount = chars.Count;
        if (null != depressionEffects)
        {
            for (int i = 0; i < charCount; ++i)
            {
                if (null != chars[i] && !chars[i]._IsDead)
                {
                    depressionEffects.Execute(new List<CharacterEntity>() { chars[i] });
                }
            }
        }
    }

    public void ApplyFireDecreaseOverNight()
    {
        string fireEffectsListName = _fireOverNightEffectsIDs.GetStringForStrictValue((int)Weather);
        if (!string.IsNullOrEmpty(fireEffectsListName))
        {
            DataUsableItemEffectList fireOverNightEffects = DataLookup.GetEffectsList(fireEffectsListName);
            if (null != fireOverNightEffects)
            {
                // This list runs with null as its target list, since it acts on the camp fire
                // rather than on characters.
                fireOverNightEffects.Execute(null);
            }
        }
    }

    // Private methods
    // -------------------------------------------------
    private void OnNightStart()
    {
        // Turns the bloom off at night whatever the weather; the next Weather set or refresh
        // without forceDisable turns it back on.
        RefreshVisualEffects(true);
    }

    public void OnTooltip(bool show)
    {
        if(show)
        {
            // The tooltip key is built from the enum name, so each weather needs a
            // "Weather_Tooltip_" localization entry.
            UITooltip.Show(Localization.Get("Weather_Tooltip_" + Weather.ToString()));
        }
        else
        {
            UITooltip.Hide();
        }
    }
}
