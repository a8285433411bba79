/*
 * Static helpers through which actions and effect lists change game state: inventory, water, fire,
 * flags, characters, camp entities, animosity, the dog and popups. Most of them forward directly
 * to a manager singleton or a popup. Some guard against null inputs or missing data: a few log an
 * error before returning, and others return silently. TransformItems and UseItem combine several
 * inventory changes. AddToAnimosity scales gains by difficulty and records the change in the
 * dynamic effects log.
 */
using System;
using System.Collections.Generic;
using DeadIn;
using UnityEngine;

public static class CActionEffect
{
    //Entity
    public static void ActivateEntity(Entity target, bool activate)
    {
        target.gameObject.SetActive(activate);
    }

    //Exploration
    public static void AddToRoomExploration(ref Room target, float offset)
    {
        // The new value is the current ExploredValue plus offset, so 0.4 with an offset of 0.1
        // asks for 0.5.
        LevelData.Get().SetRoomExplorationValue(ref target, target.ExploredValue + offset);
    }


    //Crafting
    public static void OpenCrafting()
    {
        Logic.Get().PopupsRef.CraftingPopup.Display();
    }
    public static void OpenForging()
    {
        Logic.Get().PopupsRef.ForgePopup.Display();
    }
    public static void OpenMap()
    {
        Logic.Get().PopupsRef.Map.Display();
    }


    //Inventory
    public static void OpenUseItemPopup(CharacterEntity targetCharacter)
    {
        Logic.Get().PopupsRef.InventoryPopup.Display(targetCharacter);
    }


    //WaterSupplies
    public static void OpenWaterSuppliesPopup()
    {
        Logic.Get().PopupsRef.WaterSuppliesPopup.Display();
    }

    public static void OpenPopupById(string id)
    {
        // When no popup is registered under id, only "CAction" has a fallback, which is the
        // actions popup. Any other unknown id does nothing.
        FadingPopup popup = Logic.Get().GetPopupById(id);
        if (popup == null)
        {
            string popupName = id + "Popup";
            //switch case is faster but  messy
            if (popupName == "CActionPopup")
            {
                Logic.Get().PopupsRef.CActionsPopup.Display();
            }
        }
        else
        {
            popup.Display();
        }
    }

    public static void OpenCharacterSheet(CharacterEntity character)
    {
        Logic.Get().PopupsRef.CharacterSheetPopup.Display(character.name);
    }

    //Dialogue
    public static void StartDialogue(string dialTitle, CharacterEntity actor)
    {
        Logic.Get().PopupsRef.DialoguePopup.StartDialogue(dialTitle, actor);
    }

    public static void ChangeCampEntityCurrentCampAction(CampEntityChangingAction changingAction, CampEntityAction newAction)
    {
        if (changingAction == null)
        {
            TPDebug.LogError("ChangeCampEntityCurrentCampAction() => changingAction is null! Aborting...");
            return;
        }

        if (newAction == null)
        {
            TPDebug.LogError("ChangeCampEntityCurrentCampAction() => newAction is null! Aborting...");
            return;
        }

        changingAction.CurrentAction = newAction;
    }

    /// <summary>
    /// Unlike the overload above, this one assigns the index as given, with no range check here.
    /// </summary>
    public static void ChangeCampEntityCurrentCampAction(CampEntityChangingAction changingAction, int newActionIndex = 0)
    {
        if (changingAction == null)
        {
            TPDebug.LogError("ChangeCampEntityCurrentCampAction() => changingAction is null! Aborting...");
            return;
        }

        changingAction.CurrentActionIndex = newActionIndex;
    }

    //Inventory
    //Changements d'inventaire
    public static void GiveItem(string itemId, int quantity, bool dontLog = false, E_CritType critType = E_CritType.None)
    {
        // Negative quantities remove items, as UseItem and TransformItems do.
        Inventory.Get().AddItem(itemId, quantity, dontLog, critType);
    }

    //retire les items de la liste des sources pour en ajouter un seul (le target), à hauteur de la quantité demandée (quantity)
    //Exemple :  prendre 1 chose parmi toutes les matières, et la transformer en résultat
    public static void TransformItems(List<string> sourceItemIds, string targetItemId, int quantity)
    {
        // Takes from the sources in list order until quantity is reached, never more than is held
        // of each, then adds the total taken as the target. For example, quantity 5 with 3 wood
        // and 4 stone removes 3 wood and 2 stone and adds 5 of the target. With only 2 held in
        // total, 2 are made.
        int doneQuantity = 0;
        for (int i = 0; i < sourceItemIds.Count; i++)
        {
            int qtyToTake;
            if (doneQuantity >= quantity)
            {
                break;
            }

            // The clamp keeps the amount between 0 and what is held, so sources with no stock are
            // skipped.
            qtyToTake = Mathf.Clamp(quantity - doneQuantity, 0, Inventory.Get().GetItemQuantity(sourceItemIds[i]));
            if (qtyToTake == 0)
            {
                continue;
            }

            Inventory.Get().AddItem(sourceItemIds[i], -qtyToTake);
            doneQuantity += qtyToTake;
        }

        // Nothing is added when no source had any stock.
        if (doneQuantity > 0)
        {
            Inventory.Get().AddItem(targetItemId, doneQuantity);
        }
    }

    //Water Supplies
    public static void GiveWaterSupplies(E_WaterType waterType, float quantity, E_CritType critType = E_CritType.None)
    {
        WaterSupplies.Get().AddToSupplies(waterType, quantity, critType);
    }

    //Fire

    //canIgniteFire to false : if fire not already lit, don't do anything
    //on true : light fire if 0 intensity
    public static void AddToFireIntensity(float offset, bool canIgniteFire = false)
    {
        // Without canIgniteFire an unlit fire is left as it is. With it, the offset is applied
        // even when the fire is unlit.
        if (!canIgniteFire && !FireIntensityManager.Get()._IsFireLit)
        {
            return;
        }

        FireIntensityManager.Get().Value += offset;
    }

    //Game Flags
    public static void SetFlag(string flagId, bool val)
    {
        GameFlag flag = GameFlags.Get().GetFlag(flagId);
        // Unknown flag ids are ignored without logging.
        if (flag != null)
        {
            flag.value = val;
        }
    }

    //Cooking
    public static void Cook(List<CharacterEntity> actors)
    {
        Cooking.Get().Cook(actors);
    }

    //Crafting
    public static void AddToCraft(DataCraftingRecipe recipe, float offset)
    {
        Crafting.Get().AddToRecipeValue(recipe, offset);
    }


    //Character add values
    public static void AddToCharacterState(CharacterEntity target, string characterStateId, float valueOffset, bool dontLog = false)
    {
        target.AddToStateValueFromId(characterStateId, valueOffset, dontLog);
    }

    public static void AddToCharacterSkill(CharacterEntity target, string characterSkillId, float valueOffset)
    {
        target.AddToSkillValue(characterSkillId, valueOffset);
    }

    public static void AddToCharacterOpinion(CharacterEntity target, string otherCharacterId, float valueOffset)
    {
        target.AddToOpinionValue(otherCharacterId, valueOffset);
    }

    //Skill checks

    //Execute the given delegates if the character targets pass or fail a skill check
    public static void CommonSkillCheckWithEffects(List<CharacterEntity> targets, string characterSkillId, Constants.CharacterTargetsDelegate onSuccess, Constants.CharacterTargetsDelegate onFail)
    {
        CharacterEntity.CommonSkillCheckWithEffects(targets, characterSkillId, onSuccess, onFail);
    }

    //CampEntities

    public static void AddToEntityCondition(CampEntity entity, float conditionOffset)
    {
        entity.AddToCondition(conditionOffset);
    }

    public static void AddToEntityAttrition(CampEntity entity, float attritionOffset)
    {
        entity.AddToAttrition(attritionOffset);
    }

    //Items

    public static bool ApplyEffectsList(List<CharacterEntity> targets, string effectsListId)
    {
        // Returns false when the id is unknown. Otherwise it returns whatever the list's own
        // Execute reports.
        var effectsList = DataLookup.GetEffectsList(effectsListId);
        if (effectsList == null)
        {
            TPDebug.LogError(string.Format("No effects found for effectsList with id \"{0}\". Aborting...", effectsListId));
            return false;
        }

        return effectsList.Execute(targets);
    }

    public static void UseItem(CharacterEntity target, string itemId)
    {
        if (target == null)
        {
            TPDebug.LogError(string.Format("Target is null. Aborting..."));
            return;
        }

        // The effects list is resolved before anything is consumed, so a missing list leaves the
        // inventory unchanged.
        var effectsList = DataLookup.GetEffectsList(DataLookup.GetItemEffectsListId(itemId));
        if (effectsList == null)
        {
            TPDebug.LogError(string.Format("No effects found for item {0}. Aborting...", itemId));
            return;
        }

        // Removes one item without logging, then applies the effects to the target alone.
        GiveItem(itemId, -1, true);

        effectsList.Execute(new List<CharacterEntity>() { target });
    }

    public static void KillEntityInCurrentRoom(string entityId)
    {
        Entity target = Logic.Get().CurrentRoom.GetEntity(entityId);
        if (target != null)
        {
            target.Kill();
        }
    }

    public static void SendCharacterToCampEntity(CharacterEntity character, string targetEntityId)
    {
        // A null character is ignored without logging, unlike the guards in UseItem.
        if (character == null)
        {
            return;
        }

        character.SendToCampEntity(targetEntityId);
    }

    public static void AddTraitToCharacter(CharacterEntity charac, string traitID, bool toRemove)
    {
        if (charac == null)
        {
            return;
        }
        if (!toRemove)
        {
            charac.AddTrait(traitID);
        }
        else
        {
            charac.RemoveTrait(traitID, false, 0.0f);
        }
    }
    public static void HealRandomTrait(CharacterEntity charac, E_TraitType traitType, float additionalOffset = 0.0f)
    {
        charac.RemoveRandomTrait(traitType, additionalOffset);
    }

    public static void TendToGarden(float bonus)
    {
        Logic.Get().PopupsRef.GardenPopup.ExecuteAction(bonus);
    }

    public static void CareForTheSheeps(float bonus)
    {
        Logic.Get().PopupsRef.PensPopup.ExecuteAction(bonus);
    }

    public static void NextTribute()
    {
        DayManager.Get()._TributeManager.NextTribute();
    }

    public static void GiveTribute(float ratio)
    {
        DayManager.Get()._TributeManager.GiveTribute(ratio);
    }

    public static void DiscoverCharacterName(CharacterEntity target)
    {
        // Null targets are ignored.
        if (target == null)
        {
            return;
        }

        target.IsNameUnknown = false;
    }

    public static void AddToAnimosity(float valueToAdd)
    {
        // Only gains are scaled, and losses apply in full. The multiplier starts at 1; with a
        // modifier of 1.5, +10 adds 15 while -10 subtracts 10.
        if (valueToAdd > 0)
        {
            float multiplier = 1;
            Logic.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.AnimosityGainMultiplier, ref multiplier);
            valueToAdd *= multiplier;
        }

        // The value is read again after adding, so the log records what the Animosity setter
        // actually stored.
        float valueBefore = Logic.Get()._Animosity.Value;
        Logic.Get()._Animosity.Value += valueToAdd;

        EffectsLog.Get().AddDynamicLogEntry(new DLE_AnimosityOffset(null, valueBefore, Logic.Get()._Animosity.Value));
    }

    public static void AddToDogAffection(float offset)
    {
        DogManager.Get().Affection += offset;
    }

    public static void AddToDogEnergy(float offset)
    {
        DogManager.Get().Energy += offset;
    }

}
