/*
 * Mirrors the garden popup's parcels on in-game plots. At Init, each plot is paired by index with
 * a popup parcel and listens for that parcel's growth and plot value changes. Growth changes show
 * the container and sprites matching the seed's harvested item; plot changes swap the ground
 * sprite. The entity needs to act when the base says so and the garden popup reports work to do.
 */
using System;
using UnityEngine;
using CydaRex;
using DG.Tweening;
using UnityEngine.Events;

public class GardenCampEntity : CampEntity
{
  // ---------------------------------------- //
  // Inspector config

  [Header("Visuals (specific)")]
  [SerializeField] protected Transform[] _parcelsDleTargets;
  [SerializeField] protected GardenPlot[] _plots;



  // ---------------------------------------- //
  // CUSTOM METHODS

  public override void Init()
  {
    base.Init();
    GardenPopup gardenPopup = Logic.Get().PopupsRef.GardenPopup;
    // Pairing is by index, so the counts must match. On a mismatch, no plot is initialised or
    // wired.
    if (this._plots.Length != gardenPopup._Parcels.Length)
    {
      TPDebug.LogError("Init() => '_plots.Length (ingame visuals) != gardenPopup._Parcels.Length (popup visuals)', it can't work that way! Aborting...", this);
      return;
    }

    for (Int32 i = 0; i < this._plots.Length; i++)
    {
      this._plots[i].Init();
      gardenPopup._Parcels[i]._OnGrowthValueChanged.AddListener(this._plots[i].ChangeParcelPlantsVisuals);
      gardenPopup._Parcels[i]._OnPlotValueChanged.AddListener(this._plots[i].ChangePlotGroundVisuals);
    }
  }

  public Transform GetParcelDleTargetOverride(Int32 index)
  {
    // An out-of-range index, negatives included, gives null rather than throwing.
    if (index >= 0 && index < this._parcelsDleTargets.Length) { return this._parcelsDleTargets[index]; }
    return null;
  }





  public override Boolean _NeedsToExecuteAction { get { return base._NeedsToExecuteAction && Logic.Get().PopupsRef.GardenPopup.NeedToExecuteAction(); } }




  // ---------------------------------------- //
  // INTERNAL CLASSES

  [Serializable]
  protected class GardenPlot
  {
    /// <summary>
    /// Ground sprite table keyed by plot value. When it is null, the ground sprite is left as it
    /// is.
    /// </summary>
    public DataFloatToSpriteTable PlotGroundSpriteTable;
    /// <summary>
    /// Each growth table maps a growth value to a set of sprites, from which each renderer gets a
    /// random pick.
    /// </summary>
    public DataFloatToSpriteTableTable GrowthToWheatSpritesTable;
    public DataFloatToSpriteTableTable GrowthToHempSpritesTable;
    public DataFloatToSpriteTableTable GrowthToVegetablesSpritesTable;

    public GameObject VegetablesContainer;
    public GameObject HempContainer;
    public GameObject WheatContainer;
    public SpriteRenderer PlotGroundRenderer;

    /// <summary>
    /// Renderer caches filled in Init, inactive children included, so they exist even while their
    /// containers are hidden.
    /// </summary>
    private SpriteRenderer[] _vegetablesSpriteRenderers;
    private SpriteRenderer[] _hempSpriteRenderers;
    private SpriteRenderer[] _wheatSpriteRenderers;



    public Boolean IsVisualAlreadyActive { get; set; }



    public void Init()
    {
      this._vegetablesSpriteRenderers = this.VegetablesContainer.GetComponentsInChildren<SpriteRenderer>(true);
      this._hempSpriteRenderers = this.HempContainer.GetComponentsInChildren<SpriteRenderer>(true);
      this._wheatSpriteRenderers = this.WheatContainer.GetComponentsInChildren<SpriteRenderer>(true);
      // Plants start hidden until a parcel reports growth.
      this.SetPlantsVisualOff();
    }

    public void SetPlantsVisualOff()
    {
      this.VegetablesContainer.SetActive(false);
      this.HempContainer.SetActive(false);
      this.WheatContainer.SetActive(false);
    }

    // Changes the vegetables visual on ingame visuals
    public void ChangeParcelPlantsVisuals(GardenSeed seed, float growthValue)
    {
      // A null seed means an empty parcel, so all three plant containers are hidden.
      if (seed == null) { this.SetPlantsVisualOff(); return; }

      GameObject container;
      SpriteRenderer[] renderers;
      DataFloatToSpriteTableTable spritesContainer;
      // The seed's harvested item id picks the container, renderers and growth table. Unknown ids
      // are logged and leave the visuals unchanged.
      switch (seed._HarvestedItemID)
      {
        case "Hemp":
          container = this.HempContainer;
          renderers = this._hempSpriteRenderers;
          spritesContainer = this.GrowthToHempSpritesTable;
          break;
        case "Wheat":
          container = this.WheatContainer;
          renderers = this._wheatSpriteRenderers;
          spritesContainer = this.GrowthToWheatSpritesTable;
          break;
        case "Raw Vegetables":
          container = this.VegetablesContainer;
          renderers = this._vegetablesSpriteRenderers;
          spritesContainer = this.GrowthToVegetablesSpritesTable;
          break;
        default:
          TPDebug.LogError($"ChangeParcelPlantsVisual() => No visual found for this plant of type '{seed._HarvestedItemID}'");
          return;
      }

      // Only the chosen container is activated; the other containers keep their current state.
      container.SetActive(true);
      // Updates the visuals
      foreach (SpriteRenderer renderer in renderers) { renderer.sprite = spritesContainer.GetValue(growthValue)._RandomSprite; }
    }

    public void ChangePlotGroundVisuals(float plotValue)
    {
      if (this.PlotGroundSpriteTable != null) { this.PlotGroundRenderer.sprite = this.PlotGroundSpriteTable.GetSpriteForValue(plotValue); }
    }
  }

#pragma warning disable 0169
  [Serializable] // EO DebugData
  public new class GardenCampEntityDebug
  {
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }
#pragma warning restore 0169
  [Space(10f)] public GardenCampEntityDebug DbgDataGardenCampEntity;








}
