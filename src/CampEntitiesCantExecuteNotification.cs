using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notification counting the built camp entities that have characters assigned but won't execute
/// their action when time advances (not enough ammo, nothing to improve, no recipe...). It follows
/// the camp entities' assignments, the inventory, the water supplies and the advancing of time, and
/// hides itself at 0.
/// </summary>
public class CampEntitiesCantExecuteNotification : Notification
{
    #region Fields

    private readonly List<CampEntity> _followedEntities = new List<CampEntity>();

    #endregion

    #region Initialization

    protected override void Awake()
    {
        base.Awake();
        Follow();
        FollowCampEntities();
        // The camp is made while the game loads, after this HUD awoke.
        Logic logic = TPSingleton<Logic>.Get(true);
        if (logic != null)
        {
            logic.CampEntitiesInited += OnCampEntitiesInited;
        }
        Refresh();
    }

    protected void OnCampEntitiesInited()
    {
        FollowCampEntities();
        Refresh();
    }

    /// <summary>
    /// Listens to the camp entities' assignments and needs.
    /// </summary>
    protected void FollowCampEntities()
    {
        Logic logic = TPSingleton<Logic>.Get(true);
        CampRoom campRoom = logic != null ? logic.CampRoom : null;
        if (campRoom != null && campRoom.CampEntitiesExecutionOrder != null)
        {
            for (int i = 0; i < campRoom.CampEntitiesExecutionOrder.Length; i++)
            {
                CampEntity entity = campRoom.CampEntitiesExecutionOrder[i];
                if (entity == null || _followedEntities.Contains(entity))
                {
                    continue;
                }
                _followedEntities.Add(entity);
                entity._OnCharacterIn.AddListener(OnCampSlotChanged);
                entity._OnCharacterOut.AddListener(OnCampSlotChanged);
                entity._OnShouldRefreshMyHudCompletely.AddListener(Refresh);
                entity._OnAssignedCharacterStateChange.AddListener(Refresh);
            }
        }
    }

    /// <summary>
    /// Listens to the stocks and the advancing of time.
    /// </summary>
    protected void Follow()
    {
        Inventory inventory = TPSingleton<Inventory>.Get(true);
        if (inventory != null)
        {
            inventory._OnInventoryChanged.AddListener(OnInventoryChanged);
        }
        WaterSupplies waterSupplies = TPSingleton<WaterSupplies>.Get(true);
        if (waterSupplies != null)
        {
            waterSupplies.GetSupplies(E_WaterType.PotableWater)._OnWaterSuppliesChanged.AddListener(Refresh);
            waterSupplies.GetSupplies(E_WaterType.NonPotableWater)._OnWaterSuppliesChanged.AddListener(Refresh);
        }
        DayManager dayManager = TPSingleton<DayManager>.Get(true);
        if (dayManager != null)
        {
            dayManager._OnAdvanceTime.AddListener(OnAdvanceTime);
        }
    }

    protected void OnDestroy()
    {
        Logic logic = TPSingleton<Logic>.Get(true);
        if (logic != null)
        {
            logic.CampEntitiesInited -= OnCampEntitiesInited;
        }
        for (int i = 0; i < _followedEntities.Count; i++)
        {
            if (_followedEntities[i] == null)
            {
                continue;
            }
            _followedEntities[i]._OnCharacterIn.RemoveListener(OnCampSlotChanged);
            _followedEntities[i]._OnCharacterOut.RemoveListener(OnCampSlotChanged);
            _followedEntities[i]._OnShouldRefreshMyHudCompletely.RemoveListener(Refresh);
            _followedEntities[i]._OnAssignedCharacterStateChange.RemoveListener(Refresh);
        }
        _followedEntities.Clear();
    }

    #endregion

    #region Count

    /// <summary>
    /// Counts again the entities that can't execute their action, and shows the count.
    /// </summary>
    public void Refresh()
    {
        int count = 0;
        for (int i = 0; i < _followedEntities.Count; i++)
        {
            CampEntity entity = _followedEntities[i];
            // An entity without an action (the night fire's seats) has nothing to execute.
            if (entity != null && entity._Action != null && entity._IsBuilt && entity._HasAssignedCharacters
                && !entity._NeedsToExecuteAction && !entity._MightStillExecuteActionDespiteProblems)
            {
                count++;
            }
        }
        Value = count;
    }

    protected void OnCampSlotChanged(CampEntitySlot slot)
    {
        Refresh();
    }

    protected void OnInventoryChanged(DataInventoryEntry entry, int offset)
    {
        Refresh();
    }

    /// <summary>
    /// Hidden while time advances, counted again once it stops.
    /// </summary>
    protected void OnAdvanceTime(bool advancing)
    {
        if (advancing)
        {
            Value = 0;
        }
        else
        {
            Refresh();
        }
    }

    #endregion

    #region Input Functions

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
