/*
 * Shows a water quantity or range on a label and passes the water type and a bad-below threshold
 * to an optional WaterStock. The quantity comes either from an effect list entry, looked up in
 * Awake from _targetEffectListId and _targetEffectIndex, or, with no effect list, from
 * WaterQuantityRange set by code. Setting WaterType or WaterQuantityRange refreshes at once, and
 * OnEnable refreshes again. With _waterTypeWillBeAssignedLater set, Awake skips the lookup, so
 * type and range must come through the properties.
 */
using System;
using UnityEngine;

public class WaterQuantityDisplay : TPBehavior
{
    [Serializable]
    public class WaterQuantityDisplayDebug
    {
    }


    [SerializeField] protected string _targetEffectListId;
    [SerializeField] protected int    _targetEffectIndex;


    [SerializeField] protected UILabel    _quantityLbl;
    [SerializeField] protected WaterStock _waterStock;
    [SerializeField, Tooltip("If true the water type will be set via code. The others init parameters will not work")] protected bool _waterTypeWillBeAssignedLater;

    public WaterQuantityDisplayDebug DbgDataWaterQuantityDisplayDebug;



    protected DataUsableItemEffectList _targetEffectList;
    protected E_WaterType _waterType;
    protected Vector2 _waterQuantityRange = Vector2.one;
    protected float _underThisAmountIsBad;


    protected override void Awake()
    {
        base.Awake();

        if (!_waterTypeWillBeAssignedLater)
        {
            if (!string.IsNullOrEmpty(_targetEffectListId))
                _targetEffectList = DataLookup.GetEffectsList(_targetEffectListId);

            if (_targetEffectList != null)
            {
                _waterType = WaterSupplies.GetWaterTypeFromId(_targetEffectList.GetEffectContentId(_targetEffectIndex));
                RefreshWaterTypeContent();
            }
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshContent();
    }

    public E_WaterType WaterType
    {
        get { return _waterType;}
        set
        {
            _waterType = value;
            RefreshWaterTypeContent();
        }
    }

    public Vector2 WaterQuantityRange
    {
        get { return _waterQuantityRange; }
        set
        {
            // Normalized before storing so x holds the minimum and y the maximum.
            _waterQuantityRange = TPHelpers.EnsureVectorIsMinMax(value);
            RefreshQuantityContent();
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public virtual void RefreshContent()
    {
        RefreshQuantityContent();
    }

    public virtual void RefreshWaterTypeContent()
    {
        if (_waterStock != null)
            _waterStock.WaterType = _waterType;

        RefreshQuantityContent();
    }

    public virtual void RefreshQuantityContent()
    {
        Vector2 qty;
        if (_targetEffectList == null)
            qty = _waterQuantityRange;
        else
            qty = _targetEffectList.GetEstimatedResults(_targetEffectIndex);

        // A negative lower bound marks the amount as bad; the sign is read before the vector is
        // normalized, which would lose it.
        bool lowerQtyIsBad = qty.x < 0;
        qty = TPHelpers.EnsureVectorIsPositiveAndMinMax(qty);

        float previousDisagreeableLevel = _underThisAmountIsBad;
        // When bad, the threshold is the upper bound of the normalized range; otherwise
        // float.MinValue, which lies below any quantity.
        _underThisAmountIsBad = lowerQtyIsBad ? qty.y : float.MinValue;
        
        if(_quantityLbl != null)
        {
            // A range prints as two values with two decimals, e.g. 1.50-3.00, and a single amount
            // as 2.00.
            if (qty.x != qty.y)
                _quantityLbl.text = string.Format("{0}-{1}", qty.x.ToString("f2"), qty.y.ToString("f2"));
            else
                _quantityLbl.text = qty.x.ToString("f2");
        }

        // The stock is only updated when the threshold actually changed since the last refresh.
        if(_waterStock != null && previousDisagreeableLevel != _underThisAmountIsBad)
            _waterStock.UnderThisAmountIsBad = _underThisAmountIsBad;
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
