/*
 * Shows the dog in camp with two Spriter visuals, one for day and one for night, built when graphs
 * initialise and only if the dog is in camp. Idle animations come from affection and energy lookup
 * tables. They replay on dog stat changes and on day and night events. Listeners added during
 * loading are removed on destroy. Actions are needed only while the dog is in camp and has a
 * current action.
 */
using System;
using UnityEngine;
using CydaRex;
using SpriterDotNetUnity;
using UnityEngine.Events;
using System.Collections.Generic;

public class DogCampEntity : CampEntity
{
  public enum E_DisplayStat { Affection, Energy }
  // ---------------------------------------- //
  // INSPECTOR CONFIG

  [Header("Animation")]
  [SerializeField] protected CydaRex.DataFloatToStringTable _dogAffectionToAnimId = null;
  [SerializeField] protected CydaRex.DataFloatToStringTable _dogEnergyToAnimId = null;

  [Header("Night")]
  [SerializeField] protected GameObject _nightVisualsContainer = null;
  [SerializeField] protected Transform _nightDleTarget = null;





  protected SpriterDotNetBehaviour _daySpriterBehaviour = null;
  protected SpriterDotNetBehaviour _nightSpriterBehaviour = null;





  // ---------------------------------------- //
  // COMMON METHODS

  protected void OnDestroy()
  {
    if (DogManager.Get(true))
    {
      DogManager.Get()._OnAffectionChanged.RemoveListener(this.OnAffectionChangedListener);
      DogManager.Get()._OnEnergyChanged.RemoveListener(this.OnEnergyChangedListener);
    }
    if (DayManager.Get(true))
    {
      DayManager.Get()._OnAdvanceTime.RemoveListener(this.OnAdvanceTimeListener);
      DayManager.Get()._OnDayStarted.RemoveListener(this.OnDayStartedListener);
      DayManager.Get()._OnNightStarted.RemoveListener(this.OnNightStartedListener);
    }
  }

  protected override void InitOverrideDlePrefabs()
  {
    base.InitOverrideDlePrefabs();
    // The base may leave the dictionary null. Dictionary.Add throws on an existing key, so these
    // entries can only be added once per dictionary.
    if (this._overrideDlePrefabs == null) { this._overrideDlePrefabs = new Dictionary<Type, String>(); }
    this._overrideDlePrefabs.Add(typeof(DLE_StateChange), "DLE_CharStateMiniGauge_Shelter");
    this._overrideDlePrefabs.Add(typeof(DLE_AddTrait), "DLE_GiveTrait_Portrait");
  }

  protected override void InitGraphs()
  {
    // Check if the dog is in the camp
    if (!DogManager.Get().IsDogInCamp) { return; }

    // Visuals load before the base graph setup. The early return leaves graphs unbuilt until
    // OnEntityFlagValueChanged calls this again once the dog is in camp.
    this.LoadCampVisual();

    // Sets everything else
    base.InitGraphs();
  }

  /// <summary>
  /// Each block runs only while its behaviour is null, so repeated calls neither duplicate
  /// instances nor re-add listeners. Both instances come from the same loader prefab. The day one
  /// sits under the sprite renderer at sorting order 151; the night one sits under the night
  /// container at 200, drawn above it.
  /// </summary>
  protected void LoadCampVisual()
  {
    DogVisualsLoader dogVisualsLoader = Resources.Load<DogVisualsLoader>("Prefabs/Dog/DogVisualsLoader");
    if (this._daySpriterBehaviour == null)
    {
      GameObject loadedPrefab = TPHelpers.RemoveCloneStringFromName(dogVisualsLoader.InstantiateTarget());
      loadedPrefab.transform.SetParent(this._SpriteRenderer.transform);
      // After parenting, the local transform is reset so the visual sits exactly on its parent.
      loadedPrefab.transform.localScale = Vector3.one;
      loadedPrefab.transform.localPosition = Vector3.zero;
      loadedPrefab.transform.localRotation = Quaternion.identity;
      this._daySpriterBehaviour = loadedPrefab.GetComponentInChildren<SpriterDotNetBehaviour>(true);
      this._daySpriterBehaviour.SortingOrder = 151;
      DogManager.Get()._OnAffectionChanged.AddListener(this.OnAffectionChangedListener);
      DogManager.Get()._OnEnergyChanged.AddListener(this.OnEnergyChangedListener);
      DayManager.Get()._OnAdvanceTime.AddListener(this.OnAdvanceTimeListener);
      DayManager.Get()._OnDayStarted.AddListener(this.OnDayStartedListener);
      this.RefreshDaytimeVisuals();
    }
    if (this._nightSpriterBehaviour == null)
    {
      GameObject loadedPrefab = TPHelpers.RemoveCloneStringFromName(dogVisualsLoader.InstantiateTarget());
      loadedPrefab.transform.SetParent(this._nightVisualsContainer.transform);
      loadedPrefab.transform.localScale = Vector3.one;
      loadedPrefab.transform.localPosition = Vector3.zero;
      loadedPrefab.transform.localRotation = Quaternion.identity;
      this._nightSpriterBehaviour = loadedPrefab.GetComponentInChildren<SpriterDotNetBehaviour>(true);
      this._nightSpriterBehaviour.SortingOrder = 200;
      DayManager.Get()._OnNightStarted.AddListener(this.OnNightStartedListener);
      this.RefreshNighttimeVisuals();
    }
  }

  public override String _Name { get { return DogManager.Get()._DogName; } }

  public override void OnEntityFlagValueChanged(Boolean flagVal)
  {
    // Unlocking first makes IsDogInCamp reflect the new flag before graphs are built.
    DogManager.Get().UnlockDog(flagVal);
    if (DogManager.Get().IsDogInCamp) { this.InitGraphs(); }
    base.OnEntityFlagValueChanged(flagVal);
  }

  public override Boolean _NeedsToExecuteAction { get { return DogManager.Get().IsDogInCamp && DogManager.Get().CurrentAction != null; } }

  public void RefreshOrientation()
  {
    // Randomly keeps or mirrors the horizontal scale relative to its current sign, so each new day
    // may flip the dog.
    this.transform.localScale = new Vector3(
      (TPHelpers.RandomBool() ? this.transform.localScale.x : -this.transform.localScale.x),
      this.transform.localScale.y,
      this.transform.localScale.z
    );
  }

  [ContextMenu("Refresh Daytime Visuals")]
  public void RefreshDaytimeVisuals()
  {
    this.SetAnimationAccordingToState(this._daySpriterBehaviour);
  }

  [ContextMenu("Refresh Nighttime Visuals")]
  public void RefreshNighttimeVisuals()
  {
    this.SetAnimationAccordingToState(this._nightSpriterBehaviour, "Lying");
  }

  /// <summary>
  /// Null or empty overrides are replaced by table lookups of current affection and energy,
  /// building the name Idle_ + energy part + affection part. The night call passes Lying for
  /// energy, so only affection comes from a table. A missing table leaves its part empty.
  /// </summary>
  protected void SetAnimationAccordingToState(SpriterDotNetBehaviour spriterBehaviour, String overrideEnergyAnimId = null, String overrideAffectionAnimId = null)
  {
    if (String.IsNullOrEmpty(overrideAffectionAnimId) && this._dogAffectionToAnimId != null) { overrideAffectionAnimId = this._dogAffectionToAnimId.GetValue(DogManager.Get().Affection); }
    if (String.IsNullOrEmpty(overrideEnergyAnimId) && this._dogEnergyToAnimId != null) { overrideEnergyAnimId = this._dogEnergyToAnimId.GetValue(DogManager.Get().Energy); }

    this.PlayAnimation(spriterBehaviour, String.Format("Idle_{0}{1}", overrideEnergyAnimId, overrideAffectionAnimId));
  }

  public void PlayAnimation(SpriterDotNetBehaviour spriterBehaviour, String animId)
  {
    // A null behaviour is logged and ignored, for example when a context menu refresh runs before
    // LoadCampVisual has created it.
    if (spriterBehaviour == null) { TPDebug.LogError(String.Format("PlayAnimation() => target spriter behavior {0} is null. Aborting...", spriterBehaviour), this); return; }

    // Don't block the anim with logs
    if (spriterBehaviour.Animator.CurrentAnimation != null && spriterBehaviour.Animator.CurrentAnimation.Name == animId) { return; }

    if (this._extendedDebug.Logs) { TPDebug.Log(String.Format("PlayAnimation \"{0}\"", animId), this); }
    spriterBehaviour.Animator.Play(animId);
  }

  /// <summary>
  /// At night, DLEs anchor to the night target instead of the base target.
  /// </summary>
  public override Transform _DleTarget { get { return DayManager.Get()._IsNight ? this._nightDleTarget : base._DleTarget; } }

  public override void DisplayHudInfo(Boolean display = true)
  {
    // The HUD stays hidden until the entity is built, whatever display requests.
    if (this._hudInfo != null) { this._hudInfo.gameObject.SetActive(display && this._IsBuilt); }
  }

  protected void OnEnergyChangedListener(float energy)
  {
    // Stat changes while time is advancing are ignored here; visuals refresh once advancing ends
    // or the day starts.
    if (!DayManager.Get()._AdvancingTime) { this.RefreshDaytimeVisuals(); }
  }

  protected void OnAffectionChangedListener(float energy)
  {
    if (!DayManager.Get()._AdvancingTime) { this.RefreshDaytimeVisuals(); }
  }

  protected void OnAdvanceTimeListener(Boolean starting)
  {
    // Refreshes when advancing ends outside the morning; an advance ending in the morning does
    // nothing here.
    if (!starting && !DayManager.Get()._IsMorning) { this.RefreshDaytimeVisuals(); }
  }

  protected void OnDayStartedListener()
  {
    this.RefreshDaytimeVisuals();
    this.RefreshOrientation();
  }

  protected void OnNightStartedListener()
  {
    this.RefreshNighttimeVisuals();
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }

#pragma warning disable 0169
  [Serializable] // EO DebugData
  public new class DogCampEntityDebug
  {
    /// <summary>
    /// Default animation name played by DBG_PlayAnimation.
    /// </summary>
    public String animId = "Idle_StandingHappy";
  }

  [Space(10f)] public DogCampEntityDebug DbgDataDogCampEntity;

  [ContextMenu("Play Given Animation (day)")]
  public void DBG_PlayAnimation()
  {
    TPDebug.Log("--Debug Command-- Play Animation", this);
    this.PlayAnimation(this._daySpriterBehaviour, this.DbgDataDogCampEntity.animId);
  }
#pragma warning restore 0169









}
