/*
 * Describes one crafting recipe: its required flags, item and water costs, difficulty and output,
 * plus a progress value clamped between zero and the difficulty. The unlock, already-crafted and
 * craftable checks query the GameFlags, Inventory and WaterSupplies singletons on each read, so
 * their results follow live game state rather than being cached. Name and description texts are
 * likewise looked up through Localization each time, from keys built on _LocId.
 */
using UnityEngine;

[System.Serializable]
public class DataCraftingRecipe
{
  public readonly string _LocId;
  public readonly string _IconName;
  public readonly string[] _RequiredFlasgIds;
  public readonly int _CraftDifficulty;
  public readonly DataInventoryEntry[] _CraftMaterials;
  public readonly DataWaterEntry[] _CraftWaterMaterials;
  public readonly int _OutputQuantity;
  public readonly E_CraftTargetType _Type;
  public readonly string _OutputId;
  public readonly bool _GameModeDependant;

  /// <summary>
  /// Backing field for CurrentCraftValue; write through the property so the clamp applies.
  /// </summary>
  protected float _currentCraftValue;

  public DataCraftingRecipe(
    string locId,
    string outputId,
    DataInventoryEntry[] craftMaterials,
    string[] requiredFlagsIds,
    float craftDifficulty,
    string iconName,
    E_CraftTargetType type = E_CraftTargetType.Flag,
    int outputQuantity = 1,
    bool gameModeDependant = false)
  {
    _LocId = locId;
    _IconName = iconName;
    _RequiredFlasgIds = requiredFlagsIds;
    // Difficulty is stored as a whole number, so 3.6 becomes 4, and it is the upper bound of the
    // progress clamp.
    _CraftDifficulty = Mathf.RoundToInt(craftDifficulty);
    _CraftMaterials = craftMaterials;
    // Without water materials, _IsCraftable skips the water loop.
    _CraftWaterMaterials = null;
    _Type = type;
    _OutputQuantity = outputQuantity;
    _OutputId = outputId;
    _GameModeDependant = gameModeDependant;
    // Must come after _CraftDifficulty is set, because the setter clamps against it.
    CurrentCraftValue = 0f;
  }

  public DataCraftingRecipe(
    string locId,
    string outputId,
    DataInventoryEntry[] craftMaterials,
    DataWaterEntry[] waterMaterials,
    string[] requiredFlagsIds,
    float craftDifficulty,
    string iconName,
    E_CraftTargetType type = E_CraftTargetType.Flag,
    int outputQuantity = 1,
    bool gameModeDependant = false)
  {
    _LocId = locId;
    _IconName = iconName;
    _RequiredFlasgIds = requiredFlagsIds;
    _CraftDifficulty = Mathf.RoundToInt(craftDifficulty);
    _CraftMaterials = craftMaterials;
    _Type = type;
    _OutputQuantity = outputQuantity;
    _OutputId = outputId;
    _GameModeDependant = gameModeDependant;
    _CraftWaterMaterials = waterMaterials;
    CurrentCraftValue = 0f;
  }

  public string _Name => Localization.Get($"Craftable_Name_{_LocId}");
  public string _Description => Localization.Get($"Craftable_Desc_{_LocId}");
  /// <summary>
  /// Game-mode dependent recipes read a key ending in "_Endless" while Logic reports endless mode.
  /// </summary>
  public string _EffectsDescription => Localization.Get($"Craftable_EffectsDesc_{_LocId}{(_GameModeDependant && TPSingleton<Logic>.Get()._EndlessMode ? "_Endless" : string.Empty)}");
  public string _LockedTooltip => Localization.Get("Craftable_LockedTooltip");

  public float CurrentCraftValue
  {
    get { return _currentCraftValue; }
    // With a difficulty of 4, setting 5 stores 4 and setting -1 stores 0.
    set { _currentCraftValue = Mathf.Clamp(value, 0, _CraftDifficulty); }
  }

  public float _CraftValueAsPercentage01 => CurrentCraftValue / (float)_CraftDifficulty;
  public float _CraftValueAsPercentage => _CraftValueAsPercentage01 * 100f;
  /// <summary>
  /// An exact comparison works because any overshoot is clamped to the difficulty value itself.
  /// </summary>
  public bool _CraftValueIsFull => CurrentCraftValue == (float)_CraftDifficulty;

  public bool _HasNoRequirement => _RequiredFlasgIds == null || _RequiredFlasgIds.Length == 0;

  public bool _IsUnlocked
  {
    get
    {
      if (_HasNoRequirement) return true;
      GameFlag gameFlag;
      // An empty id is skipped, and a flag for which GetFlag returns null does not lock the
      // recipe; only an existing flag whose value is false does.
      foreach (var flagId in _RequiredFlasgIds)
      {
        if (string.IsNullOrEmpty(flagId))
          continue;
        gameFlag = TPSingleton<GameFlags>.Get().GetFlag(flagId);
        if (gameFlag != null && !gameFlag.value)
          return false;
      }
      return true;
    }
  }

  public bool _IsAlreadyCrafted
  {
    get
    {
      // Only Craftable outputs are tracked, by a flag named after _OutputId; other types are never
      // reported as crafted.
      if (_Type != E_CraftTargetType.Craftable) return false;
      GameFlag gameFlag = TPSingleton<GameFlags>.Get().GetFlag(_OutputId);
      if (gameFlag != null && gameFlag.value) return true;
      return false;
    }
  }

  public bool _IsCraftable
  {
    get
    {
      if (!_IsUnlocked || _IsAlreadyCrafted) return false;
      for (int i = 0; i < _CraftMaterials.Length; i++)
      {
        // Each item material must be held in at least its listed quantity; the first shortfall
        // returns false.
        if (TPSingleton<Inventory>.Get().GetItemQuantity(_CraftMaterials[i].ItemId) < _CraftMaterials[i].Quantity)
          return false;
      }

      if (_CraftWaterMaterials != null)
      {

        for (int i = 0; i < _CraftWaterMaterials.Length; i++)
        {
          if (TPSingleton<WaterSupplies>.Get().GetSupplies(_CraftWaterMaterials[i].WaterType).Value < _CraftWaterMaterials[i].Quantity)
            return false;
        }
      }

      return true;
    }
  }

  public bool _HasCraftingStarted
  {
    get
    {
      // Progress counts as started only while the recipe is unlocked and not yet crafted.
      if (!_IsUnlocked || _IsAlreadyCrafted) return false;
      return CurrentCraftValue > 0;
    }
  }

}
