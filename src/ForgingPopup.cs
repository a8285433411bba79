using UnityEngine;

/// <summary>
/// The forge's popup: the crafting popup for the items forged at the forge
/// (DataForgingRecipes), sorted in forge categories drawn by a ForgingCategoryDisplay on each
/// category button. The recipe selected is Crafting.CurrentlySelectedForgingRecipe; an item recipe
/// can be forged again once finished.
/// </summary>
public class ForgingPopup : CraftingPopup
{
    #region Crafting queue

    protected override E_CraftTargetType _CraftType
    {
        get { return E_CraftTargetType.Item; }
    }

    protected override DataCraftingRecipe GetRecipe(string recipeId)
    {
        return DataForgingRecipes.GetForgingRecipe(recipeId);
    }

    protected override DataCraftingRecipe _SelectedRecipe
    {
        get { return TPSingleton<Crafting>.Get().CurrentlySelectedForgingRecipe; }
        set { TPSingleton<Crafting>.Get().CurrentlySelectedForgingRecipe = value; }
    }

    protected override string _SelectedCategoryId
    {
        get { return TPSingleton<Crafting>.Get().SelectedForgingRecipeCategoryID; }
        set { TPSingleton<Crafting>.Get().SelectedForgingRecipeCategoryID = value; }
    }

    protected override void InitCategoryBtn(UIButton btn, string categoryId)
    {
        ForgingCategoryDisplay display = btn.GetComponentInChildren<ForgingCategoryDisplay>(true);
        if (display != null)
        {
            display.InitDisplay(categoryId);
        }
        else
        {
            UILabel label = btn.GetComponentInChildren<UILabel>(true);
            if (label != null)
            {
                label.text = Localization.Get(string.Format("Forge_Category_Name_{0}", categoryId));
            }
        }
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
