/*
 * Owns the garden parcels found under this popup and passes saving, loading, refresh, daily
 * actions and nightly effects on to them. The order GetComponentsInChildren returns at Awake is
 * also the order of the saved data, so save and load rely on it staying the same. Only parcels
 * whose GameObject is active take part in display, actions and night effects.
 */
using CydaRex;
using UnityEngine;
using System;

public class GardenPopup : CampEntityBasicPopup
{
    [Header("SUBCLASS: GardenPopup", order = -1)]
    [SerializeField] protected DataFloatToVec2Table _weatherToHumidityNightChange;

    protected GardenParcel[] _parcels;

    public GardenPopupDebug     DbgDataGardenPopup;
    [Serializable] public class GardenPopupDebug
    {
        
    }

    protected override void Awake()
    {
        base.Awake();
        // Without includeInactive, parcels that are inactive at Awake are not collected.
        _parcels = GetComponentsInChildren<GardenParcel>();
    }

    public override void Init()
    {
        base.Init();

        for (int i = 0; i < _parcels.Length; i++)
        {
            _parcels[i].Init();
        }
    }

    public SavedData_GardenParcel[] GetSavedData()
    {
        SavedData_GardenParcel[] data = new SavedData_GardenParcel[_parcels.Length];
        for (int i = 0; i < _parcels.Length; i++)
        {
            data[i] = _parcels[i]._SavedData;
        }

        return data;
    }

    /// <summary>
    /// Saved entries beyond the parcel count are skipped; parcels without an entry keep their
    /// state.
    /// </summary>
    public void Load(SavedData_GardenParcel[] savedData)
    {
        for (int i = 0; i < savedData.Length; i++)
        {
            if (i < _parcels.Length)
            {
                _parcels[i].Load(savedData[i]);
            }
        }
    }

    public override void OnPopupDisplay()
    {
        base.OnPopupDisplay();

        foreach (GardenParcel parcel in _parcels)
        {
            if (parcel.gameObject.activeSelf)
            {
                parcel.Refresh();
            }
        }
    }

    public GardenParcel[] _Parcels
    {
        get
        {
            return _parcels;
        }
    }

    public Vector2 GetNightHumidityChange(E_Weather weather)
    {
        // A weather with no table entry yields no change; found ranges are reordered so that x ≤
        // y.
        var ret = _weatherToHumidityNightChange.GetVec2ForStrictValue((int)weather, true);
        if (ret != null)
            return TPHelpers.EnsureVectorIsMinMax(ret.Value);
        else
            return Vector2.zero;
    }

    public bool NeedToExecuteAction()
    {
        foreach (GardenParcel parcel in _parcels)
        {
            if (parcel.gameObject.activeSelf && parcel._NeedToExecuteAction)
                return true;
        }

        return false;
    }

    public void ExecuteAction(float effectBonus)
    {
        for (int i=0; i<_parcels.Length; ++i)
        {
            GardenParcel parcel = _parcels[i];
            if (parcel == null || !parcel.gameObject.activeSelf)
                continue;

            // Each parcel's log entries are placed at that parcel's own target position; the
            // override is cleared after the loop.
            TPSingleton<EffectsLog>.Get().TargetPosOverrideForDLE
                = (Logic.Get().GetCampEntity("Crops") as GardenCampEntity).GetParcelDleTargetOverride(i);
            parcel.ExecuteAction(effectBonus);
        }
        TPSingleton<EffectsLog>.Get().TargetPosOverrideForDLE = null;
    }

    public void ApplyNightEffects()
    {
        foreach (GardenParcel parcel in _parcels)
        {
            if (!parcel.gameObject.activeSelf)
                continue;

            // Growth is applied before the humidity change, so it uses the humidity from before
            // this night.
            parcel.GrowPlantation();

            var weatherEffect = GetNightHumidityChange(TPSingleton<DayManager>.Get()._WeatherManager.Weather);
            parcel.AddHumidity(RandomManager.Random(weatherEffect.x, weatherEffect.y));
        }
    }

    public bool AddHumidityToParcel(int parcelNumber, float humidity)
    {
        // Returns false for an index past the end or for an inactive parcel.
        if (_parcels.Length > parcelNumber && _parcels[parcelNumber].gameObject.activeSelf)
        {
            _parcels[parcelNumber].AddHumidity(humidity);
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [ContextMenu("Display")]
    protected void DisplayDbg()
    {
        Display();
    }
}
