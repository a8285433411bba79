/*
 * Gauge for a crafting recipe: Init names the gauge after the recipe and passes value and maximum
 * to the base Init, then picks which recipe display to show.
 */
using UnityEngine;

public class CraftingGauge : GenericTweeningGauge
{
#region Exposed variables

    [SerializeField] private CraftingRecipeDisplay _upgradeOrItemRecipeDisplay;
    [SerializeField] private CraftingRecipeDisplay _entityRecipeDisplay;

#endregion


#region Private variables
    
#endregion


#region Debug variables
    [System.Serializable]
    public class CraftingGaugeDebug
    {

    }

    public CraftingGaugeDebug DbgDataCraftingGauge;

#endregion

#region Public functions

    public void Init(DataCraftingRecipe recipe, float value, float valueMax)
    {
        // A null recipe gives an empty name and leaves both displays as they were.
        Init(recipe != null ? recipe._Name : string.Empty, value, valueMax);
        SetRecipeDisplay(recipe);
    }

#endregion

#region Private functions
    protected void SetRecipeDisplay(DataCraftingRecipe recipe)
    {
        if (recipe == null)
        {
            return;
        }
        
        // Craftable recipes with no requirement go to the entity display and hide the other one;
        // every other recipe goes to the upgrade-or-item display, hiding the entity display.
        if (recipe._HasNoRequirement && recipe._Type == E_CraftTargetType.Craftable)
        {
            if (_entityRecipeDisplay != null)
            {
                _entityRecipeDisplay.Recipe = recipe;
                _entityRecipeDisplay.gameObject.SetActive(true);
            }

            if (_upgradeOrItemRecipeDisplay != null)
            {
                _upgradeOrItemRecipeDisplay.gameObject.SetActive(false);
            }
        }
        else
        {
            if (_upgradeOrItemRecipeDisplay != null)
            {
                _upgradeOrItemRecipeDisplay.Recipe = recipe;
                _upgradeOrItemRecipeDisplay.gameObject.SetActive(true);
            }

            if (_entityRecipeDisplay != null)
            {
                _entityRecipeDisplay.gameObject.SetActive(false);
            }
        }
    }
#endregion

#region Debug functions
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
#endregion


}
