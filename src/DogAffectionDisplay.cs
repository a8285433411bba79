/*
 * Drives a gauge with the dog's affection from DogManager. With auto refresh on, Awake calls Init,
 * which sets the gauge from the current affection and the affection boundaries, then listens for
 * affection changes. Each change then tweens to the new value, or sets it directly when tweening
 * is off or the object is inactive. OnDestroy removes the listener, and OnTooltip shows the
 * manager's affection tooltip text.
 */
using UnityEngine;
using System;

public class DogAffectionDisplay : GenericTweeningGauge
{  
    #region Actions

    [SerializeField] protected AutoRefreshInfo _autoRefreshInfo;    

    #endregion

    #region Debug
    [Space(10)]
    public DogAffectionGaugeDebug DbgDataDogAffectionGauge;
    [System.Serializable]
    public class DogAffectionGaugeDebug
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

        Init(TPSingleton<DogManager>.Get().Affection);
        
        if (_autoRefreshInfo.AutoRefresh) {
            // Subscribes only with auto refresh on, once however often Init runs; OnDestroy
            // unsubscribes.
            TPSingleton<DogManager>.Get()._OnAffectionChanged.RemoveListener(OnAffectionChanged);
            TPSingleton<DogManager>.Get()._OnAffectionChanged.AddListener(OnAffectionChanged);
        }
    }

    public void Init(float val)
    {
        // Affection is floored to an int before display, so 7.9 shows as 7. The boundaries are
        // passed y first, then x.
        Init("ToChangeToAffectionLoc", Mathf.FloorToInt(val), DataLookup.__DOG_AFFECTION_BOUNDARIES.y, DataLookup.__DOG_AFFECTION_BOUNDARIES.x);
    }

    private void OnDestroy()
    {
        // Get(true) together with the null check lets teardown go ahead when no manager can be
        // found.
        DogManager dogManager = TPSingleton<DogManager>.Get(true);
        if (dogManager != null) {
            dogManager._OnAffectionChanged.RemoveListener(OnAffectionChanged);
        }
    }

    #endregion

    #region Tooltip

    public string GetTooltipText() {
        return TPSingleton < DogManager>.Get()._AffectionTooltip;
    }

    #endregion

    #region Callbacks

    protected void OnAffectionChanged(float newVal) { 
        // Unity cannot start a coroutine on an inactive object, so inactive gauges take the value
        // directly without animating.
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
