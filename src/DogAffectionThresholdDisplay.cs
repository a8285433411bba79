/*
 * Shows whether the dog's affection has reached a threshold. Refresh picks the sprite at index 1
 * when affection is at or above _threshold, and index 0 otherwise. It enables the background only
 * in the reached case. Awake subscribes to affection changes and draws once, OnDestroy
 * unsubscribes, and setting the threshold redraws against the current affection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class DogAffectionThresholdDisplay : TPBehavior
{
    #region Debug
    [Space(10)]
    public DogAffectionThresholdDisplayDebug DbgDataDogAffectionThresholdDisplay;
    [System.Serializable]
    public class DogAffectionThresholdDisplayDebug
    {
    }
    #endregion

    #region Display Content
    /// <summary>
    /// Needs at least two entries, because Refresh indexes 0 or 1 directly.
    /// </summary>
    [SerializeField, TooltipAttribute("index 0 is if not reached, 1 if reached")] protected List<string> _iconSpriteNames;
    [HeaderAttribute("Refs")]
    [SerializeField] protected UISprite _icon;
    [SerializeField] protected UISprite _background;

    #endregion

    #region Runtime Info

    [SerializeField] protected float _threshold;

    #endregion


    #region Init

    protected override void Awake()
    {
        base.Awake();

        TPSingleton<DogManager>.Get()._OnAffectionChanged.AddListener(Refresh);
        Refresh(TPSingleton<DogManager>.Get().Affection);
    }

    protected void OnDestroy()
    {
        // Unsubscribes only when the manager can still be found during teardown.
        if (TPSingleton<DogManager>.Get(true))
        {
            TPSingleton<DogManager>.Get()._OnAffectionChanged.RemoveListener(Refresh);
        }
    }

    public float _Threshold
    {
        get
        {
            return _threshold;
        }
        set
        {
            _threshold = value;
            Refresh(TPSingleton<DogManager>.Get().Affection);
        }
    }

    protected void Refresh(float dogAffection)
    {
        // Equality counts as reached, so affection 10 with threshold 10 shows the reached icon and
        // background.
        bool acquired = (dogAffection >= _Threshold);
        _icon.spriteName = _iconSpriteNames[acquired ? 1: 0];
        _background.enabled = acquired;
    }

    #endregion

    #region Debug
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    [ContextMenu("Refresh Threshold")]
    protected void RefreshThreshold_DBG()
    {
        // Assigns the field through the property, so a threshold edited in the Inspector is
        // applied to the icon from the context menu.
        _Threshold = _threshold;
    }
    #endregion
}
