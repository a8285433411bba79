using UnityEngine;

/// <summary>
/// A kind of seed the garden parcels can grow: the item it is harvested as, how fast it grows each
/// night, how much a harvest gives and the humidity it grows best at. The asset's name identifies
/// the seed (icons, plant name key).
/// </summary>
[CreateAssetMenu(fileName = "GardenSeed", menuName = "Data/Garden Seed", order = 200)]
public class GardenSeed : ScriptableObject
{
    #region Fields

    [SerializeField, Tooltip("Id of the item a harvest gives.")]
    protected string _harvestedItemID;

    [SerializeField, Tooltip("Growth added each night, as a random value in [x, y].")]
    protected Vector2 _growthRate;

    [SerializeField, Tooltip("Quantity of items a harvest gives, as a random value in [x, y].")]
    protected Vector2 _harvestQuantity;

    [SerializeField, Range(0f, 100f), Tooltip("Humidity at which the plant grows at full rate.")]
    protected float _bestHumidity = 50f;

    #endregion

    #region Properties

    public string _HarvestedItemID { get { return _harvestedItemID; } }

    public Vector2 _GrowthRate { get { return _growthRate; } }

    public Vector2 _HarvestQuantity { get { return _harvestQuantity; } }

    public float _BestHumidity { get { return _bestHumidity; } }

    /// <summary>
    /// The localised name of the plant, keyed by the seed's name.
    /// </summary>
    public string _PlantName
    {
        get { return Localization.Get(Constants.__LOC_GARDEN_SEED_PLANT_NAME_PREFIX + name); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The seed's tooltip: the localised tooltip text with the plant name in it.
    /// </summary>
    public string GetTooltip()
    {
        return Localization.Format(Constants.__LOC_GARDEN_SEED_TOOLTIP, _PlantName);
    }

    #endregion
}
