/*
 * Fills a portrait sprite and a localized name from a category id by building both keys from it,
 * so id "X" uses sprite "UI_ForgePortrait_X" and key "Forge_Category_Name_X". A null reference is
 * skipped.
 */
using UnityEngine;

public class ForgingCategoryDisplay : TPBehavior
{
    [SerializeField]
    protected UISprite _portrait = null;

    [SerializeField]
    protected UILabel _categoryName = null;

    [Space(10)]
    public ForgingCategoryDisplayDebug DbgDataForgingCategoryDisplay;
    [System.Serializable]
    public class ForgingCategoryDisplayDebug
    {
    }

    // Not much to do for now 
    public void InitDisplay(string categoryID)
    {
        if (_portrait != null)
        {
            _portrait.spriteName = string.Format("UI_ForgePortrait_{0}", categoryID);
        }
        if (_categoryName != null)
        {
            _categoryName.text = Localization.Get(string.Format("Forge_Category_Name_{0}", categoryID));
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
