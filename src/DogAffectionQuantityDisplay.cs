/*
 * Shows an affection amount as one number or as a "min-max" label. The range comes from an effect
 * list looked up by id in Awake, or from AffectionQuantityRange when no list is set. Awake,
 * OnEnable and the range setter all rewrite the label through RefreshQuantityContent.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class DogAffectionQuantityDisplay : TPBehavior
{  
    #region Debug
    [Space(10)]
    public DogAffectionQuantityDisplayDebug DbgDataDogAffectionQuantityDisplay;
    [System.Serializable]
    public class DogAffectionQuantityDisplayDebug
    {
    }
    #endregion

    #region Display Content

    [HeaderAttribute("Init")]
    [SerializeField] protected string _targetEffectListId;
    [SerializeField] protected int _targetEffectIndex;
    [HeaderAttribute("Refs")]
    [SerializeField] protected UILabel _quantityLbl;

    protected DataUsableItemEffectList _targetEffectList;
    /// <summary>
    /// The default (1,1) shows as "1" until a range or an effect list supplies other values.
    /// </summary>
    protected Vector2 _affectionQuantityRange = Vector2.one;

    #endregion
    #region Init

    protected override void Awake()
    {
        base.Awake();

        // An empty id leaves the list null, so the label falls back to the range field.
        if (!string.IsNullOrEmpty(_targetEffectListId)) { 
            _targetEffectList = DataLookup.GetEffectsList(_targetEffectListId);
        }
        RefreshQuantityContent();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshContent();
    }

    public Vector2 AffectionQuantityRange { 
        get { 
            return _affectionQuantityRange;
        }
        set { 
            _affectionQuantityRange = TPHelpers.EnsureVectorIsMinMax(value);
            // The setter refreshes the label at once, so a new range shows without re-enabling the
            // object.
            RefreshQuantityContent();
        }
    }

    public virtual void RefreshContent()
    {
        RefreshQuantityContent();
    }

    public virtual void RefreshQuantityContent() { 
        Vector2 affectionResults;

        // When a list exists, its estimated results for the configured effect index replace the
        // range field entirely.
        if (_targetEffectList == null)
        {
            affectionResults = _affectionQuantityRange;
        }
        else {
            affectionResults = _targetEffectList.GetEstimatedResults(_targetEffectIndex); 
        }

        affectionResults = TPHelpers.EnsureVectorIsPositiveAndMinMax(affectionResults);
        if (_quantityLbl != null) { 
            // Different bounds print as a range and equal bounds as one number. For example, (2,5)
            // gives "2-5" and (3,3) gives "3".
            if (affectionResults.x != affectionResults.y)
            {
                _quantityLbl.text = string.Format("{0}-{1}", affectionResults.x.ToString(), affectionResults.y.ToString());
            }
            else
            {
                _quantityLbl.text = affectionResults.x.ToString();
            }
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
