using UnityEngine;

/// <summary>
/// Popup announcing that the workshop finished a recipe (a new camp entity or upgrade): it shows
/// the recipe until the player closes it. The dynamic log entry of the craft waits for its closure
/// before showing the new entity.
/// </summary>
public class CraftingFinishedPopup : FadingPopup
{
    #region Inspector

    [Header("SUBCLASS: CraftingFinishedPopup", order = -1)]
    [SerializeField]
    protected UILabel _titleLbl;
    [SerializeField]
    protected CraftingRecipeDisplay _recipeDisplay;
    [SerializeField]
    protected AudioSource _finishedSfx;

    #endregion

    #region Fields

    protected DataCraftingRecipe _recipe;

    #endregion

    #region Display

    /// <summary>
    /// Shows the popup for the finished recipe.
    /// </summary>
    public void Display(DataCraftingRecipe recipe)
    {
        _recipe = recipe;
        Display();
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        if (_titleLbl != null)
        {
            _titleLbl.text = _recipe != null ? _recipe._Name : string.Empty;
        }
        if (_recipeDisplay != null)
        {
            _recipeDisplay.Recipe = _recipe;
        }
        if (_finishedSfx != null)
        {
            _finishedSfx.Play();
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
