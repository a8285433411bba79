/*
 * Drives a running game through the player host to check the camp's day loop from start to finish.
 * Each fact opens a PlayerRun, starts a camp through StartCamp, then issues key, click, drag and
 * wait commands and checks the game's singletons and the text that PlayerHost.Show returns. Time
 * passes in two ways: WaitUntil sends wait commands, while ShownUntil steps the engine frame by
 * frame and gathers every screen line it sees. AdvanceTime and Place build on these helpers.
 * StartCamp must run first in every fact, since the rest assume a started game whose characters
 * all stand in the shelter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>The camp and the day: characters in the camp entities' slots, an
    /// entity's action chosen through its action menu, time advancing through the
    /// day with the dynamic log, the night with its water and food sharing and the next
    /// morning, the camp's condition and its wear.</summary>
    public class CampTests
    {
        // A new game in profile 1 without the intro and the tutorial: the camp as the player gets
        // it, the quick start's supplies in stock.
        private static void StartCamp(PlayerRun run)
        {
            // NewGame alone does not hand over control; the wait below holds the fact back until
            // the camp accepts input.
            run.NewGame();
            // All three conditions must hold together: the logic has started, keyboard input is
            // allowed and no popup covers the camp. Otherwise the first key or click of a fact
            // could be lost, and StartCamp fails after 30 s.
            WaitUntil(() => Logic.Get()._IsStarted && Logic.Get().KeyboardInputsAllowed && !Logic.Get().IsAnyPopupVisible, 30);
            // The dynamic log's animations are skipped (an option of the game), so a day runs fast.
            SettingsManager.Get().DLE_SkipAnims = true;
        }

        /// <summary>
        /// Polls the condition in steps of 0.1 s of game time, so a 30 s limit allows about 300
        /// waits. If the condition already holds, nothing waits at all.
        /// </summary>
        private static void WaitUntil(Func<bool> condition, float seconds)
        {
            // The condition is checked before each wait, so the loop stops at the first step where
            // it holds rather than running out the full time.
            for (float t = 0; t < seconds && !condition(); t += 0.1f)
                PlayerHost.Execute("wait 0.1");
            // The condition is evaluated once more after the loop, so a condition that only became
            // true on the last wait still passes. A timeout fails the fact with the limit in its
            // message.
            Assert.True(condition(), "still waiting after " + seconds + " s");
        }

        // Runs the game until the condition holds and returns what the screen showed meanwhile
        // (the dynamic log entries come and go).
        private static string ShownUntil(Func<bool> condition, float seconds)
        {
            // A set, because dynamic log entries stay on screen for many frames: each distinct
            // trimmed line is kept once. The order of the joined result is not defined, so callers
            // only check with Contains.
            HashSet<string> shown = new HashSet<string>();
            // Unlike WaitUntil, this advances by single frames, so no entry that appears and
            // disappears between two 0.1 s waits is missed.
            for (float t = 0; t < seconds && !condition(); t += PlayerHost.FrameTime)
            {
                // One frame of PlayerHost.FrameTime per step. The screen is read after each step,
                // so the text captured is what the frame just drew.
                Engine.Run(PlayerHost.FrameTime, PlayerHost.FrameTime);
                // Blank lines are kept too, trimmed to the empty string; they are harmless because
                // callers only look for specific entries.
                foreach (string line in PlayerHost.Show().Split('\n'))
                    shown.Add(line.Trim());
            }
            // As in WaitUntil, a final check after the loop turns a timeout into a failed
            // assertion rather than a partial capture.
            Assert.True(condition(), "still waiting after " + seconds + " s");
            // Everything captured while waiting, including entries no longer on screen when the
            // condition became true.
            return string.Join("\n", shown);
        }

        // Until the popup is on screen, its display tween over.
        private static void WaitShown(FadingPopup popup, float seconds)
        {
            // A popup still tweening in may not accept clicks yet. Both flags must be true:
            // displayed, and its tweener switched off.
            WaitUntil(() => popup._Displayed && !popup.Tweener.enabled, seconds);
        }

        private static CharacterEntity Character(string id)
        {
            // Characters are looked up by the same ids the screen text uses, such as "Kari" or
            // "Eirik".
            return CharactersManager.Get().GetCharacter(id);
        }

        private static CampEntity Entity(string id)
        {
            // Entity ids double as the names of their objects in click paths, such as
            // "WaterSupplies/Slot0".
            return Logic.Get().GetCampEntity(id);
        }

        private static GameObject Pose(string id)
        {
            // The first UIEventTrigger under the character is the object a drag starts from. Its
            // path, from PlayerHost.PathOf, goes into the drag command.
            return Character(id).GetComponentInChildren<UIEventTrigger>().gameObject;
        }

        private static bool Advancing
        {
            // True while a day part is being played out; AdvanceTime and the night facts wait for
            // it to turn false.
            get { return DayManager.Get()._AdvancingTime; }
        }

        // The HUD's advance button, until the day part has gone by.
        private static string AdvanceTime()
        {
            // The click only starts the day part. The capture that follows is what lets callers
            // inspect the dynamic log entries shown along the way.
            PlayerHost.Execute("click AdvanceTimeBtn");
            // Up to 120 s of game time. The returned text holds every line shown while the
            // entities acted.
            return ShownUntil(() => !Advancing, 120);
        }

        /// <summary>
        /// Checks the ways a character reaches a slot: a number key then a click, or a drag. It
        /// also checks the ways back: Escape, the character's action menu and Backspace.
        /// </summary>
        [Fact]
        public void CharactersAreClickedOrDraggedIntoSlotsAndBackspaceSendsThemBack()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                // Every character starts in the shelter; the moves below are checked against that.
                Assert.All(CharactersManager.Get()._Characters, c => Assert.Equal("Shelter", c.CurrentSlot._OwnerEntity.name));

                // A number key picks the character up (its place in the side bar), the slot clicked
                // takes it.
                PlayerHost.Execute("key Alpha3");
                // Alpha3 is the third character in the side bar, which is Kari, as the slot id
                // asserted below confirms. The key puts the slots manager into picking mode until
                // a slot is clicked.
                Assert.True(CampEntitiesSlotsManager.Get()._SlotPickingMode);
                PlayerHost.Execute("click WaterSupplies/Slot0");
                Assert.False(CampEntitiesSlotsManager.Get()._SlotPickingMode);
                // Slot ids take the form "Entity|index"; Place relies on this prefix.
                Assert.Equal("WaterSupplies|0", Character("Kari").CurrentSlot._Id);
                // The slot's HUD in the camp shows the new occupant's name key, and the entity's
                // HUD shows its action with the efficiency.
                Assert.Contains("CampEntitiesOnlyArh/WaterSupplies/Slot0/characterNameLbl: Entity_Name_Kari", PlayerHost.Show());
                Assert.Contains("WaterSupplies/actionNameLbl: CampEntity_Action_Name_WaterSupplies / Efficiency x", PlayerHost.Show());

                // A drag: the slots show once it starts; dropped on a taken slot, the two swap.
                PlayerHost.Execute("drag " + PlayerHost.PathOf(Pose("Moira")) + " " + PlayerHost.PathOf(Entity("Workshop")._Slots[1].gameObject));
                // Moira goes to a free slot, so nobody else moves.
                Assert.Equal("Workshop|1", Character("Moira").CurrentSlot._Id);
                // Eirik is dropped on Kari's slot. She is sent back into a shelter slot, not just
                // unassigned.
                PlayerHost.Execute("drag " + PlayerHost.PathOf(Pose("Eirik")) + " " + PlayerHost.PathOf(Entity("WaterSupplies")._Slots[0].gameObject));
                Assert.Equal("WaterSupplies|0", Character("Eirik").CurrentSlot._Id);
                // Kari ends in Shelter|1, while Blodeuwedd is asserted below to be in Shelter|0.
                Assert.Equal("Shelter|1", Character("Kari").CurrentSlot._Id);

                // Escape drops a character picked up where it was.
                PlayerHost.Execute("key Alpha1");
                // Alpha1 picks up Blodeuwedd; Escape ends picking mode and leaves her where she
                // was.
                PlayerHost.Execute("key Escape");
                Assert.False(CampEntitiesSlotsManager.Get()._SlotPickingMode);
                Assert.Equal("Shelter|0", Character("Blodeuwedd").CurrentSlot._Id);

                // A character's action menu sends it back to the last entity it left.
                PlayerHost.Execute("click Moira/Visual/Standing(Clone)");
                Assert.Contains("CActionsPopup/Actions/CA_SendToCampEntity_0", PlayerHost.Show());
                PlayerHost.Execute("click CActionsPopup/Actions/CA_SendToCampEntity_0");
                // The send-back needs a second of game time before her slot changes.
                PlayerHost.Execute("wait 1");
                Assert.Equal("Shelter", Character("Moira").CurrentSlot._OwnerEntity.name);

                // Backspace sends everybody back to the shelter.
                PlayerHost.Execute("key Backspace");
                // Backspace returns every character to a default slot, so the water supplies are
                // left with nobody assigned.
                Assert.All(CharactersManager.Get()._Characters, c => Assert.True(Logic.Get().CampRoom.IsCharacterInADefaultSlot(c)));
                Assert.Empty(Entity("WaterSupplies")._AssignedCharacters);
            }
        }

        /// <summary>
        /// The medical tent's menu switches between its actions. The choice changes the effects
        /// list, is kept in the entity's saved data and is shown as selected when the menu opens
        /// again.
        /// </summary>
        [Fact]
        public void AnEntitysActionIsChosenThroughItsActionMenu()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                // The medical tent is built (its flag, as crafting it sets it).
                GameFlags.Get().GetFlag("CAMP_ENTITY_MedicalTent").value = true;
                PlayerHost.Execute("wait 0.5");
                // The cast assumes the tent's action is a CampEntityChangingAction; any other type
                // would throw and fail the fact.
                CampEntityChangingAction action = (CampEntityChangingAction)Entity("MedicalTent")._Action;
                Assert.Equal("CAMP_HealDefaultPatientPart", action._EffectsListId);

                PlayerHost.Execute("click MedicalTent/Colliders");
                string menu = PlayerHost.Show();
                Assert.Contains("CActionsPopup/Title: Entity_Name_MedicalTent", menu);
                // A menu entry's suffix is its position in GetActions(). Entry 3 selects action
                // index 2, so the suffix and the action index differ.
                Assert.Contains("CActionsPopup/Actions/CA_ChangeCurrentCampAction_3", menu);
                PlayerHost.Execute("click CActionsPopup/Actions/CA_ChangeCurrentCampAction_3");
                PlayerHost.Execute("wait 0.5");
                Assert.False(Logic.Get().PopupsRef.CActionsPopup._Visible);
                // The choice changes the live action and its effects list. It is also written into
                // the entity's saved data, asserted just below.
                Assert.Equal(2, action.CurrentActionIndex);
                Assert.Equal("CAMP_HealInjuryPatientPart", action._EffectsListId);
                Assert.Equal(2, Entity("MedicalTent")._SavedData.CurrentActionIndex);

                // The menu shows the action chosen; an entity without actions has no menu.
                PlayerHost.Execute("click MedicalTent/Colliders");
                // Reopened, the menu marks entry 3 as the current choice. Clicking entry 1 then
                // brings back the default effects list.
                Assert.True(((CA_ChangeCurrentCampAction)Entity("MedicalTent").GetActions()[3])._IsMyActionTheOneCurrentlySelected);
                PlayerHost.Execute("click CActionsPopup/Actions/CA_ChangeCurrentCampAction_1");
                Assert.Equal("CAMP_HealDefaultPatientPart", action._EffectsListId);
                // The night fire has no actions, so asking the popup to display for it leaves the
                // popup hidden.
                Logic.Get().PopupsRef.CActionsPopup.Display(Entity("NightFireCamp"));
                Assert.False(Logic.Get().PopupsRef.CActionsPopup._Displayed);
            }
        }

        /// <summary>
        /// Making a bandage: disabled without materials, then an actor is chosen in a second popup.
        /// The items used and made are shown in the dynamic log.
        /// </summary>
        [Fact]
        public void AnActionWithAnActorRunsOnTheActorChosenAndLogsWhatChanged()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                GameFlags.Get().GetFlag("CAMP_ENTITY_MedicalTent").value = true;
                PlayerHost.Execute("wait 0.5");
                // Without the materials its effects take, a bandage can't be made; the menu
                // closes with its close button.
                PlayerHost.Execute("click MedicalTent/Colliders");
                // The entry stays disabled as long as the materials are missing.
                Assert.Contains("CActionsPopup/Actions/CA_ApplyEffectsList_4: disabled", PlayerHost.Show());
                PlayerHost.Execute("click CActionsPopup/CloseButton");
                PlayerHost.Execute("wait 0.5");
                Assert.False(Logic.Get().PopupsRef.CActionsPopup._Visible);
                // Exactly the amounts the asserts below expect to see used up: three healing
                // plants and one fabric, leaving none of either.
                Inventory.Get().AddItem("Healing Plants", 3);
                Inventory.Get().AddItem("Fabric", 1);
                PlayerHost.Execute("wait 0.5");

                PlayerHost.Execute("click MedicalTent/Colliders");
                PlayerHost.Execute("click CActionsPopup/Actions/CA_ApplyEffectsList_4");
                PlayerHost.Execute("wait 1");
                string choice = PlayerHost.Show();
                Assert.Contains("ActionActorsChoicePopup/Title: Entity_MedicalTent_CAction_Name_4", choice);
                foreach (CharacterEntity c in CharactersManager.Get()._Characters)
                    Assert.Contains("ActionActorsChoicePopup/Actors/" + c.name + "/Name: Entity_Name_" + c.name, choice);
                // Validation stays disabled until an actor is selected.
                Assert.Contains("ActionActorsChoicePopup/ValidateBtn: disabled", choice);

                // Clicking an actor's row selects it; the row's Selected line turns on.
                PlayerHost.Execute("click ActionActorsChoicePopup/Actors/Kari");
                Assert.Contains("ActionActorsChoicePopup/Actors/Kari/Selected: on", PlayerHost.Show());
                PlayerHost.Execute("click ActionActorsChoicePopup/ValidateBtn");
                // The log entries play out after validation. Capturing until the log stops playing
                // keeps the give-item entries that came and went.
                string log = ShownUntil(() => !EffectsLog.Get()._IsPlayingDLE, 20);

                Assert.Equal(0, Inventory.Get().GetItemQuantity("Healing Plants"));
                Assert.Equal(0, Inventory.Get().GetItemQuantity("Fabric"));
                Assert.Equal(1, Inventory.Get().GetItemQuantity("Bandage"));
                Assert.Contains("DLE_GiveItem(Clone)/ItemNameLbl: BANDAGE", log);
                // The plants' entry shows the -3 inside the label's markup, so the check matches
                // the full text.
                Assert.Contains("DLE_GiveItem(Clone)/Labels/AddedQuantityLbl: [FF0000]-3[-]", log);
                Assert.False(Logic.Get().PopupsRef.ActionActorsChoicePopup._Visible);
            }
        }

        /// <summary>
        /// One day part with Blodeuwedd fetching water and Kari in a workshop that has no recipe.
        /// Only the water entity acts.
        /// </summary>
        [Fact]
        public void TimeAdvancesThroughTheDayAndEachEntityRunsItsAction()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                CharacterEntity blodeuwedd = Character("Blodeuwedd");
                PlayerHost.Execute("key Alpha1");
                PlayerHost.Execute("click WaterSupplies/Slot0");
                // The water stock, the fetcher's fatigue and the entity's condition are read
                // before the advance so their changes can be compared after it.
                float water = WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater).Value;
                float fatigue = blodeuwedd.GetStateValueFromId("Fatigue");
                float condition = Entity("WaterSupplies").Condition;
                // A new game starts at time of day 0, and one advance below moves it to 1.
                Assert.Equal(0, DayManager.Get()._TimeOfDay);
                // The workshop has no recipe to work on: the HUD counts it among those that won't act.
                CampEntitiesCantExecuteNotification cantExecute = Logic.Get().CampHudMiscRef.CampEntitiesCantExecuteNotif;
                Assert.Equal(0, cantExecute.Value);
                PlayerHost.Execute("key Alpha3");
                PlayerHost.Execute("click Workshop/Slot0");
                // Placing Kari in the workshop with no recipe raises the HUD's count of entities
                // that won't act from 0 to 1.
                Assert.Equal(1, cantExecute.Value);

                string log = AdvanceTime();

                Assert.Equal(1, DayManager.Get()._TimeOfDay);
                // The label sits under the DayManager object next to the Logic object, found
                // through Logic's parent transform.
                Assert.Equal("Midday", Logic.Get().transform.parent.Find("DayManager/TimeOfDayLabel").GetComponent<UILabel>().text);
                Assert.True(Logic.Get().ButtonsRef.AdvanceTimeBtn.isEnabled);
                // Fetching water: the water, the fetcher's fatigue and the entity's wear.
                Assert.True(WaterSupplies.Get().GetSupplies(E_WaterType.NonPotableWater).Value > water);
                Assert.True(blodeuwedd.GetStateValueFromId("Fatigue") > fatigue);
                Assert.True(Entity("WaterSupplies").Condition < condition);
                // Each use is counted per entity in the character's statistics. The workshop never
                // acted, so Kari has no entry for it.
                Assert.Equal(1, blodeuwedd._SavedData.Statistics.ActivitiesCount["WaterSupplies"]);
                Assert.False(Character("Kari")._SavedData.Statistics.ActivitiesCount.ContainsKey("Workshop"));
                Assert.Equal(1, cantExecute.Value);
                // Both log entries were on screen during the advance: the water given and the
                // fetcher's fatigue gauge.
                Assert.Contains("DLE_GiveWater(Clone)/Labels/NameLbl: Non-drinking water", log);
                Assert.Contains("DLE_CharStateMiniGauge(Clone)/NameLbl: FATIGUE", log);
            }
        }

        /// <summary>
        /// Two water runs by Kari: the first stays under her scavenging level's threshold of 8 XP,
        /// and the second crosses it and raises the level by one.
        /// </summary>
        [Fact]
        public void ASkillGainsALevelForEachStandardXpGain()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                CharacterEntity kari = Character("Kari");
                float scavenging = kari.GetSkillBaseValue("Scavenging");
                // The threshold depends on the skill's current value. The assert pins it at 8 for
                // Kari's starting level.
                Assert.Equal(8f, kari.GetDataSkill("Scavenging").GetXpThresholdPerLevelForSkillValue(scavenging));

                // Fetching water uses her scavenging: a use's XP (8, scaled by her traits and
                // intelligence) stays under the 8 of a level...
                PlayerHost.Execute("key Alpha3");
                PlayerHost.Execute("click WaterSupplies/Slot0");
                AdvanceTime();
                // The saved skill is a vector. The asserts read x as the level and y as the XP
                // gathered toward the next one.
                Assert.Equal(scavenging, kari.GetSkillBaseValue("Scavenging"));
                // After one use, 7.79 XP to two decimals: under 8, so the level is unchanged.
                Assert.Equal(7.79, kari._SavedData.Skills["Scavenging"].y, 2);

                // ...the second use's passes it: a level, with the XP left toward the next.
                AdvanceTime();
                Vector2 saved = kari._SavedData.Skills["Scavenging"];
                // After the second use the level is one higher, and GetSkillBaseValue matches the
                // saved value. The XP left over toward the next level is 7.55.
                Assert.Equal(scavenging + 1, saved.x);
                Assert.Equal(kari.GetSkillBaseValue("Scavenging"), saved.x);
                Assert.Equal(7.55, saved.y, 2);
            }
        }

        /// <summary>
        /// The evening's end, the water and food sharing with a thirsty Kari, and the morning of
        /// day two with its save and weather popup.
        /// </summary>
        [Fact]
        public void TheNightSharesWaterAndFoodAndDayTwoStarts()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                // Two cheeses, so one can be given in the food sharing and one is left to count.
                Inventory.Get().AddItem("Cheese", 2);
                AdvanceTime();
                AdvanceTime();
                // Two advances reach the evening, when ending the day becomes possible.
                Assert.True(DayManager.Get()._IsEvening);
                Assert.True(Logic.Get().ButtonsRef.EndDayBtn.isEnabled);

                // Kari is thirsty already (the night's thirst comes by chance).
                for (int i = 0; i < 20 && Character("Kari")._Thirst == 0; i++)
                    Character("Kari").ApplyNightThirstEffects();

                // The evening's end: everybody at the fire, a dialogue maybe, then the sharing.
                PlayerHost.Execute("click EndDayBtn");
                // Ending the day moves everyone to the night fire; the wait lasts until the fire
                // has characters.
                WaitUntil(() => Entity("NightFireCamp")._HasAssignedCharacters, 20);
                Assert.True(DayManager.Get()._IsNight);
                Assert.All(CharactersManager.Get()._Characters, c => Assert.Equal("NightFireCamp", c.CurrentSlot._OwnerEntity.name));
                ShareTheWaterPopup water = Logic.Get().PopupsRef.ShareTheWaterPopup;
                // Up to 600 rounds of 0.2 s, about 120 s, until the water popup is fully shown.
                // Any dialogue on the way is answered with its first choice, or clicked through
                // when it has none.
                for (int i = 0; i < 600 && !(water._Displayed && !water.Tweener.enabled); i++)
                {
                    if (Logic.Get().PopupsRef.DialoguePopup._Visible)
                        PlayerHost.Execute(PlayerHost.Find("DialoguePopup/Responses/Grid/Choice0") != null ? "click DialoguePopup/Responses/Grid/Choice0" : "click DialoguePopup/ClickArea");
                    PlayerHost.Execute("wait 0.2");
                }
                // With a 1 s limit, this mainly turns a loop that ran out into a failed assertion.
                WaitShown(water, 1);

                // The thirsty get a ration each, as far as the potable water goes.
                List<CharacterEntity> thirsty = CharactersManager.Get()._Characters.Where(c => c._Thirst > 0).ToList();
                Assert.Contains(Character("Kari"), thirsty);
                int thirst = thirsty.Sum(c => c._Thirst);
                float potable = WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater).Value;
                // One ration per thirsty character, limited by the whole units of potable water.
                // For example, 3 thirsty with 2.5 units gives Math.Min(3, 2) = 2 rations.
                int rations = Math.Min(thirsty.Count, (int)potable);
                PlayerHost.Execute("drag Stock/Potable ShareTheWaterPopup/AllocateToAll");
                // Dragging the potable stock onto allocate-to-all takes exactly that many units
                // from the stock.
                Assert.Equal(potable - rations, WaterSupplies.Get().GetSupplies(E_WaterType.PotableWater).Value);
                PlayerHost.Execute("click ShareTheWaterPopup/FinishButton");

                ShareTheFoodPopup food = Logic.Get().PopupsRef.ShareTheFoodPopup;
                WaitShown(food, 60);
                // The assert expects each ration to have removed exactly one point of thirst,
                // counted over the thirsty captured earlier.
                Assert.Equal(thirst - rations, thirsty.Sum(c => c._Thirst));
                Assert.Contains("ShareTheFoodPopup/NonPerishable/Cheese", PlayerHost.Show());
                float hunger = Character("Kari").GetStateValueFromId("Hunger");
                // Giving a cheese to Kari uses one from the stock and lowers her hunger.
                PlayerHost.Execute("drag NonPerishable/Cheese Kari/Visual/Standing(Clone)");
                Assert.Equal(1, Inventory.Get().GetItemQuantity("Cheese"));
                Assert.True(Character("Kari").GetStateValueFromId("Hunger") < hunger);
                PlayerHost.Execute("click ShareTheFoodPopup/FinishButton");

                // The rest of the night, then the morning and its weather.
                WaitShown(Logic.Get().PopupsRef.WeatherPopup, 120);
                Assert.Equal(2, DayManager.Get()._DayNumber);
                Assert.True(DayManager.Get()._IsMorning);
                // By the time morning comes, a save for day two exists in profile 1's folder of
                // the run.
                Assert.True(File.Exists(run.SavePath("Profile1/DeadInSave_002.dis")));
                Assert.All(CharactersManager.Get()._Characters, c => Assert.Equal("Shelter", c.CurrentSlot._OwnerEntity.name));
                // Everyone is back in the shelter, and everyone's hunger is above zero.
                Assert.All(CharactersManager.Get()._Characters, c => Assert.True(c.GetStateValueFromId("Hunger") > 0));
                PlayerHost.Execute("click WeatherPopup/CloseButton");
                // Closing the weather popup lets the morning settle, after which time can be
                // advanced again.
                WaitUntil(() => !Advancing, 10);
                Assert.True(Logic.Get().ButtonsRef.AdvanceTimeBtn.isEnabled);
            }
        }

        /// <summary>
        /// Opens and closes the repairs and attrition popups. It then checks that one water run
        /// with two characters wears the entity by twice the per-actor decrease.
        /// </summary>
        [Fact]
        public void TheCampsConditionShowsAndEachUseWearsAnEntityByItsCharacters()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                PlayerHost.Execute("click RepairsBtn");
                PlayerHost.Execute("wait 1");
                Assert.True(Logic.Get().PopupsRef.CampEntitiesConditionPopup._Displayed);
                // The repairs popup opens on its first tab.
                Assert.Contains("CampEntitiesConditionPopup/Tabs/Tab0: on", PlayerHost.Show());
                PlayerHost.Execute("click CampEntitiesConditionPopup/CloseButton");
                PlayerHost.Execute("click AttritionPopupBtn");
                PlayerHost.Execute("wait 1");
                Assert.True(Logic.Get().PopupsRef.CampEntitiesAttritionPopup._Displayed);
                PlayerHost.Execute("click CampEntitiesAttritionPopup/CloseButton");
                PlayerHost.Execute("wait 1");

                // A use wears the entity by the per-actor loss for each of its characters.
                CampEntity water = Entity("WaterSupplies");
                float condition = water.Condition;
                PlayerHost.Execute("key Alpha4");
                PlayerHost.Execute("click WaterSupplies/Slot0");
                PlayerHost.Execute("key Alpha3");
                string slot = PlayerHost.PathOf(water._Slots[1].gameObject);
                // The click command takes the slot's path without its first segment. If the path
                // had no '/', IndexOf would return -1 and the whole path would be kept.
                PlayerHost.Execute("click " + slot.Substring(slot.IndexOf('/') + 1));
                Assert.Equal(2, water._AssignedCharacters.Count);
                AdvanceTime();
                // Two characters assigned, so the condition drops by two per-actor decreases; with
                // one character it would drop by one.
                Assert.Equal(condition - 2 * DayManager.Get()._CampEntityConditionDecreasePerActor, water.Condition);
            }
        }

        // Picks the character up with its number key and clicks the entity's slot in the camp (the
        // entity's HUD above it has slot HUDs of the same names).
        private static void Place(string id, string entity, string slot)
        {
            // The key number is the character's position in the list plus one. Index 0 is Alpha1,
            // and Kari at index 2 is Alpha3.
            PlayerHost.Execute("key Alpha" + (CharactersManager.Get()._Characters.IndexOf(Character(id)) + 1));
            // The path starts with the entity's parent object, which tells the camp's slot apart
            // from the HUD's slot of the same name.
            PlayerHost.Execute("click " + Entity(entity).transform.parent.name + "/" + entity + "/" + slot);
            // Checks only that the slot id starts with the entity and "|", so any slot of that
            // entity passes. For "Workshop" this compares the first 9 characters with "Workshop|".
            Assert.Equal(entity + "|", Character(id).CurrentSlot._Id.Substring(0, entity.Length + 1));
        }

        /// <summary>
        /// Builds the sawmill through the workshop and two crafters. It then checks the new
        /// entity's full condition, the wood and wear from one use, its attrition label, and a
        /// repair paid in wood.
        /// </summary>
        [Fact]
        public void AnEntityCraftedInTheWorkshopAppearsWithItsSlotsConditionRepairAndAttrition()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Inventory.Get().AddItem("Rope", 5);
                CampEntity sawmill = Entity("Sawmill");
                // The sawmill's object stays inactive until its flag is set by crafting.
                Assert.False(sawmill.gameObject.activeSelf);

                // The sawmill, chosen in the workshop's crafting popup, is built by two crafters.
                PlayerHost.Execute("click Workshop/Colliders");
                PlayerHost.Execute("click CActionsPopup/Actions/CA_OpenCraftingPopup_0");
                PlayerHost.Execute("wait 1");
                PlayerHost.Execute("click CraftingPopup/Categories/Sawmill");
                PlayerHost.Execute("click CraftingPopup/Recipes/Recipe_Sawmill");
                PlayerHost.Execute("click CraftingPopup/selectBtn");
                PlayerHost.Execute("click CraftingPopup/CloseBtn");
                PlayerHost.Execute("wait 1");
                Place("Eirik", "Workshop", "Slot0");
                Place("Kari", "Workshop", "Slot1");
                PlayerHost.Execute("click AdvanceTimeBtn");
                // The crafting finishes during the day part and opens its own popup. That popup
                // has to be confirmed before the advance can end.
                WaitShown(Logic.Get().PopupsRef.CraftingFinishedPopup, 120);
                PlayerHost.Execute("click CraftingFinishedPopup/OkBtn");
                WaitUntil(() => !Advancing, 120);
                Assert.True(GameFlags.Get().GetFlag("CAMP_ENTITY_Sawmill").value);
                Assert.True(sawmill.gameObject.activeSelf);

                // Its condition in the repairs popup: new, nothing to repair.
                PlayerHost.Execute("click RepairsBtn");
                WaitShown(Logic.Get().PopupsRef.CampEntitiesConditionPopup, 10);
                // A new entity shows 100% with its repair button disabled.
                Assert.Contains("CampEntitiesConditionPopup/Entities/Sawmill/ValueLbl: 100%", PlayerHost.Show());
                Assert.Contains("CampEntitiesConditionPopup/Entities/Sawmill/RepairBtn: disabled", PlayerHost.Show());
                PlayerHost.Execute("click CampEntitiesConditionPopup/CloseButton");
                PlayerHost.Execute("wait 1");

                // A woodcutter's use: wood for the camp, wear and less of the forest.
                Place("Eirik", "Sawmill", "Slot0");
                Assert.Contains("CampEntitiesOnlyArh/Sawmill/Slot0/characterNameLbl: Entity_Name_Eirik", PlayerHost.Show());
                int wood = Inventory.Get().GetItemQuantity("Wood");
                AdvanceTime();
                Assert.True(Inventory.Get().GetItemQuantity("Wood") > wood);
                // After one use its attrition is asserted to lie between 90 and 95.
                Assert.InRange(sawmill.Attrition, 90f, 95f);
                Assert.True(sawmill.Condition < 100f);
                PlayerHost.Execute("click AttritionPopupBtn");
                WaitShown(Logic.Get().PopupsRef.CampEntitiesAttritionPopup, 10);
                // The attrition label shows the rounded value, while the condition label further
                // down shows the floored one.
                Assert.Contains("CampEntitiesAttritionPopup/Sawmill/AttritionLbl: " + Mathf.Round(sawmill.Attrition) + "%", PlayerHost.Show());
                PlayerHost.Execute("click CampEntitiesAttritionPopup/CloseButton");
                PlayerHost.Execute("wait 1");

                // A repair turns a wood into condition.
                wood = Inventory.Get().GetItemQuantity("Wood");
                float condition = sawmill.Condition;
                PlayerHost.Execute("click RepairsBtn");
                WaitShown(Logic.Get().PopupsRef.CampEntitiesConditionPopup, 10);
                PlayerHost.Execute("click Entities/Sawmill/RepairBtn");
                // A repair costs exactly one wood.
                Assert.Equal(wood - 1, Inventory.Get().GetItemQuantity("Wood"));
                // The repair adds between 5 and 10 points of condition, with both bounds capped at
                // 100. For example, from 97 the range is 100 to 100.
                Assert.InRange(sawmill.Condition, Mathf.Min(100f, condition + 5f), Mathf.Min(100f, condition + 10f));
                Assert.Contains("CampEntitiesConditionPopup/Entities/Sawmill/ValueLbl: " + Mathf.Floor(sawmill.Condition) + "%", PlayerHost.Show());
            }
        }

        /// <summary>
        /// The medical tent's HUD names its medic and patient by slot. Once the patient dies, her
        /// slot shows neither name nor portrait, while the medic's portrait stays.
        /// </summary>
        [Fact]
        public void TheMedicalTentsHudShowsEachOneInItsSlotAndNoPortraitOnceTheyAreGone()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                GameFlags.Get().GetFlag("CAMP_ENTITY_MedicalTent").value = true;
                PlayerHost.Execute("wait 0.5");
                Place("Blodeuwedd", "MedicalTent", "Medic");
                Place("Kari", "MedicalTent", "Patient0");
                string hud = PlayerHost.Show();
                Assert.Contains("CampEntitiesOnlyArh/MedicalTent/Medic/characterNameLbl: Entity_Name_Blodeuwedd", hud);
                Assert.Contains("CampEntitiesOnlyArh/MedicalTent/Patient0/characterNameLbl: Entity_Name_Kari", hud);
                // An empty patient slot has no name line at all.
                Assert.DoesNotContain("CampEntitiesOnlyArh/MedicalTent/Patient1/characterNameLbl: ", hud);

                // The patient dies: the slot is empty, without her portrait.
                Character("Kari").AddToStateValueFromId("Injury", 200);
                CharactersManager.Get().FinalizeAllCharactersDeath();
                PlayerHost.Execute("wait 1");
                hud = PlayerHost.Show();
                Assert.DoesNotContain("CampEntitiesOnlyArh/MedicalTent/Patient0/characterPortrait", hud);
                Assert.DoesNotContain("CampEntitiesOnlyArh/MedicalTent/Patient0/characterNameLbl: Entity_Name_Kari", hud);
                Assert.Contains("CampEntitiesOnlyArh/MedicalTent/Medic/characterPortrait/characterSprt: UI_CharacterPortrait_Small_Blodeuwedd_Front", hud);
            }
        }
    }
}
