/*
 * Turns one effect's estimated result range into a percent label and a "bad" threshold for a
 * linked fire display. The effect list is resolved by id in Awake. The label and threshold are
 * recomputed on every enable.
 */
using UnityEngine;

public class FireQuantityDisplay : TPBehavior
{
    [SerializeField]
    protected string _targetEffectListId;

    [SerializeField]
    protected int _targetEffectIndex;

    [SerializeField]
    protected UILabel _quantityLbl;

    [SerializeField]
    protected FireIntensityDisplay _fireStock;

    [SerializeField]
    [Tooltip("If true, will use 'computed value+1' for _underThisAmountIsBad")]
    protected bool _beStrictForUnderThisAmountIsBad;

    protected DataUsableItemEffectList _targetEffectList;
    protected float _underThisAmountIsBad;

    public FireQuantityDisplayDebug DbgDataFireQuantityDisplay;
    [System.Serializable]
    public class FireQuantityDisplayDebug
    {
    }

    protected override void Awake()
    {
        base.Awake();
        if (!string.IsNullOrEmpty(_targetEffectListId))
        {
            // With an empty id the list stays null, and RefreshQuantityContent then does nothing.
            _targetEffectList = DataLookup.GetEffectsList(_targetEffectListId);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshContent();
    }

    public override void Init()
    {
        base.Init();
    }

    public virtual void RefreshContent()
    {
        RefreshQuantityContent();
    }
    public virtual void RefreshQuantityContent()
    {
        if (_targetEffectList == null)
        {
            return;
        }

        Vector2 est = _targetEffectList.GetEstimatedResults(_targetEffectIndex);
        // The sign is read from the raw estimate, before the vector is reworked on the next line.
        bool isBadFireIntensityType = est.x < 0;
        est = TPHelpers.EnsureVectorIsPositiveAndMinMax(est);
        float lastUnderAmount = _underThisAmountIsBad;
        // For a bad effect the threshold is the upper bound. Otherwise float.MinValue is used, so
        // no value counts as below it.
        _underThisAmountIsBad = isBadFireIntensityType ? est.y : float.MinValue;
        if(_beStrictForUnderThisAmountIsBad)
        {
            // For example, an upper bound of 20 becomes 21.
            _underThisAmountIsBad++;
        }

        if (_quantityLbl != null)
        {
            // For example, (5, 10) shows "5-10%" and (5, 5) shows "5%".
            if (est.x != est.y)
            {
                _quantityLbl.text = string.Format("{0}-{1}%", est.x.ToString(), est.y.ToString());
            }
            else
            {
                _quantityLbl.text = string.Format("{0}%", est.x.ToString());
            }
        }
        // The threshold is only pushed when it changed, because the setter immediately reapplies
        // the gauge content.
        if(_fireStock != null && lastUnderAmount != _underThisAmountIsBad)
        {
            _fireStock.UnderThisAmountIsBad = _underThisAmountIsBad;
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
