/*
 * Runs the camp room: it registers itself with Logic, resets music, flags and explored rooms when
 * opened or closed, gathers its child entities and places characters into slots. At the end of a
 * day, ExecuteCampActions walks CampEntitiesExecutionOrder as a coroutine and waits for each
 * entity's action in turn. While it runs, it spreads the day's time-visual progress across the
 * remaining actions, and it sets _ExecutingCampActions and _CurrentlyActingCampEntity for other
 * code to read. GenerateEntitiesContent must fill _Entities before name-based lookups such as
 * GetCampEntity or GetSlotById can find anything. Two console converters turn typed strings into a
 * camp entity or into the room itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampRoom : Room
{
    /// <summary>
    /// Array position is execution position: ExecuteCampActions and the action queries walk it from
    /// index 0 upward and skip null entries.
    /// </summary>
    public CampEntity[] CampEntitiesExecutionOrder;
    [SerializeField]
    protected Transform _nightTimeScreenTr;

    private const string __CHARACTERS_CONTAINER_NAME = "Characters";

    #region DEBUG

    [Serializable]
    public class CampRoomDebug
    {
    }
    /// <summary>
    /// Serialized so the empty debug block appears in the inspector.
    /// </summary>
    public CampRoomDebug CustomDebug2;

    #endregion

    /// <summary>
    /// True from the start of ExecuteCampActions until its final cleanup, covering storm targeting,
    /// every action and the removal pass.
    /// </summary>
    public bool _ExecutingCampActions { get; protected set; }

    /// <summary>
    /// Set just before each entity's action coroutine is awaited, and reset to null once the whole
    /// sequence ends.
    /// </summary>
    public CampEntity _CurrentlyActingCampEntity { get; protected set; }

    /// <summary>
    /// Starts as eight null entries, and a serialized value can replace it; every loop over it
    /// skips null slots.
    /// </summary>
    public CampEntitySlot[] DefaultSlots = new CampEntitySlot[8];


    #region Content methods

    // Register to Logic.
    protected override void Awake()
    {
        base.Awake();

        // Init CampRoom.
        Logic.Get().CampRoom = this;
    }
    protected override void Start()
    {
        base.Start();

        Logic.Get().EnableAllARH(true);
    }

    public override void Open()
    {
        base.Open();

        // The arguments go straight to SoundManager, and their meaning is defined there.
        SoundManager.Get().FadeMusicAttenuation(1, 2);

        // Starts a fresh explored-rooms record each time the camp is entered.
        DayManager.Get().RoomsExploredDuringThisSequence.Clear();

        GameFlag flag = GameFlags.Get().GetFlag("MISC_Tutorial_GoBackToCamp");
        if (flag != null)
        {
            flag.value = false;
        }

        // The popup shows only when CharactersManager holds at least one newly recruited
        // character.
        if (CharactersManager.Get()._NewCharacters.Count > 0)
        {
            Logic.Get().PopupsRef.CharactersRecrutedPopup.Display();
        }
    }

    public override void Close()
    {
        base.Close();

        // The flag name is built from the current screen index, e.g. index 2 gives
        // "MISC_CampRoom_CurrentScreen_2", so only the flag for the screen being left is cleared.
        GameFlag flag = GameFlags.Get().GetFlag("MISC_CampRoom_CurrentScreen_" + _CurrentScreenIndex);
        if (flag != null)
        {
            flag.value = false;
        }

        CampEntitiesSlotsManager.Get().EnableCharacterSlotPickingMode(null);
    }

    #endregion

    #region Entities

    // ID entities.
    public override bool _HasEntities => true;

    // Returns all the entities with at least one action to do.
    public List<CampEntity> GetEntitiesNeedingToExecuteAction()
    {
        List<CampEntity> entities = new List<CampEntity>();

        for (int i = 0; i < CampEntitiesExecutionOrder.Length; i++)
        {
            if (CampEntitiesExecutionOrder[i] == null) continue;

            // An entity is listed if it has a regular or a special action pending. Unlike
            // GetNextExecutableEntityIndex, this ignores entities that might still act despite
            // problems.
            if (!CampEntitiesExecutionOrder[i]._NeedsToExecuteAction &&
                !CampEntitiesExecutionOrder[i]._NeedsToExecuteSpecialAction)
                continue;

            entities.Add(CampEntitiesExecutionOrder[i]);
        }

        return entities;
    }
		
	// Returns the index of the next camp action that can be executed.
    protected int GetNextExecutableEntityIndex(out int executableCount, int startIndex = 0)
    {
        // Memorise how many actions are executable in total.
        executableCount = 0;
        
        int nextExecutableIndex = -1;

        // Starting at startIndex lets ExecuteCampActions resume after the entity that just acted,
        // so each entity is visited at most once per pass.
        for (int i = startIndex; i < CampEntitiesExecutionOrder.Length; i++)
        {
            if (CampEntitiesExecutionOrder[i] == null) continue;

            // Candidates are entities with a regular action, a special action, or a chance to act
            // despite problems. Each candidate adds to executableCount, even if it is not the one
            // picked.
            if (!CampEntitiesExecutionOrder[i]._NeedsToExecuteAction &&
                !CampEntitiesExecutionOrder[i]._NeedsToExecuteSpecialAction &&
                !CampEntitiesExecutionOrder[i]._MightStillExecuteActionDespiteProblems)
                continue;

            executableCount++;

            if (nextExecutableIndex < 0)
            {
                // This branch wins even when a regular action is also pending. The entity is
                // picked only if TryChangingActionToExecuteItDespiteProblems succeeds; otherwise
                // the scan goes on to the next candidate.
                if (CampEntitiesExecutionOrder[i]._MightStillExecuteActionDespiteProblems)
                {
                    if (_extendedDebug.Logs)
                        TPDebug.Log($"Something prevents {CampEntitiesExecutionOrder[i]._Name}'s action to be executed, but there might still be a chance in this particular case!", this);

                    if (CampEntitiesExecutionOrder[i].TryChangingActionToExecuteItDespiteProblems())
                    {
                        if (_extendedDebug.Logs)
                            TPDebug.Log($"Success!", this);

                        nextExecutableIndex = i;
                    }
                }
                else
                    nextExecutableIndex = i;
            }
        }

        // Returns -1 when nothing is picked. The caller only reads the index while it is valid and
        // the count is above zero.
        return nextExecutableIndex;
    }

    // Casts all entities as camp entities.
    public List<CampEntity> _EntitiesAsCamp
    {
        get
        {
            List<CampEntity> entities = new List<CampEntity>();

            for (int i = 0; i < _Entities.Count; i++)
            {
                if (_Entities[i] == null) continue;

                CampEntity entity = _Entities[i] as CampEntity;

                if (entity == null) continue;

                entities.Add(entity);
            }

            return entities;
        }
    }
    // Return entities using the Condition System.
    public List<CampEntity> _EntitiesAffectedByConditionSystem
    {
        get
        {
            List<CampEntity> entities = new List<CampEntity>();

            for (int i = 0; i < _Entities.Count; i++)
            {
                // Uses activeSelf, so an entity is kept even when a parent is inactive.
                if (_Entities[i] == null || !_Entities[i].gameObject.activeSelf) continue;

                CampEntity entity = _Entities[i] as CampEntity;

                if (entity == null || !entity.UsesConditionSystem) continue;

                entities.Add(entity);
            }

            return entities;
        }
    }
    // Return entities needing to remove their camp action.
    public List<CampEntity> _EntitiesNeedingToRemoveAction
    {
        get
        {
            List<CampEntity> entities = new List<CampEntity>();

            for (int i = 0; i < CampEntitiesExecutionOrder.Length; i++)
            {
                // Unlike the other queries, this one reads the execution-order array rather than
                // _Entities.
                if (CampEntitiesExecutionOrder[i] == null || !CampEntitiesExecutionOrder[i].NeedToRemoveCampAction) continue;

                entities.Add(CampEntitiesExecutionOrder[i]);
            }

            return entities;
        }
    }

    /// <summary>
    /// Returns the first entity whose GameObject name matches exactly and case-sensitively, cast to
    /// CampEntity. It returns null if nothing matches or the match is not a CampEntity.
    /// </summary>
    public CampEntity GetCampEntity(string nameToFind)
    {
        for (int i = 0; i < _Entities.Count; i++)
        {
            if (_Entities[i].name == nameToFind)
                return _Entities[i] as CampEntity;
        }

        return null;
    }

    /// <summary>
    /// Returns the first entity whose FlaggedElement lists the flag id. Entities without a
    /// FlaggedElement are skipped.
    /// </summary>
    public CampEntity GetFlaggedCampEntity(string flagToFind)
    {
        for (int i = 0; i < _Entities.Count; i++)
        {
            if (_Entities[i] == null) continue;

            FlaggedElement flagElt = _Entities[i].GetComponent<FlaggedElement>();

            if (flagElt == null) continue;
            
            if (flagElt.IsFlagIdPresent(flagToFind))
            {
                return _Entities[i] as CampEntity;
            }
        }

        return null;
    }

    /// <summary>
    /// When both Forge and Workshop are queued and neither recipe has started, they must not
    /// together use more than the stock holds. If they would, the Forge is dropped from the
    /// caller's list and its recipe selection is cleared, so the Workshop keeps priority.
    /// </summary>
    public void ComputeCraftingEntities(ref List<CampEntity> entities)
    {
        CampEntity forgeEntity = Logic.Get().GetCampEntity("Forge");

        if (entities.Contains(forgeEntity) &&
            entities.Contains(Logic.Get().GetCampEntity("Workshop")) &&
            !Crafting.Get().CurrentlySelectedRecipe._HasCraftingStarted &&
            !Crafting.Get().CurrentlySelectedForgingRecipe._HasCraftingStarted)
        {
            for (int ii = 0; ii < Crafting.Get().CurrentlySelectedForgingRecipe._CraftMaterials.Length; ii++)
            {
                for (int jj = 0; jj < Crafting.Get().CurrentlySelectedRecipe._CraftMaterials.Length; jj++)
                {
                    DataInventoryEntry forgingMaterial = Crafting.Get().CurrentlySelectedForgingRecipe._CraftMaterials[ii];
                    DataInventoryEntry craftMaterial = Crafting.Get().CurrentlySelectedRecipe._CraftMaterials[jj];

                    // Example: forging needs 3 of an item, the workshop recipe needs 2 of the same
                    // item, and the inventory holds 4. Since 3 + 2 = 5 > 4, the Forge is removed.
                    if (forgingMaterial.ItemId == craftMaterial.ItemId &&
                        forgingMaterial.Quantity + craftMaterial.Quantity > Inventory.Get().GetItemQuantity(forgingMaterial.ItemId))
                    {
                        entities.Remove(forgeEntity);
                        Crafting.Get().CurrentlySelectedForgingRecipe = null;

                        return;
                    }
                }

                // Water is checked only when both recipes define water materials; otherwise the
                // method returns at this point.
                if (Crafting.Get().CurrentlySelectedRecipe._CraftWaterMaterials == null ||
                    Crafting.Get().CurrentlySelectedForgingRecipe._CraftWaterMaterials == null)
                {
                    return;
                }

                for (int kk = 0; kk < Crafting.Get().CurrentlySelectedForgingRecipe._CraftWaterMaterials.Length; kk++)
                for (int jj = 0; jj < Crafting.Get().CurrentlySelectedRecipe._CraftWaterMaterials.Length; jj++)
                {
                    // Every forging water entry is compared with every workshop water entry.
                    DataWaterEntry forgingMaterial = Crafting.Get().CurrentlySelectedForgingRecipe._CraftWaterMaterials[kk];
                    DataWaterEntry craftMaterial = Crafting.Get().CurrentlySelectedRecipe._CraftWaterMaterials[jj];

                    // Same rule as for items, checked against the current WaterSupplies value for
                    // that water type.
                    if (forgingMaterial.WaterType == craftMaterial.WaterType &&
                        forgingMaterial.Quantity + craftMaterial.Quantity > WaterSupplies.Get().GetSupplies(forgingMaterial.WaterType).Value)
                    {
                        entities.Remove(forgeEntity);
                        Crafting.Get().CurrentlySelectedForgingRecipe = null;

                        return;
                    }
                }
            }
        }
    }


    // Execute the action of each entity in their defined order.
    public IEnumerator ExecuteCampActions()
    {
        // Fast-forward changes are allowed only while the action sequence runs; the last line of
        // the method turns them off again.
        FastForwardManager.Get().AllowChange = true;

        _ExecutingCampActions = true;

        // In a storm, one random active entity that uses the condition system is marked as
        // targeted before any action runs.
        if(DayManager.Get()._WeatherManager.Weather == E_Weather.Storm)
        {
            if (_extendedDebug.Logs)
                TPDebug.Log("-- Storm gonna break stuff! --");

            List<CampEntity> potentialTargets = _EntitiesAffectedByConditionSystem;
            if(_extendedDebug.Logs)
            {
                foreach (CampEntity entity in potentialTargets)
                {
                    TPDebug.Log("Potential storm target", entity);
                }
            }
            CampEntity stormTargetEntity = potentialTargets.RandomElement();

            // No entity is marked if none qualifies.
            if (stormTargetEntity != null)
            {
                if (_extendedDebug.Logs)
                    TPDebug.Log("Targeted by storm!", stormTargetEntity);

                stormTargetEntity.TargetedByStorm = true;
            }
        }

        // Flushed before the first action so the dynamic log does not mix in earlier entries.
        EffectsLog.Get().FlushDynamicLog();
        bool firstActionExecuted = false;
        float dayTimeProgressLeft = 1f;

        int executableCount;
        int executableIndex = GetNextExecutableEntityIndex(out executableCount);
        // Stops when no candidate remains or when none could be picked. A non-zero count with
        // index -1 means only candidates that failed their retry are left.
        while (executableCount > 0 && executableIndex >= 0)
        {
            if (_extendedDebug.Logs)
                TPDebug.Log($"Waiting for {CampEntitiesExecutionOrder[executableIndex]._Name}'s action to be executed", this);
            
            _CurrentlyActingCampEntity = CampEntitiesExecutionOrder[executableIndex];

            // Each action gets an equal share of the remaining progress, based on how many
            // candidates are still ahead. Example: with 4 candidates the first gets 0.25, leaving
            // 0.75; if 3 remain, the next gets 0.25 again. When the last candidate has a count of
            // 1, it takes whatever is left, so the total reaches 1.
            if (dayTimeProgressLeft > 0)
            {
                float progressToApply = dayTimeProgressLeft / executableCount;

                dayTimeProgressLeft = Mathf.Max(0, dayTimeProgressLeft - progressToApply);
                // Not awaited, so the time visuals play alongside the action. The first transition
                // uses the first-transition duration, and later ones use the duration without
                // scroll.
                StartCoroutine(DayManager.Get().AdvanceTimeVisuals(
                    progressToApply,
                    firstActionExecuted
                        ? DayManager.Get()._TransitionDurationWithoutScroll
                        : DayManager.Get()._FirstTransitionDuration));
            }

            // Started on Logic, so the action coroutine runs on Logic's MonoBehaviour. Execution
            // pauses here until the entity finishes moving and acting.
            yield return Logic.Get().StartCoroutine(CampEntitiesExecutionOrder[executableIndex].GoToAndExecuteAction());

            if (!firstActionExecuted)
                firstActionExecuted = true;

            executableIndex = GetNextExecutableEntityIndex(out executableCount, executableIndex + 1);
        }

        // All actions are executed, we can finish the day.
        if (_extendedDebug.Logs)
            TPDebug.Log("All actions executed!", this);

        // Some actions might still be there from a previous day, we have to remove those.
        List<CampEntity> entitiesNeedingToRemoveAction = _EntitiesNeedingToRemoveAction;

        // Runs after all actions so that leftover actions from earlier days are removed only once
        // the new ones have executed.
        for (int i = 0; i < entitiesNeedingToRemoveAction.Count; i++)
        {
            if (entitiesNeedingToRemoveAction[i] == null) continue;

            entitiesNeedingToRemoveAction[i].RemoveCampAction();
        }

        // Determine which camp entities should update their HUD.
        RefreshArhsForEntitiesWithCharactersAssigned();

        _CurrentlyActingCampEntity = null;
        _ExecutingCampActions = false;

        FastForwardManager.Get().AllowChange = false;
    }

    private void RefreshArhsForEntitiesWithCharactersAssigned()
    {
        List<CampEntity> campEntities = _EntitiesAsCamp;
        for (int i = 0; i < campEntities.Count; ++i)
        {
            // Refreshes only entities that are active, hold an action and have characters
            // assigned.
            if (campEntities[i].gameObject.activeSelf && campEntities[i]._Action != null && campEntities[i]._HasAssignedCharacters)
                campEntities[i]._OnShouldRefreshMyHudCompletely.Invoke();
        }
    }

    #endregion

    #region Content generation

    // Generate visual content.
    public override void GenerateVisualContent()
    {
        // _roomContent is assigned here, and the ambient-sound methods below rely on it.
        _roomContent = GetComponentInChildren<RoomContent>();
        LoadDynamicPropsContent();
    }


    // Generate entities content.
    public override void GenerateEntitiesContent()
    {
        // The base call runs first, and the child entities are then appended to _Entities.
        base.GenerateEntitiesContent();

        // Free entities.
        Entity[] entities = GetComponentsInChildren<Entity>();

        for (int i = 0; i < entities.Length; i++)
        {
            _Entities.Add(entities[i]);
        }

        entities = null;

        // Runs after _Entities is filled, so GetSlotById can find entities by name. Only
        // characters without a parent are placed; those already in the hierarchy keep their place.
        foreach (CharacterEntity character in CharactersManager.Get()._Characters)
        {
            if (character == null || character.transform.parent != null) continue;
            
            // A character with no saved slot id goes to a default slot. Otherwise the saved id is
            // resolved through GetSlotById.
            if (string.IsNullOrEmpty(character._SavedData.SlotId))
            {
                PlaceCharacterInFirstDefaultSlotAvailable(character);
            }
            else
            {
                character.CurrentSlot = GetSlotById(character._SavedData.SlotId);
            }
        }
        Logic.Get().CampHudMiscRef.CharactersSideBar.RefreshContent();
        _NightTimeScreenTr.gameObject.SetActive(false);
    }
    
    // Empty entities content for world generation.
    public override void FreeContent()
    {
    }

    public bool IsCharacterInADefaultSlot(CharacterEntity character)
    {
        if (DefaultSlots == null)
        {
            TPDebug.LogError($"IsCharacterInADefaultSlot() => DefaultSlots is null. Aborting..", this);
            return false;
        }

        if (character.CurrentSlot == null)
            return false;

        for (int i = 0; i < DefaultSlots.Length; i++)
        {
            // The comparison is by reference against each non-null default slot.
            if (DefaultSlots[i] != null && character.CurrentSlot == DefaultSlots[i])
                return true;
        }

        return false;
    }

    public void PlaceCharacterInFirstDefaultSlotAvailable(CharacterEntity character)
    {
        if (DefaultSlots == null)
        {
            TPDebug.LogError($"PlaceCharacterInFirstDefaultSlotAvailable() => DefaultSlots is null. Aborting..", this);
            return;
        }

        // Already sitting in a default slot counts as placed, which avoids moving the character
        // again.
        if (IsCharacterInADefaultSlot(character)) return;

        for (int i = 0; i < DefaultSlots.Length; i++)
        {
            // Takes the first non-null slot with no assigned character, in array order.
            if (DefaultSlots[i] != null && DefaultSlots[i].AssignedCharacter == null)
            {
                character.CurrentSlot = DefaultSlots[i];
                return;
            }
        }
        TPDebug.LogError($"PlaceCharacterInFirstDefaultSlotAvailable() => no empty slot found in DefaultSlots.. Aborting..", this);
    }

    public CampEntitySlot GetSlotById(string id)
    {
        // Expected format is "EntityName|SlotIndex"; for example, "Forge|2" gives slot 2 of the
        // entity named Forge. The part after '|' must parse as an int, or int.Parse throws.
        string[] data = id.Split('|');
        CampEntity campEntity = GetCampEntity(data[0]);
        if (campEntity != null)
        {
            int slotIndex = int.Parse(data[1]);
            if (slotIndex < 0 || slotIndex >= campEntity._Slots.Count)
            {
                TPDebug.LogError($"GetSlotById() => index '{slotIndex}' in id '{id}' is out of bounds. Aborting...",this);
                return null;
            }
            return campEntity._Slots[slotIndex];
        }
        return null;
    }
    #endregion
    
    /// <summary>
    /// A null clip is passed straight to the room content.
    /// </summary>
    public void ChangeRoomTypeAmbientSfx(AudioClip clip = null)
    {
         _roomContent.SetRoomTypeAmbient(clip);
     }

     public void ChangeWeatherAmbientSfx(AudioClip clip = null)
     {
         _roomContent.SetWeatherAmbient(clip);
     }

    public IEnumerator ExtraordinaryEntityAppear(CampEntity entity, bool scrollBackToPreviousPos)
    {
        // A null entity ends the coroutine at once.
        if (entity == null) yield break;

        // Runs on EffectsLog's MonoBehaviour and waits for the scroll-and-appear sequence to
        // finish.
        yield return EffectsLog.Get().StartCoroutine(entity.ScrollToAndAppear(true, scrollBackToPreviousPos));
    }

    public Transform _NightTimeScreenTr
    {
        get { return _nightTimeScreenTr; }
    }
    
    public void SendCharacterToFirstAvailableSlot(CharacterEntity character, CampEntity targetEntity)
    {
        if (targetEntity == null)
        {
            TPDebug.LogError($"SendCharacterToFirstAvailableSlot() => targetEntity is null. Aborting..", this);
            return;
        }
        
        // Slot choice is left entirely to the target entity.
        targetEntity.PlaceCharacterInFirstSlotAvailable(character);
    }
    
    public void SendCharacterToRandomAvailableSlot(CharacterEntity character, CampEntity targetEntity)
    {
        if (character == null || targetEntity == null)
        {
            TPDebug.LogError($"SendCharacterToRandomAvailableSlot() => character or targetEntity is null. Aborting..", this);
            return;
        }

        // A character already assigned to the target entity stays in its current slot.
        if (targetEntity._AssignedCharacters.Contains(character))
        {
            return;
        }
        List<CampEntitySlot> availableSlots = targetEntity._AvailableSlots;
        if (availableSlots != null)
        {
            // Picks any free slot of the target entity at random; an error is logged only if
            // nothing was chosen.
            CampEntitySlot selectedSlot = availableSlots.RandomElement();
            if (selectedSlot != null)
            {
                character.CurrentSlot = selectedSlot;
                return;
            }
        }
        TPDebug.LogError($"SendCharacterToRandomAvailableSlot() => no empty slot found in DefaultSlots.. Aborting..", this);
    }

    public void OnBgClicked()
    {
        // Only in slot-picking mode: it turns off simulated dragging for the character being
        // placed. Other clicks do nothing.
        if (CampEntitiesSlotsManager.Get()._SlotPickingMode)
        {
            CampEntitiesSlotsManager.Get()._SlotPickingCharacter.SimulateDrag = false;
        }
    }

    public void OnBgDragged()
    {
        // A background drag is handled the same way as a click.
        OnBgClicked();
    }
    protected override void DebugInputs()
    {
        base.DebugInputs();

    }

    #region Camp Entity Methods

    /// <summary>
    /// Console overload: the argument arrives through StringToCampEntityConverter, and the returned
    /// string is the console's feedback.
    /// </summary>
    [DevConsoleCommand(Name = "UnlockCampEntity", Options = DevConsoleCommandOptions.ForceStatic)]
    public string DBG_UnlockCampEntity(CampEntity entity)
    {
        TPDebug.Log("_________DBG_UnlockCampEntity_________");
        if (entity == null)
        {
            return "Entity not found";
        }
        FlaggedElement flaggedElement = entity.GetComponent<FlaggedElement>();
        if (flaggedElement == null)
        {
            string message = $"Entity with id '{entity.name}' is not unlockable. Aborting...";
            TPDebug.LogError(message);
            return message;
        }
        flaggedElement.DBG_Enable(true);
        return "Done";
    }

    /// <summary>
    /// Code overload: it resolves the entity by exact GameObject name and reports problems only
    /// through error logs.
    /// </summary>
    public void DBG_UnlockCampEntity(string id)
    {
        TPDebug.Log("_________DBG_UnlockCampEntity_________");
        CampEntity entity = GetCampEntity(id);
        if (entity == null)
        {
            string message = $"id '{id}' not found in camp entities. Aborting...";
            TPDebug.LogError(message);
            return;
        }
        FlaggedElement flaggedElement = entity.GetComponent<FlaggedElement>();
        if (flaggedElement == null)
        {
            string message = $"Entity with id '{id}' is not unlockable. Aborting...";
            TPDebug.LogError(message);
            return;
        }
        flaggedElement.DBG_Enable(true);
    }
    #endregion
}

[CanConvertTo(typeof(CampEntity), CanConvertSubClass = true)]
public class StringToCampEntityConverter : StringConverter
{
    /// <summary>
    /// Looks up the typed name through Logic, and succeeds only if Logic exists and the name
    /// matches an entity.
    /// </summary>
    public override bool TryConvert(string value, out object result)
    {
        if (Logic.Get(true))
        {
            result = Logic.Get().GetCampEntity(value);
            return result != null;
        }

        result = null;
        return false;
    }
    public override List<string> GetAutoCompleteTexts(string argument)
    {
        if (Logic.Get(true))
        {
            List<CampEntity> entities = Logic.Get().CampRoom._EntitiesAsCamp;
            List<string> names = new List<string>();

            for (int i = 0; i < entities.Count; i++)
            {
                // Prefix match that ignores case, so "fo" suggests "Forge".
                if (entities[i].name.StartsWith(argument, StringComparison.OrdinalIgnoreCase))
                {
                    names.Add(entities[i].name);
                }
            }
            return names;
        }
        else
            return base.GetAutoCompleteTexts(argument);
    }
}

[CanConvertTo(typeof(CampRoom))]
public class StringToCampRoomConverter : StringConverter
{
    /// <summary>
    /// The typed value is ignored; conversion always yields Logic's CampRoom, and fails when it is
    /// unset or Logic is absent.
    /// </summary>
    public override bool TryConvert(string value, out object result)
    {
        if (Logic.Get(true))
        {
            result = Logic.Get().CampRoom;
            return result != null;
        }

        result = null;
        return false;
    }
}
