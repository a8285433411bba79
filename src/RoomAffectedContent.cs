/*
 * Base for objects that react to the current room: each one subscribes to Logic's room-changed
 * event on Awake, applies itself once to the current room, and unsubscribes on destroy if Logic
 * still exists.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public abstract class RoomAffectedContent : TPBehavior
{
    [Space(10)]
    public RoomAffectedContentDebug DbgDataRoomAffectedContent;

    protected override void Awake()
    {
        base.Awake();

        Logic.Get()._OnRoomChanged.AddListener(UpdateRoomAffectedContent);
        UpdateRoomAffectedContent(Logic.Get().CurrentRoom);
    }

    protected void OnDestroy()
    {
        if (Logic.Get(true) != null)
        {
            Logic.Get()._OnRoomChanged.RemoveListener(UpdateRoomAffectedContent);
        }
    }

    /// <summary>
    /// Called with the new room on every room change.
    /// </summary>
    public abstract void UpdateRoomAffectedContent(Room room);

    #region debug

    [Serializable]
    public class RoomAffectedContentDebug
    {
    }


    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
