/*
 * Draws a recipe's icon, texts, per-material stocks, water costs and progress into NGUI widgets
 * whenever Recipe is set or the object is enabled with a recipe. Refresh is the single redraw
 * path. It skips every widget that is not assigned. A null recipe blanks the labels, hides the
 * icon and passes null to every material stock. Water costs are checked against the WaterSupplies
 * singleton at refresh time only, so they show the stock as of the last redraw.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Shows one crafting or forging recipe: its icon, name, description and effects, the materials
/// and water it costs (each material against the inventory's stock), and its progress.
/// </summary>
public class CraftingRecipeDisplay : TPBehavior
{
    #region Inspector

    [SerializeField]
    protected UISprite _iconSprt;
    [SerializeField]
    protected UILabel _nameLbl;
    [SerializeField]
    protected UILabel _descriptionLbl;
    [SerializeField]
    protected UILabel _effectsDescriptionLbl;
    [SerializeField, Tooltip("One per material of the recipe, in order; the extra ones are hidden.")]
    protected MaterialStock[] _materialStocks;
    [SerializeField]
    protected UILabel _waterMaterialsLbl;
    [SerializeField]
    protected UILabel _progressLbl;

    #endregion

    #region Fields

    /// <summary>
    /// Null until Recipe is set; while it is null, OnEnable skips the redraw.
    /// </summary>
    protected DataCraftingRecipe _recipe;

    #endregion

    #region Properties

    /// <summary>
    /// The recipe shown; setting it redraws the display.
    /// </summary>
    public DataCraftingRecipe Recipe
    {
        get { return _recipe; }
        set
        {
            // Stored before Refresh because Refresh reads only the field; assigning null still
            // redraws and clears every widget.
            _recipe = value;
            Refresh();
        }
    }

    #endregion

    #region Unity methods

    protected override void OnEnable()
    {
        base.OnEnable();
        // Skips enables that happen before any recipe is set, leaving the widgets as they are.
        if (_recipe != null)
        {
            Refresh();
        }
    }

    #endregion

    #region Display

    protected void Refresh()
    {
        if (_iconSprt != null)
        {
            // Hidden rather than cleared, so the previous recipe's sprite name stays on the sprite
            // but is not seen.
            _iconSprt.gameObject.SetActive(_recipe != null);
            if (_recipe != null)
            {
                _iconSprt.spriteName = _recipe._IconName;
            }
        }

        if (_nameLbl != null)
        {
            _nameLbl.text = _recipe != null ? _recipe._Name : string.Empty;
        }
        if (_descriptionLbl != null)
        {
            _descriptionLbl.text = _recipe != null ? _recipe._Description : string.Empty;
        }
        if (_effectsDescriptionLbl != null)
        {
            _effectsDescriptionLbl.text = _recipe != null ? _recipe._EffectsDescription : string.Empty;
        }

        if (_materialStocks != null)
        {
            DataInventoryEntry[] materials = _recipe != null ? _recipe._CraftMaterials : null;
            for (int i = 0; i < _materialStocks.Length; i++)
            {
                if (_materialStocks[i] != null)
                {
                    // Slots are matched to materials by index: with 4 slots and 2 materials, slots
                    // 0 and 1 get materials[0] and materials[1], and slots 2 and 3 get null.
                    // Materials past the last slot are not shown.
                    _materialStocks[i].Init(materials != null && i < materials.Length ? materials[i] : null);
                }
            }
        }

        if (_waterMaterialsLbl != null)
        {
            _waterMaterialsLbl.text = GetWaterMaterialsText();
        }

        if (_progressLbl != null)
        {
            // The current value is floored and the difficulty is printed as is: CurrentCraftValue
            // 7.8 with _CraftDifficulty 10 gives "7/10".
            _progressLbl.text = _recipe != null ? string.Format("{0}/{1}", Mathf.FloorToInt(_recipe.CurrentCraftValue), _recipe._CraftDifficulty) : string.Empty;
        }
    }

    /// <summary>
    /// One line per water material: "quantity water name", in red when the supplies fall short.
    /// </summary>
    protected string GetWaterMaterialsText()
    {
        // An empty array also yields an empty string, since the loop then appends nothing.
        if (_recipe == null || _recipe._CraftWaterMaterials == null)
        {
            return string.Empty;
        }

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < _recipe._CraftWaterMaterials.Length; i++)
        {
            DataWaterEntry entry = _recipe._CraftWaterMaterials[i];
            // Each entry is checked against the whole supply of its type, so two entries of the
            // same type are not summed.
            bool enough = TPSingleton<WaterSupplies>.Get().GetSupplies(entry.WaterType).Value >= entry.Quantity;
            // The separator goes before every line but the first, so the text never ends with a
            // newline.
            if (builder.Length > 0)
            {
                builder.Append('\n');
            }
            // When supply is short, the line starts with an NGUI color tag: needing 3 of a type
            // with 2 in supply gives "[FF0000]3 " followed by the type's name.
            builder.AppendFormat("{0}{1} {2}", enough ? string.Empty : "[FF0000]", entry.Quantity, WaterSupplies.GetWaterTypeName(entry.WaterType));
        }
        return builder.ToString();
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
