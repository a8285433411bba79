/*
 * Drives a gauge with the dog's energy from DogManager. With auto refresh on, Awake calls Init,
 * which sets the gauge from the current energy and the energy boundaries, then listens for energy
 * changes. Each change tweens the gauge, or sets it directly when tweening is off or the object is
 * inactive. OnDestroy removes the listener, and OnTooltip shows the manager's energy tooltip text.
 */
using UnityEngine;
using System;

public class DogEnergyDisplay : GenericTweeningGauge
{  
    #region Actions

    [SerializeField] protected AutoRefreshInfo _autoRefreshInfo;    

    #endregion

    #region Debug
    [Space(10)]
    public DogEnergyGaugeDebug DbgDataDogEnergyGauge;
    [System.Serializable]
    public class DogEnergyGaugeDebug
    {
        
    }
    #endregion

    #region Init

    protected override void Awake()
    {
        base.Awake();
        
        if (_autoRefreshInfo.AutoRefresh) { 
            Init();
        }
    }

    public override void Init()
    {
        base.Init();

        Init(TPSingleton<DogManager>.Get().Energy);
        
        if (_autoRefreshInfo.AutoRefresh) {
            // Removing before adding keeps a single subscription even when Init runs more than
            // once.
            TPSingleton<DogManager>.Get()._OnEnergyChanged.RemoveListener(OnEnergyChanged);
            TPSingleton<DogManager>.Get()._OnEnergyChanged.AddListener(OnEnergyChanged);
        }
    }

    private void OnDestroy()
    {
        DogManager dogManager = TPSingleton<DogManager>.Get(true);
        if (dogManager != null) {
            dogManager._OnEnergyChanged.RemoveListener(OnEnergyChanged);
        }
    }

    public void Init(float val)
    {
        // Energy is floored before display, so 3.6 shows as 3. The boundaries are passed y first,
        // then x.
        Init("ToChangeToEnergyLoc", Mathf.FloorToInt(val), DataLookup.__DOG_ENERGY_BOUNDARIES.y, DataLookup.__DOG_ENERGY_BOUNDARIES.x);
    }

    #endregion

    #region Tooltip

    public string GetTooltipText() {
        return TPSingleton < DogManager>.Get()._EnergyTooltip;
    }

    #endregion

    #region Callbacks

    protected void OnEnergyChanged(float newVal) { 
        // Unity cannot start a coroutine on an inactive object, so inactive gauges take the value
        // without animating.
        if (_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy) {
            StartCoroutine(TweenTo(newVal));            
        } else {
            Value = newVal;
        }
    }

    protected void OnTooltip(bool show) { 
        if (show) { 
            UITooltip.Show(GetTooltipText());
        } else { 
            UITooltip.Hide();
        }
    }

    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
