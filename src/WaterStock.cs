/*
 * A tweening gauge that shows the stock of one water type from WaterSupplies, with its max, a red
 * value below a threshold, and per-type sprites. Setting WaterType moves the change listener to
 * the new type when auto-refresh is on. It then updates the sprites and calls Init(E_WaterType),
 * which reloads value and max from the supplies. Supply changes arrive in
 * OnTargetWaterStockChanged: a changed max triggers a full re-init, and any other change tweens or
 * sets Value.
 */
using UnityEngine;

public class WaterStock : GenericTweeningGauge 
{
    #region Variable Declarations
    [SerializeField]
    protected E_WaterType _waterType;
    [SerializeField]
    protected AutoRefreshInfo _autoRefreshInfo;
    [SerializeField]
    protected float _underThisAmountIsBad;

    [SerializeField]
    protected UISprite _dropSprt;
    [SerializeField]
    protected UILabel _maxStockLbl;
    [SerializeField]
    protected DataFloatToStringTable _dropSpritenames;
    [SerializeField]
    protected DataFloatToStringTable _gaugeFgSpritenames;

    /// <summary>
    /// Taken from the gauge's foreground widget in Awake. It stays null when that widget is not a
    /// UISprite.
    /// </summary>
    protected UISprite _gaugeFgSprt;
    #endregion

    #region Class Methods
    protected override void Awake()
    {
		base.Awake();
        if (Gauge != null)
            _gaugeFgSprt = Gauge.foregroundWidget as UISprite;
        // Without auto-refresh, the gauge is not initialised here, and a caller must call Init.
        if (_autoRefreshInfo.AutoRefresh)
            Init();
	}

    public override void Init()
    {
        base.Init();
        // Assigning the property, not the field, runs the setter: it attaches the listener,
        // updates the sprites and loads the supply values.
        WaterType = _waterType;
    }

    /// <summary>
    /// Reads the supplies for the current _waterType and re-initialises the gauge with its name,
    /// value and max.
    /// </summary>
    public void Init(E_WaterType waterType)
    {
        DataWaterSupplies suppliesData = TPSingleton<WaterSupplies>.Get().GetSupplies(_waterType);
        Init(WaterSupplies.GetWaterTypeName(WaterType), suppliesData.Value, suppliesData.MaxValue);
    }

    public override void Init(string name, float value, float valueMax, float valueMin = 0)
    {
        base.Init(name, value, valueMax, valueMin);
        RefreshMaxValueDisplay();
    }

    protected override void SetValueContent()
    {
        if (ValueLbl != null)
			ValueLbl.text = string.Format("{1}{0}", Value.ToString("f2"), Value < _underThisAmountIsBad ? "[FF0000]" : string.Empty);
    }

    protected void RefreshMaxValueDisplay()
    {
        DataWaterSupplies suppliesData = TPSingleton<WaterSupplies>.Get().GetSupplies(_waterType);
		if (_maxStockLbl != null)
            _maxStockLbl.text = string.Format("{0}", suppliesData.MaxValue.ToString("f2"));
    }

    protected virtual void RefreshWaterTypeDisplay()
    {
        // The enum's numeric value is the key for a strict lookup in both sprite tables.
        float value = (int)_waterType;
        if (_dropSprt != null &&
		    _dropSpritenames != null)
		{
			_dropSprt.spriteName = _dropSpritenames.GetStringForStrictValue(value);
		}
		if (_gaugeFgSprt != null &&
		    _gaugeFgSpritenames != null)
		{
			_gaugeFgSprt.spriteName = _gaugeFgSpritenames.GetStringForStrictValue(value);
		}
        Init(_waterType);
    }

    public E_WaterType WaterType 
    { 
        get { return _waterType; } 
        set 
        {
            // The listener is removed from the old type before the switch, so only the current
            // type's supply notifies this gauge.
            if (_autoRefreshInfo.AutoRefresh)
                TPSingleton<WaterSupplies>.Get().GetSupplies(_waterType)._OnWaterSuppliesChanged.RemoveListener(OnTargetWaterStockChanged);

            _waterType = value;

            if (_autoRefreshInfo.AutoRefresh)
                TPSingleton<WaterSupplies>.Get().GetSupplies(_waterType)._OnWaterSuppliesChanged.AddListener(OnTargetWaterStockChanged);
            RefreshWaterTypeDisplay();
        }
    }

    public float UnderThisAmountIsBad
    {
        get { return _underThisAmountIsBad; }
        set { _underThisAmountIsBad = value; SetValueContent(); }
    }

    public string GetTooltipText()
    {
        string tooltipText = Localization.Format("WaterStockDisplay_Tooltip",
		                                           WaterSupplies.GetWaterTypeName(_waterType),
		                                           Value.ToString("f2"),
		                                           _valueMax.ToString("f2"));
        return tooltipText;
    }

    protected override void PlayTickSound()
	{
		// Plays a tick only when the whole-percent part changes. Example: going from 41.7 to 42.1
		// ticks, but going from 42.1 to 42.9 does not.
		if (Mathf.FloorToInt(ValueAsPercentage) !=
		    Mathf.FloorToInt(TPHelpers.GetValueAsPercentage(_prevValue, _valueMax, _valueMin)))
			TPSingleton<SoundManager>.Get().PlayGaugeTickSound();
	}

    void OnTargetWaterStockChanged() 
    { 
        DataWaterSupplies suppliesData = TPSingleton<WaterSupplies>.Get().GetSupplies(WaterType);
        // A changed max needs a full Init so bounds and the max label update. Otherwise the value
        // is tweened only while active in the hierarchy, because coroutines cannot start on
        // inactive objects.
        if (suppliesData.MaxValue != _valueMax)
			Init(WaterType);
        else
        {
			if (_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
	            StartCoroutine(TweenTo(suppliesData.Value, -1, -1));
	        else
                Value = suppliesData.Value;
        }
    }

    protected void OnTooltip(bool show)
    {
        if (show)
            UITooltip.Show(GetTooltipText());
        else
            UITooltip.Hide();
    }

	[ContextMenu("SwitchWaterType")]
	void SwitchWaterType()
	{
		// Toggles between the two water types. Any other type switches to NonPotableWater.
		WaterType = (WaterType == E_WaterType.NonPotableWater) ? E_WaterType.PotableWater : E_WaterType.NonPotableWater;
	}
    #endregion //Class Methods
}
