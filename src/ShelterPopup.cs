/*
 * Fills a shelter popup, after the base popup has displayed, with estimated night effects, weather
 * protection and fatigue per use. Each effect line takes an effect list's estimated results as a
 * range normalized by EnsureVectorIsMinMax, keeps zero when the list is null, and formats it
 * through localization. Weather protection rows appear only when their reinforcement flags are
 * set, and an icon stands in when neither is. Each grid is repositioned after its rows are
 * toggled.
 */
using UnityEngine;

public class ShelterPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: ShelterPopup", order = -1)] [Header("Night effects")] [SerializeField] protected UIGrid _changeHolder;
    [SerializeField]  protected UILabel _fatigueChange;
    [SerializeField] protected UILabel _depressionChange;
    [SerializeField]  protected UILabel _fireDecrease;

    [Header("Weather protection")]
    [SerializeField] protected UIGrid _weatherProtectionHolder;
    [SerializeField] protected UILabel _rainProtection;
    [SerializeField] protected UILabel _stormProtection;
    [SerializeField] protected UISprite _noWeatherProtectionIcon;

    [Header("Effects by use")]
    [SerializeField] protected UILabel _fatigueChangeByUse;

    [Header("Camp population")]
    [SerializeField]
    private CampPopulationDisplay _campPopulation;

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        Vector2 v = Vector2.zero;
        // If the night fatigue list is null, this row shows a zero range, and unlike the
        // depression row it is never hidden.
        DataUsableItemEffectList effectList = TPSingleton<DayManager>.Get(false)._NightStateEffectLists["Fatigue"];
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _fatigueChange.text = Localization.Format("WeatherPopup_FatigueIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));

        v = Vector2.zero;
        effectList = TPSingleton<DayManager>.Get(false)._NightStateEffectLists["Depression"];
        if (effectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(effectList.GetEstimatedResults());
        _depressionChange.text = Localization.Format("WeatherPopup_DepressionIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));
        // The depression row is hidden when both ends of the estimate are zero.
        _depressionChange.transform.parent.gameObject.SetActive(v != Vector2.zero);

        v = Vector2.zero;
        if (TPSingleton<DayManager>.Get(false)._FireOverNightEffectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(TPSingleton<DayManager>.Get(false)._FireOverNightEffectList.GetEstimatedResults());
        _fireDecrease.text = Localization.Format("WeatherPopup_FireDecrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", false, true));

        _changeHolder.Reposition();

        GameFlag reinforcedShelter1Flag = TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Shelter_ReinforcedShelter1");
        if (reinforcedShelter1Flag != null && reinforcedShelter1Flag.value)
            _rainProtection.text = Localization.Format("ShelterPopup_WeatherProtection", TPSingleton<DayManager>.Get(false)._WeatherManager.GetColoredName(E_Weather.Rain), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(50f)));
        _rainProtection.transform.parent.gameObject.SetActive(reinforcedShelter1Flag != null && reinforcedShelter1Flag.value);

        GameFlag reinforcedShelter2Flag = TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Shelter_ReinforcedShelter2");
        if (reinforcedShelter2Flag != null && reinforcedShelter2Flag.value)
            _stormProtection.text = Localization.Format("ShelterPopup_WeatherProtection", TPSingleton<DayManager>.Get(false)._WeatherManager.GetColoredName(E_Weather.Storm), TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(50f)));
        _stormProtection.transform.parent.gameObject.SetActive(reinforcedShelter2Flag != null && reinforcedShelter2Flag.value);

        // Reads the labels after their parent rows were toggled just above, so the no-protection
        // icon appears only when neither row is active.
        _noWeatherProtectionIcon.gameObject.SetActive(!_rainProtection.isActiveAndEnabled && !_stormProtection.isActiveAndEnabled);

        _weatherProtectionHolder.Reposition();

        v = Vector2.zero;

        // Fatigue per use comes from the effects list linked to the action of the Shelter camp
        // entity, so that entity and its action must exist.
        DataUsableItemEffectList usableEffectList = DataLookup.GetEffectsList(TPSingleton<Logic>.Get(false).GetCampEntity("Shelter")._Action._EffectsListId);

        if (usableEffectList != null)
            v = TPHelpers.EnsureVectorIsMinMax(usableEffectList.GetEstimatedResults());

        _fatigueChangeByUse.text = Localization.Format("WeatherPopup_FatigueIncrease", TPHelpers.NguiFormattedSignedAndColoredVector2Display(v, Localization.Get("Vector2_Format_x_To_y"), "[b]{0}[/b]", true, true));

        // The population display refreshes last, after all effect rows are set.
        _campPopulation.Refresh();
    }
}
