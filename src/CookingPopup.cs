/*
 * Shows cooking odds and fire-intensity use, all read from the Cooking singleton. Both parts are
 * refreshed whenever the popup opens. Cooking events also refresh the fire-intensity line while
 * the popup is up. Every label is optional: a null label is skipped.
 */
using System;
using UnityEngine;

/// <summary> Class defining the Cooking popup. </summary>
public class CookingPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: CookingPopup", order = -1)]
    [SerializeField]
    protected UILabel _cookingFailChancesLbl;
    [SerializeField]
    protected UILabel _cookingSuccessChancesLbl;
    [SerializeField]
    protected UILabel _cookingNormalSuccessChancesLbl;
    [SerializeField]
    protected UILabel _cookingCritSuccessChancesLbl;
    [SerializeField] protected UILabel _fireIntensityReducedLbl;

    public CookingPopupDebug DbgDataCookingPopup;
    protected override void Awake()
    {
        base.Awake();
        // Listeners are added in Awake and never removed in the shown code; each food change or
        // clear rewrites only the fire-intensity label, not the odds.
        Cooking.Get()._OnFoodToBeCookedChanged.AddListener(OnFoodToBeCookedChanged);
        Cooking.Get()._OnFoodToBeCookedCleared.AddListener(RefreshFireIntensityConsumedContent);
    }
    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();
        RefreshExplanationsContent();
        RefreshFireIntensityConsumedContent();
    }

    public void RefreshExplanationsContent()
    {
        float successChances = Cooking.Get()._SuccessChances;
        if (_cookingFailChancesLbl != null)
        {
            // Fail and success are shown as complements of one value. Success chances of 0.72 show
            // "28%" fail and "72%" success. Both are rounded separately with Mathf.Round.
            _cookingFailChancesLbl.text = $"{Mathf.Round((1f - successChances) * 100)}%";
        }
        if (_cookingSuccessChancesLbl != null)
        {
            _cookingSuccessChancesLbl.text = $"{Mathf.Round(successChances * 100)}%";
        }


        float critChances = Cooking.Get()._CritChances;
        if (_cookingNormalSuccessChancesLbl != null)
        {
            // The crit value is split the same way into normal versus critical success: 0.1 shows
            // "90%" normal and "10%" crit.
            _cookingNormalSuccessChancesLbl.text = $"{Mathf.Round((1f - critChances) * 100)}%";
        }
        if (_cookingCritSuccessChancesLbl != null)
        {
            _cookingCritSuccessChancesLbl.text = $"{Mathf.Round(critChances * 100)}%";
        }
    }

    public void RefreshFireIntensityConsumedContent()
    {
        Vector2 fireIntensityConsumption = Cooking.Get()._FireIntensityConsumption;
        if (_fireIntensityReducedLbl != null)
        {
            // The x and y components are passed, in that order, as the two format arguments of the
            // localized "Cooking_FireIntensityUsed" string.
            _fireIntensityReducedLbl.text = Localization.Format("Cooking_FireIntensityUsed",
                                                                 fireIntensityConsumption.x,
                                                                 fireIntensityConsumption.y);
        }
    }

    /// <summary>
    /// Both parameters are ignored; the signature only has to match the _OnFoodToBeCookedChanged
    /// event.
    /// </summary>
    protected void OnFoodToBeCookedChanged(DataInventoryEntry inventoryEntry, int offset)
    {
        RefreshFireIntensityConsumedContent();
    }

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    [Serializable]
    public class CookingPopupDebug
    {
    }
#endregion
}
