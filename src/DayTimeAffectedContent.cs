using System;
using UnityEngine;

/// <summary>
/// Turns a part of the scene on or off depending on the current time of day.
/// If a particle system is attached, it is played or stopped instead of toggling the game object.
/// </summary>

public class DayTimeAffectedContent : TPBehavior
{
    protected ParticleSystem _ps;


    #region DEBUG
    [Serializable]
    public class DayTimeAffectedContentDebug
    {
    }
    public DayTimeAffectedContentDebug CustomDebug;
    #endregion

    [SerializeField]
    protected bool[] _isActiveForDaytime = new bool[4];

    protected override void Awake()
    {
        base.Awake();

        _ps = GetComponent<ParticleSystem>();

        // Without a DayManager, no listener is registered and the content keeps its scene state.
        if (DayManager.Get(true) == null) return;

        DayManager.Get()._OnDayTimeChanged.AddListener(UpdateDayTimeAffectedContent);
        // Applied once right away so the content matches the current time before the first change
        // event.
        UpdateDayTimeAffectedContent(DayManager.Get()._TimeOfDay);
    }

    protected void OnDestroy()
    {
        if (DayManager.Get(true) != null)
        {
            DayManager.Get()._OnDayTimeChanged.RemoveListener(UpdateDayTimeAffectedContent);
        }
    }

    public void UpdateDayTimeAffectedContent(int timeOfDay)
    {
        // Times outside the configured array leave the content unchanged. There are four slots by
        // default.
        if (timeOfDay < 0 || timeOfDay >= _isActiveForDaytime.Length) return;

        bool isActive = _isActiveForDaytime[timeOfDay];

        if (_ps != null)
        {
            if (isActive)
            {
                // Passing true also plays or stops child particle systems. The GameObject itself
                // stays active.
                _ps.Play(true);
            }
            else
            {
                _ps.Stop(true);
            }
        }
        else
        {
            gameObject.SetActive(isActive);
        }

    }

    protected override void DebugInputs()
    {
        base.DebugInputs();

    }
}
