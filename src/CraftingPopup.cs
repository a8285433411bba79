/*
 * Drives the workshop's recipe choice through the Crafting singleton, which keeps the selected
 * recipe and category between openings, while the popup itself holds only the displayed category
 * and focused recipe keys. Each opening builds the category buttons once, opens the stored
 * category (or the first one), lists its recipes and focuses the recipe being crafted when that
 * category lists it. Category and recipe buttons call DisplayCategory and FocusRecipe, Select
 * stores the focused recipe and its category, and Cancel asks Crafting to cancel the craft of
 * _CraftType. The virtual members let a subclass read another recipe table and selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The workshop's popup: recipes sorted in categories (one per camp entity they build or upgrade).
/// The player opens a category, clicks a recipe to see it, and selects it as the recipe the
/// workshop crafts (Crafting.CurrentlySelectedRecipe), or cancels the current one. A recipe can be
/// selected while it is craftable (unlocked, not crafted yet, materials held) or already started.
/// The category and recipe buttons are made from templates, named after the category and recipe
/// ids.
/// </summary>
public class CraftingPopup : CampEntityBasicPopup
{
    #region Nested types

    /// <summary>
    /// CategoryId names the category's button, forms its "Entity_Name_" localization key and is
    /// stored as the selected category.
    /// </summary>
    [Serializable]
    public class RecipeCategory
    {
        public string CategoryId;
        [Tooltip("Keys of the recipes of this category in the recipes table.")]
        public string[] RecipeIds;
    }

    #endregion

    #region Inspector

    [Header("SUBCLASS: CraftingPopup", order = -1)]
    [SerializeField]
    protected RecipeCategory[] _categories;

    [Header("Refs")]
    [SerializeField, Tooltip("A button (UIButton, UILabel) copied once per category, beside itself.")]
    protected GameObject _categoryBtnTemplate;
    [SerializeField, Tooltip("A button (UIButton, UILabel, optional UISprite icon) copied once per recipe of the displayed category, beside itself.")]
    protected GameObject _recipeBtnTemplate;
    [SerializeField]
    protected CraftingRecipeDisplay _focusedRecipeDisplay;
    [SerializeField]
    protected CraftingRecipeDisplay _currentRecipeDisplay;
    [SerializeField]
    protected UIButton _selectBtn;
    [SerializeField]
    protected UIButton _cancelBtn;

    #endregion

    #region Fields

    /// <summary>
    /// Copied into the stored selected category when a recipe is selected, so the next opening
    /// shows this category again.
    /// </summary>
    protected string _displayedCategoryId;
    protected string _focusedRecipeId;
    /// <summary>
    /// Category buttons are built once and kept across openings; recipe buttons are destroyed and
    /// rebuilt each time a category is displayed.
    /// </summary>
    protected readonly List<UIButton> _categoryBtns = new List<UIButton>();
    protected readonly List<UIButton> _recipeBtns = new List<UIButton>();

    #endregion

    #region Crafting queue

    /// <summary>The kind of recipes this popup lists.</summary>
    protected virtual E_CraftTargetType _CraftType
    {
        // Passed to Crafting when the current craft is cancelled.
        get { return E_CraftTargetType.CampUpgrade; }
    }

    protected virtual DataCraftingRecipe GetRecipe(string recipeId)
    {
        return DataCraftingRecipes.GetCraftingRecipe(recipeId);
    }

    /// <summary>
    /// Read fresh on every refresh, so a change made by Crafting elsewhere is seen at the next
    /// refresh.
    /// </summary>
    protected virtual DataCraftingRecipe _SelectedRecipe
    {
        get { return TPSingleton<Crafting>.Get().CurrentlySelectedRecipe; }
        set { TPSingleton<Crafting>.Get().CurrentlySelectedRecipe = value; }
    }

    protected virtual string _SelectedCategoryId
    {
        get { return TPSingleton<Crafting>.Get().SelectedRecipeCategoryCampEntityID; }
        set { TPSingleton<Crafting>.Get().SelectedRecipeCategoryCampEntityID = value; }
    }

    /// <summary>
    /// Draws a category button: the name of the camp entity the category is about.
    /// </summary>
    protected virtual void InitCategoryBtn(UIButton btn, string categoryId)
    {
        UILabel label = btn.GetComponentInChildren<UILabel>(true);
        if (label != null)
        {
            label.text = Localization.Get("Entity_Name_" + categoryId);
        }
    }

    #endregion

    #region Unity methods

    protected override void Awake()
    {
        base.Awake();

        if (_categoryBtnTemplate != null)
        {
            // The templates are hidden so only their copies show, and copies made later start
            // hidden too unless CreateBtn activates them.
            _categoryBtnTemplate.SetActive(false);
        }
        if (_recipeBtnTemplate != null)
        {
            _recipeBtnTemplate.SetActive(false);
        }
        if (_selectBtn != null)
        {
            _selectBtn.onClick.Add(new EventDelegate(SelectFocusedRecipe));
        }
        if (_cancelBtn != null)
        {
            _cancelBtn.onClick.Add(new EventDelegate(CancelCurrentCrafting));
        }
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        BuildCategoryBtns();

        DataCraftingRecipe selected = _SelectedRecipe;
        string categoryId = _SelectedCategoryId;
        // An empty stored category, or one no longer among _categories, falls back to the first
        // category; with no categories the id is null and nothing is listed.
        if (string.IsNullOrEmpty(categoryId) || FindCategory(categoryId) == null)
        {
            categoryId = _categories != null && _categories.Length > 0 ? _categories[0].CategoryId : null;
        }

        // Cleared so a recipe focused during an earlier opening isn't kept when the listed
        // category may differ.
        _focusedRecipeId = null;
        DisplayCategory(categoryId);

        // The recipe being crafted is shown first when it is in the category opened.
        string selectedId = FindRecipeId(selected);
        RecipeCategory category = FindCategory(categoryId);
        // For example, if the recipe being crafted is listed in category B while A is opened,
        // nothing is focused and the Select button stays disabled.
        if (selectedId != null && category != null && category.RecipeIds != null && Array.IndexOf(category.RecipeIds, selectedId) >= 0)
        {
            FocusRecipe(selectedId);
        }
        RefreshSelection();
    }

    #endregion

    #region Categories and recipes

    protected void BuildCategoryBtns()
    {
        // Returning when buttons already exist keeps repeated openings from duplicating them.
        if (_categoryBtns.Count > 0 || _categoryBtnTemplate == null || _categories == null)
        {
            return;
        }

        for (int i = 0; i < _categories.Length; i++)
        {
            // A local declared inside the loop gives each click lambda its own id instead of one
            // shared loop variable.
            string categoryId = _categories[i].CategoryId;
            UIButton btn = CActionsPopup.CreateBtn(_categoryBtnTemplate, categoryId, () => DisplayCategory(categoryId));
            InitCategoryBtn(btn, categoryId);
            _categoryBtns.Add(btn);
        }
    }

    /// <summary>
    /// Lists the recipes of a category as buttons: a locked or already crafted recipe can't be
    /// clicked.
    /// </summary>
    protected void DisplayCategory(string categoryId)
    {
        _displayedCategoryId = categoryId;

        for (int i = 0; i < _recipeBtns.Count; i++)
        {
            if (_recipeBtns[i] != null)
            {
                // Previous recipe buttons are destroyed so only the new category's recipes remain.
                Destroy(_recipeBtns[i].gameObject);
            }
        }
        _recipeBtns.Clear();

        RecipeCategory category = FindCategory(categoryId);
        if (category == null || category.RecipeIds == null || _recipeBtnTemplate == null)
        {
            return;
        }

        for (int i = 0; i < category.RecipeIds.Length; i++)
        {
            string recipeId = category.RecipeIds[i];
            DataCraftingRecipe recipe = GetRecipe(recipeId);
            if (recipe == null)
            {
                // A key missing from the recipe table is logged and skipped, so the category shows
                // one button fewer.
                TPDebug.LogError(string.Format("{0}: no recipe \"{1}\" in category \"{2}\".", name, recipeId, categoryId), this);
                continue;
            }

            UIButton btn = CActionsPopup.CreateBtn(_recipeBtnTemplate, recipeId, () => FocusRecipe(recipeId));
            UILabel label = btn.GetComponentInChildren<UILabel>(true);
            if (label != null)
            {
                label.text = recipe._Name;
            }
            UISprite icon = btn.GetComponentInChildren<UISprite>(true);
            if (icon != null)
            {
                icon.spriteName = recipe._IconName;
            }
            // The button can still be focused through OnPopupDisplay when it is disabled here, as
            // for a recipe already started.
            btn.isEnabled = recipe._IsUnlocked && !recipe._IsAlreadyCrafted;
            _recipeBtns.Add(btn);
        }
    }

    protected void FocusRecipe(string recipeId)
    {
        _focusedRecipeId = recipeId;
        if (_focusedRecipeDisplay != null)
        {
            _focusedRecipeDisplay.Recipe = GetRecipe(recipeId);
        }
        RefreshSelection();
    }

    /// <summary>
    /// The focused recipe becomes the one crafted.
    /// </summary>
    protected void SelectFocusedRecipe()
    {
        DataCraftingRecipe recipe = GetRecipe(_focusedRecipeId);
        // Checked again at click time, since the recipe may have stopped being selectable after it
        // was focused.
        if (!CanBeSelected(recipe))
        {
            return;
        }

        // The category is stored along with the recipe so reopening lands on the list that holds
        // it.
        _SelectedCategoryId = _displayedCategoryId;
        _SelectedRecipe = recipe;
        RefreshSelection();
    }

    protected void CancelCurrentCrafting()
    {
        TPSingleton<Crafting>.Get().CancelCurrentCrafting(_CraftType);
        RefreshSelection();
    }

    protected void RefreshSelection()
    {
        DataCraftingRecipe selected = _SelectedRecipe;
        DataCraftingRecipe focused = GetRecipe(_focusedRecipeId);

        if (_selectBtn != null)
        {
            // Select is enabled only for a focused recipe that differs from the current one and is
            // craftable or started; focusing the recipe already being crafted disables it.
            _selectBtn.isEnabled = focused != null && !IsSameRecipe(focused, selected) && CanBeSelected(focused);
        }
        if (_cancelBtn != null)
        {
            _cancelBtn.isEnabled = selected != null;
        }
        if (_currentRecipeDisplay != null)
        {
            // The current recipe panel is hidden while no recipe is selected.
            _currentRecipeDisplay.gameObject.SetActive(selected != null);
            if (selected != null)
            {
                _currentRecipeDisplay.Recipe = selected;
            }
        }
    }

    /// <summary>
    /// Whether a and b are the same recipe; a recipe restored from a save is a copy of the table's.
    /// </summary>
    protected static bool IsSameRecipe(DataCraftingRecipe a, DataCraftingRecipe b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        // Comparing _LocId and _Type matches a saved copy with its table entry, which reference
        // equality alone would miss.
        return a == b || (a._LocId == b._LocId && a._Type == b._Type);
    }

    protected static bool CanBeSelected(DataCraftingRecipe recipe)
    {
        // A started recipe stays selectable even when it is no longer craftable, so it can be
        // chosen again after another one.
        return recipe != null && (recipe._IsCraftable || recipe._HasCraftingStarted);
    }

    protected RecipeCategory FindCategory(string categoryId)
    {
        if (_categories == null || string.IsNullOrEmpty(categoryId))
        {
            return null;
        }
        return Array.Find(_categories, c => c != null && c.CategoryId == categoryId);
    }

    /// <summary>
    /// The key of a recipe among the categories' recipes; null if none lists it.
    /// </summary>
    protected string FindRecipeId(DataCraftingRecipe recipe)
    {
        if (_categories == null || recipe == null)
        {
            return null;
        }
        for (int i = 0; i < _categories.Length; i++)
        {
            if (_categories[i] == null || _categories[i].RecipeIds == null)
            {
                continue;
            }
            for (int j = 0; j < _categories[i].RecipeIds.Length; j++)
            {
                // Categories and keys are scanned in order and the first key whose table recipe
                // matches is returned.
                if (IsSameRecipe(GetRecipe(_categories[i].RecipeIds[j]), recipe))
                {
                    return _categories[i].RecipeIds[j];
                }
            }
        }
        return null;
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
