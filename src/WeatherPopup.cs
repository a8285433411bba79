/*
 * Builds a weather popup from WeatherManager's current weather before the base popup is displayed.
 * It fills four groups in turn: day gain multipliers and water gains, the weather's own night
 * effects, the usual night effects, and special effects from the built meat dryer, the built crops
 * and storm damage. Most rows are hidden when their value is zero or their source is missing, each
 * grid is repositioned after its rows are toggled, and placeholder icons stand in when a group has
 * nothing to show. Effect ranges are estimated results normalized by EnsureVectorIsMinMax and stay
 * zero when a list is null.
 */
using UnityEngine;

public class WeatherPopup : FadingPopup
{
    [Header("SUBCLASS: WeatherPopup", order = -1)] [Header("General refs")] [SerializeField] protected UILabel _weatherName;
    [SerializeField] protected UISprite _weatherIcon;

    [Header("Day effects refs")]
    [SerializeField] protected UIGrid _stateGainMultiplierHolder;
    [SerializeField] protected UILabel _fatigueGainMultiplier;
    [SerializeField] protected UILabel _depressionGainMultiplier;
    [SerializeField] protected UISprite _noStateMultiplier;

    [SerializeField] protected UILabel _waterGains;
    [SerializeField] protected UISprite _noWaterGain;

    [Header("Night effects refs")]
    [SerializeField] protected UIGrid _weatherChangeHolder;
    [SerializeField] protected UILabel _weatherFatigueChange;
    [SerializeField] protected UILabel _weatherDepressionChange;
    [SerializeField] protected UILabel _weatherFireDecrease;
    [SerializeField] protected UISprite _noNightWeatherEffects;

    [Space]
    [SerializeField] protected UIGrid _normalChangeHolder;
    [SerializeField] protected UILabel _normalFatigueChange;
    [SerializeField] protected UILabel _normalDepressionChange;
    [SerializeField] protected UILabel _normalFireDecrease;

    [Header("Special effects refs")]
    [SerializeField] protected UIGrid _campEntityEffectsHolder;
    [SerializeField] protected UILabel _gardenEffect;
    [SerializeField] protected UILabel _dryerEffect;
    [SerializeField] protected UILabel _conditionEffects;
    [SerializeField] protected UISprite _noSpecialEffect;

    [Space(10)]
    public WeatherPopupDebug DbgDataWeatherPopup;
    [System.Serializable] public class WeatherPopupDebug{}

    public override void OnPopupDisplay()
    {
        // The weather manager is fetched once and used for every weather-specific value below.
        WeatherManager wm = TPSingleton<DayManager>.Get(false)._WeatherManager;
        CampEntity ce = null;
        DataUsableItemEffectList effectList = null;
        int iChange;
        Vector2 v = Vector2.zero;

        _weatherName.text = wm.GetColoredName(wm.Weather);
        _weatherIcon.spriteName = wm._WeatherPortraitSpritename;

        // The multiplier becomes a whole percentage change: 1.5 gives 50 and 0.5 gives -50, and
        // since the cast truncates toward zero, 1.004 gives 0 and the row is hidden.
        iChange = (int) (100f * (wm.GetFatigueGainMultiplier() - 1f));
        if (iChange != 0)
        {
            string sMultiplier = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(iChange, true);
            _fatigueGainMultiplier.text = Localization.Format("WeatherPopup_FatigueGains", sMultiplier);
        }
        // When the change is zero the label keeps its old text, and only hiding its parent row
        // keeps that text from being seen.
        _fatigueGainMultiplier.transform.parent.gameObject.SetActive(iChange != 0);

        iChange = (int)(100f * (wm.GetDepressionGainMultiplier() - 1f));
        if (iChange != 0)
        {
            string sMultiplier = TPHelpers.NguiFormattedSignedAndColoredIntDisplay(iChange, true);
            _depressionGainMultiplier.text = Localization.Format("WeatherPopup_DepressionGains", sMultiplier);
        }
        _depressionGainMultiplier.transform.parent.gameObject.SetActive(iChange != 0);

        _stateGainMultiplierHolder.Reposition();

        // activeSelf reads each row's own flag as just set above, whether or not the popup itself
        // is active yet.
        _noStateMultiplier.gameObject.SetActive(!_fatigueGainMultiplier.transform.parent.gameObject.activeSelf && !_depressionGainMultiplier.transform.parent.gameObject.activeSelf);

        effectList = wm.GetWaterEffectList();
        if (effectList != null)
        {
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
            _waterGains.text = Localization.Format("WeatherPopup_WaterGains", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", false));
        }
        // The water row is shown only when a list exists and its estimate is non-zero.
        _waterGains.transform.parent.gameObject.SetActive(effectList != null && v != Vector2.zero);

        _noWaterGain.gameObject.SetActive(!_waterGains.transform.parent.gameObject.activeSelf);

        // The night placeholder starts visible, and each of the three weather night effects below
        // with a non-zero estimate hides it.
        _noNightWeatherEffects.gameObject.SetActive(true);

        v = Vector2.zero;
        effectList = wm.GetFatigueEffectList();
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        
        // The text is set even for a zero range, but the row is then hidden.
        _weatherFatigueChange.text = Localization.Format("WeatherPopup_FatigueIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, false));
        _weatherFatigueChange.transform.parent.gameObject.SetActive(v != Vector2.zero);
        if (v != Vector2.zero) _noNightWeatherEffects.gameObject.SetActive(false);

        v = Vector2.zero;
        effectList = wm.GetDepressionEffectList();
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _weatherDepressionChange.text = Localization.Format("WeatherPopup_DepressionIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, false));
        _weatherDepressionChange.transform.parent.gameObject.SetActive(v != Vector2.zero);
        if (v != Vector2.zero) _noNightWeatherEffects.gameObject.SetActive(false);

        v = Vector2.zero;
        effectList = wm.GetFireEffectList();
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _weatherFireDecrease.text = Localization.Format("WeatherPopup_FireDecrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", false, true));
        _weatherFireDecrease.transform.parent.gameObject.SetActive(v != Vector2.zero); 
        if (v != Vector2.zero) _noNightWeatherEffects.gameObject.SetActive(false);

        _weatherChangeHolder.Reposition();


        // The usual night effects come from DayManager rather than the weather; the fatigue and
        // fire rows always stay visible, and only the depression row hides at zero.
        v = Vector2.zero;
        effectList = TPSingleton<DayManager>.Get(false)._NightStateEffectLists["Fatigue"];
        if(effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _normalFatigueChange.text = Localization.Format("WeatherPopup_FatigueIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));

        v = Vector2.zero;
        effectList = TPSingleton<DayManager>.Get(false)._NightStateEffectLists["Depression"];
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _normalDepressionChange.text = Localization.Format("WeatherPopup_DepressionIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));
        _normalDepressionChange.transform.parent.gameObject.SetActive(v != Vector2.zero);

        v = Vector2.zero;
        if(TPSingleton<DayManager>.Get(false)._FireOverNightEffectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(TPSingleton<DayManager>.Get(false)._FireOverNightEffectList.GetEstimatedResults());
        _normalFireDecrease.text = Localization.Format("WeatherPopup_FireDecrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", false, true));

        _normalChangeHolder.Reposition();


        // ce is reused for each camp entity, and each row shows only when its entity exists and is
        // built.
        ce = TPSingleton<Logic>.Get(false).GetCampEntity("MeatDryer");
        if (ce != null && ce._IsBuilt)
        {
            // Dryer values are colored red in rain or storm and green otherwise.
            Color consequencesColor = (wm.Weather == E_Weather.Rain || wm.Weather == E_Weather.Storm) ? Color.red : Color.green;

            string sRotPercent = TPHelpers.NguiFormattedColoredStringDisplay(TPSingleton<Logic>.Get(false).PopupsRef.DryerPopup.GetRotProbability(wm.Weather).ToString() + "%", consequencesColor);
            // v is reused here for the dry rate, and its x and y are shown as two percentages.
            v = TPSingleton<Logic>.Get(false).PopupsRef.DryerPopup.GetDryRate(wm.Weather);
            _dryerEffect.text = Localization.Format("WeatherPopup_DryerEffects", sRotPercent, TPHelpers.NguiFormattedColoredStringDisplay(v.x.ToString() + "%", consequencesColor), TPHelpers.NguiFormattedColoredStringDisplay(v.y.ToString() + "%", consequencesColor));
        }
        _dryerEffect.transform.parent.gameObject.SetActive(ce != null && ce._IsBuilt);

        ce = TPSingleton<Logic>.Get(false).GetCampEntity("Crops");
        if (ce != null && ce._IsBuilt)
        {
            v = TPSingleton<Logic>.Get(false).PopupsRef.GardenPopup.GetNightHumidityChange(wm.Weather);
            // The garden humidity change passes x and y to the format as plain, uncolored numbers.
            _gardenEffect.text = Localization.Format("WeatherPopup_GardenEffects", v.x, v.y);
        }
        _gardenEffect.transform.parent.gameObject.SetActive(ce != null && ce._IsBuilt);

        _campEntityEffectsHolder.Reposition();

        if(wm.Weather == E_Weather.Storm)
        {
            // The storm damage range, normalized by EnsureVectorIsPositiveAndMinMax, is scaled by
            // two factors in turn.
            v = TPHelpers.EnsureVectorIsPositiveAndMinMax(wm._CampEntityDamageDueToStormRange);

            float damageModifier = 1f;
            // Each workshop materials flag lowers the factor by 0.15, so with both set it is 0.7
            // and a range of (10, 20) becomes (7, 14).
            if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Workshop_Materials1").value)
                damageModifier += -0.15f;
            if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Workshop_Materials2").value)
                damageModifier += -0.15f;

            v *= damageModifier;

            damageModifier = 1f;
            // damageModifier is reset to 1 and passed by ref, so it stays 1 unless the difficulty
            // manager changes it; a value of 1.5, for example, turns (7, 14) into (10.5, 21).
            TPSingleton<Logic>.Get(false)._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.EntityConditionLossMultiplier, ref damageModifier);

            v *= damageModifier;

            _conditionEffects.text = Localization.Format("WeatherPopup_ConditionEffects", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));
        }
        _conditionEffects.transform.parent.gameObject.SetActive(wm.Weather == E_Weather.Storm);

        // The special-effects placeholder shows only when the dryer, garden and condition rows are
        // all hidden.
        _noSpecialEffect.gameObject.SetActive(!_dryerEffect.transform.parent.gameObject.activeSelf && !_gardenEffect.transform.parent.gameObject.activeSelf && !_conditionEffects.transform.parent.gameObject.activeSelf);

        // The base display runs only after every label and row above has been set.
        base.OnPopupDisplay();
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
