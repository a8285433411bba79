/*
 * Runs the scripted tutorial as a chain of TutorialStep objects. Each step is keyed on a
 * DataCondition, usually a single game flag, and carries in and out flag changes and an optional
 * out condition, so the steps link to each other only through shared flags. The constructor only
 * builds these steps. Init then skips the tutorial, resumes a loaded game or primes a fresh one,
 * and StartTuto triggers the initial step. A separate list of info flag IDs records which info
 * flags have gone false; GetSavedData and Load carry that list across saves. The DisableNext flag
 * is mirrored onto the advance-time and end-day buttons until OnDestroy unsubscribes.
 */
using DeadIn;
using System.Collections.Generic;

namespace DeadIn
{
    public class Tutorial
    {
        /// <summary>
        /// Triggered once by StartTuto through StepOutside. Init nulls it when the tutorial is
        /// skipped or a save is loaded, so StartTuto reaches it only on a fresh, non-skipped start.
        /// </summary>
        protected TutorialStep _initialStep;
        /// <summary>
        /// Every step built in the constructor. Init initialises each one, except on the skip path,
        /// and OnDestroy tears each one down. Several entries share a key flag, such as the two
        /// MISC_Tutorial_Introduction steps, which differ in their out condition and flag changes.
        /// </summary>
        protected List<TutorialStep> _steps;

        /// <summary>
        /// Cached MISC_Tutorial_DisableNext flag, subscribed in Init. It stays null on the skip
        /// path or when the flag does not exist; _DisableNext then reports false and the buttons
        /// are never touched.
        /// </summary>
        protected GameFlag _disableNextFlag;

        /// <summary>
        /// Info flag IDs that Init sets to true on a fresh start and that GetSavedData scans for
        /// ones that have become false.
        /// </summary>
        protected List<string> _infoGameFlagsIDs;
        /// <summary>
        /// IDs of info flags recorded as already seen. Load replaces this list with the caller's
        /// instance, and GetSavedData appends to that same instance and returns it rather than a
        /// copy.
        /// </summary>
        protected List<string> _alreadySeeninfosGameFlagsIds;

        /// <summary>
        /// Null is cast to DataCondition because a bare null converts to both string and
        /// DataCondition, which would make the Step overload call ambiguous; the initial step is
        /// therefore built with a null condition. MISC_Tutorial_DisableNext, raised by the initial
        /// step, is also steered by two steps with complementary conditions. With ClickOnNext set
        /// and, say, four of the five placement and sawmill flags true, only the first condition
        /// holds, and its step registers DisableNext true as an in change. Once all five are true,
        /// only the second holds and registers it false.
        /// </summary>
        public Tutorial()
        {
            // states
            _initialStep = Step((DataCondition)null)  // Wait for SavedFile to be paced
                .AddOutFlagChange("MISC_Tutorial_DisableNext", true)
                .AddOutFlagChange("MISC_BlockCampEntitiesConditionPopup", true)
                .AddOutFlagChange("MISC_Tutorial_LightFire", true)
                .AddOutFlagChange("MISC_Tutorial_DisplayCharacterSheetTuto", true)
                .AddOutFlagChange("MISC_Tutorial_ConditionPopup", false)
                .AddOutFlagChange("MISC_Tutorial_MorningDayOne", true)
                .AddOutFlagChange("MISC_Tutorial_Introduction", true);

            // Links between steps run only through flags. CloseWaterFirePopup raises
            // WaterFirePopupTutoFinished, which the OpenWaterFirePopup out condition checks.
            // MorningDayOne, raised by the initial step, is lowered among these steps only by
            // WaitTransitionEnd, and the BlockWaterFirePopupAndConditionPopup out condition waits
            // on that. BlockCampEntitiesConditionPopup, raised by the initial step, is lowered by
            // the OpenCraftPopup step. The last step raises MISC_Tutorial_Finished, which Init
            // checks when a save is loaded.
            _steps = new List<TutorialStep>()
            {
                //MISC_Tutorial_LightFire => Get out of condition
                Step("MISC_Tutorial_LightFire")
                .AddOutFlagChange("MISC_Tutorial_BoilWater", true),

                //MISC_Tutorial_BoilWater => Get out of condition
                Step("MISC_Tutorial_BoilWater")
                .AddOutFlagChange("MISC_Tutorial_OpenWaterFirePopup", false)
                .AddOutFlagChange("MISC_Tutorial_CloseWaterFirePopup", true),

                Step("MISC_Tutorial_CloseWaterFirePopup")
                .AddOutFlagChange("MISC_Tutorial_WaterFirePopupTutoFinished", true),

                //First part if wood <= 6
                Step("MISC_Tutorial_Introduction")
                .SetOutCondition(DataCondition.Item("Wood", 6, TPHelpers.E_GenericComparison.LessEqual))
                .AddOutFlagChange("MISC_Tutorial_BlockWaterFirePopupAndConditionPopup", true),
                Step("MISC_Tutorial_BlockWaterFirePopupAndConditionPopup")
                .SetOutCondition(DataCondition.Not(DataCondition.Flag("MISC_Tutorial_MorningDayOne")))
                .AddOutFlagChange("MISC_Tutorial_BlockWaterFirePopupAndConditionPopup", false),

                //Second part
                Step("MISC_Tutorial_Introduction")
                .AddOutFlagChange("MISC_Tutorial_WaterFire", true),
                Step("MISC_Tutorial_WaterFire")
                .AddOutFlagChange("MISC_Tutorial_OpenWaterFirePopup", true),

                // when popup water fire closed
                Step("MISC_Tutorial_OpenWaterFirePopup")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_WaterFirePopupTutoFinished"))
                .AddOutFlagChange("MISC_Tutorial_OpenWaterFirePopup", false) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_GoToShipwreck", true),

                // go to shipwreck
                Step("MISC_Tutorial_GoToShipwreck")
                .AddInFlagChange("MISC_Tutorial_ExpandSideBar", true),

                // right side bar displayed
                Step("MISC_Tutorial_ExpandSideBar")
                .SetOutCondition(DataCondition.And(
                    DataCondition.Flag("MISC_CampRoom_CurrentScreen_0"),
                    DataCondition.Flag("MISC_CharacterSideBar_Displayed"))) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_ExpandSideBar", false)
                .AddOutFlagChange("MISC_Tutorial_DragMoiraToShipwreck", true),

                // Move Moira into shipwreck
                Step("MISC_Tutorial_DragMoiraToShipwreck")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_MoiraInShipwreck"))
                .AddOutFlagChange("MISC_Tutorial_DragMoiraToShipwreck", false) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_GoToShipwreck", false) // dispel Shipwreck
                .AddOutFlagChange("MISC_Tutorial_GoToWaterRation", true),   // Move to next point

                // go to Water rationing
                Step("MISC_Tutorial_GoToWaterRation")
                .AddInFlagChange("MISC_Tutorial_DragBlodeuweddToWaterRation", true),

                // Move Blodeuwedd into Water rationing
                Step("MISC_Tutorial_DragBlodeuweddToWaterRation")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_BlodeuweddInWaterRation")) // when player moved Blodeuwedd
                .AddOutFlagChange("MISC_Tutorial_DragBlodeuweddToWaterRation", false) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_GoToWaterRation", false) // dispel Water rationing
                .AddOutFlagChange("MISC_Tutorial_GoToWorkshop", true),   // Move to next point

                // go to Workshop (craft)
                Step("MISC_Tutorial_GoToWorkshop")
                .AddInFlagChange("MISC_Tutorial_DragEirikToWorkshop", true),

                // Move Eirik into Workshop
                Step("MISC_Tutorial_DragEirikToWorkshop")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_EirikInWorkshop")) // when player moved Eirik
                .AddOutFlagChange("MISC_Tutorial_DragEirikToWorkshop", false) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_OpenCraftPopup", true),   // Move to next point

                // when popup crafting opened => don't open this one again
                Step("MISC_Tutorial_OpenCraftPopup")
                .SetOutCondition(DataCondition.Flag("MISC_SawmillSelected"))
                .AddOutFlagChange("MISC_Tutorial_OpenCraftPopup", false)    // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_GoToWorkshop", false)      // dispel workshop      
                .AddOutFlagChange("MISC_BlockCampEntitiesConditionPopup", false)
                .AddOutFlagChange("MISC_Tutorial_OpenCampConditionPopup", true),

                // when condition camp entity clicked => don't open this one again
                Step("MISC_Tutorial_OpenCampConditionPopup")
                .AddInFlagChange("MISC_Tutorial_ConditionPopup", true)
                .AddOutFlagChange("MISC_Tutorial_CloseCampConditionPopup", true),

                // when condition camp entity popup closed
                Step("MISC_Tutorial_CloseCampConditionPopup")
                .AddOutFlagChange("MISC_Tutorial_GoToExplorationCamp", true),

                // go to ExplorationCamp (map)
                Step("MISC_Tutorial_GoToExplorationCamp")
                .AddInFlagChange("MISC_Tutorial_DragKariToExplorationCamp", true),

                // Move kari into ExplorationCamp
                Step("MISC_Tutorial_DragKariToExplorationCamp")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_KariInExplorationCamp")) // when player moved Kari
                .AddOutFlagChange("MISC_Tutorial_DragKariToExplorationCamp", false) // Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_GoToExplorationCamp", false) // dispel ExplorationCamp
                .AddOutFlagChange("MISC_Tutorial_ClickOnNext", true),   // Move to next point

                // while not all entities are placed
                Step(DataCondition.And(
                    DataCondition.Flag("MISC_Tutorial_ClickOnNext"),
                    DataCondition.Not(DataCondition.And(new DataCondition[] {
                        DataCondition.Flag("MISC_Tutorial_MoiraInShipwreck"),
                        DataCondition.Flag("MISC_Tutorial_BlodeuweddInWaterRation"),
                        DataCondition.Flag("MISC_Tutorial_EirikInWorkshop"),
                        DataCondition.Flag("MISC_Tutorial_KariInExplorationCamp"),
                        DataCondition.Flag("MISC_SawmillSelected")
                    }))))
                .AddInFlagChange("MISC_Tutorial_DisableNext", true),

                Step(DataCondition.And(
                    DataCondition.Flag("MISC_Tutorial_ClickOnNext"),
                    DataCondition.And(new DataCondition[] {
                        DataCondition.Flag("MISC_Tutorial_MoiraInShipwreck"),
                        DataCondition.Flag("MISC_Tutorial_BlodeuweddInWaterRation"),
                        DataCondition.Flag("MISC_Tutorial_EirikInWorkshop"),
                        DataCondition.Flag("MISC_Tutorial_KariInExplorationCamp"),
                        DataCondition.Flag("MISC_SawmillSelected")
                })))
                .AddInFlagChange("MISC_Tutorial_DisableNext", false),

                Step("MISC_Tutorial_ClickOnNext")
                .AddOutFlagChange("MISC_EnableOneRoundExploration", true)
                .AddOutFlagChange("MISC_Tutorial_WaitTransitionEnd", true),   // Move to next point

                Step("MISC_Tutorial_WaitTransitionEnd")
                .AddOutFlagChange("MISC_Tutorial_MorningDayOne", false)
                .AddOutFlagChange("MISC_EnableOneRoundExploration", false)
                .AddOutFlagChange("MISC_Tutorial_DisableNext", true)
                .AddOutFlagChange("MISC_Tutorial_UseItem", true)
                .AddOutFlagChange("MISC_Tutorial_OpenMap", true),   // Move to next point

                Step("MISC_Tutorial_OpenMap")
                .AddInFlagChange("MISC_Tutorial_VisitRoom", true),   // Move to next point

                Step("MISC_Tutorial_VisitRoom")
                .AddOutFlagChange("MISC_Tutorial_OpenMap", false)
                .AddOutFlagChange("MISC_Tutorial_DisplayRoomTuto", true)
                .AddOutFlagChange("MISC_Tutorial_GoBackToCamp", true),   // Move to next point

                Step("MISC_Tutorial_GoBackToCamp")
                .AddOutFlagChange("MISC_Tutorial_DisplayRoomTuto", false)
                .AddOutFlagChange("MISC_Tutorial_OpenUseItemPopup", true),   // Move to next point

                Step("MISC_Tutorial_OpenUseItemPopup")
                .SetOutCondition(DataCondition.Not(DataCondition.Flag("MISC_Tutorial_UseItem")))
                .AddOutFlagChange("MISC_Tutorial_OpenUseItemPopup", false)
                .AddOutFlagChange("MISC_Tutorial_WaitForUseItemTutoFinished", true),   // Move to next point

                Step("MISC_Tutorial_WaitForUseItemTutoFinished")
                .SetOutCondition(DataCondition.Flag("MISC_Tutorial_UseItemTutoFinished"))
                .AddOutFlagChange("MISC_Tutorial_WaitForUseItemTutoFinished", false) //Close the tutorial
                .AddOutFlagChange("MISC_Tutorial_OpenCharacterSheet", true),   // Move to next point

                Step("MISC_Tutorial_UseItem")
                .AddOutFlagChange("MISC_Tutorial_CloseUseItemPopup", true),   // Move to next point

                Step("MISC_Tutorial_CloseUseItemPopup")
                .AddOutFlagChange("MISC_Tutorial_UseItemTutoFinished", true),   // Move to next point

                Step("MISC_Tutorial_OpenCharacterSheet")
                .SetOutCondition(DataCondition.Not(DataCondition.Flag("MISC_Tutorial_DisplayCharacterSheetTuto")))
                .AddOutFlagChange("MISC_Tutorial_OpenCharacterSheet", false)
                .AddOutFlagChange("MISC_Tutorial_PartOneEnd", true),

                Step("MISC_Tutorial_PartOneEnd")
                .AddOutFlagChange("MISC_Tutorial_ClickOnNext2", true),

                Step("MISC_Tutorial_ClickOnNext2")
                .AddInFlagChange("MISC_Tutorial_DisableNext", false)
                .AddOutFlagChange("MISC_Tutorial_DisableNext", true)
                .AddOutFlagChange("MISC_Tutorial_WaitForEndOfDay", true),

                Step("MISC_Tutorial_WaitForEndOfDay")
                .AddOutFlagChange("MISC_Tutorial_DisplayDayEndTuto", true),

                Step("MISC_Tutorial_DisplayDayEndTuto")
                .AddOutFlagChange("MISC_Tutorial_EndDay", true),

                Step("MISC_Tutorial_EndDay")
                .AddInFlagChange("MISC_Tutorial_DisableNext", false)
                .AddOutFlagChange("MISC_Tutorial_WaitForShareTheWaterPopup", true),

                Step("MISC_Tutorial_WaitForShareTheWaterPopup")
                .AddOutFlagChange("MISC_Tutorial_DisplayShareTheWaterTuto", true),

                Step("MISC_Tutorial_DisplayShareTheWaterTuto")
                .AddOutFlagChange("MISC_Tutorial_WaitForShareTheFoodPopup", true),

                Step("MISC_Tutorial_WaitForShareTheFoodPopup")
                .AddOutFlagChange("MISC_Tutorial_DisplayShareTheFoodTuto", true),

                Step("MISC_Tutorial_DisplayShareTheFoodTuto")
                .AddOutFlagChange("MISC_Tutorial_WaitingForFight", true),

                Step("MISC_Tutorial_WaitingForFight")
                .AddOutFlagChange("MISC_Tutorial_DisplayFightTuto1", true),

                Step("MISC_Tutorial_DisplayFightTuto1")
                .AddOutFlagChange("MISC_Tutorial_DisplayFightTuto2", true),

                Step("MISC_Tutorial_DisplayFightTuto2")
                .AddOutFlagChange("MISC_Tutorial_FightTutoFinished", true)
                .AddOutFlagChange("MISC_Tutorial_Finished", true),
            };

            // On a fresh start Init sets each of these flags that exists to true; GetSavedData
            // later records the ones that read false.
            _infoGameFlagsIDs = new List<string>()
            {
                "MISC_Info_CharacterSheetStates",
                "MISC_Info_CharacterSheetSkills",
                "MISC_Info_CharacterSheetSkillsCategory",
                "MISC_Info_ConditionPopup",
                "MISC_Info_AttritionPopup",
                "MISC_Info_Garden",
                "MISC_Info_Garden_Evolution",
                "MISC_Info_Pens",
                "MISC_Info_Pens_Evolution"
            };
            // Starts empty so GetSavedData works before any Load call.
            _alreadySeeninfosGameFlagsIds = new List<string>();
        }

        // Call only once
        public void Init(bool skipTuto, bool loaded)
        {
            // Skip tuto => End all flags
            if (skipTuto && !loaded)
            {
                // Clearing the initial step makes StartTuto a no-op. This path returns before the
                // steps are initialised or DisableNext is subscribed, so _DisableNext reports
                // false and the buttons are left as they are.
                _initialStep = null;
                GameFlag destroyAllTuto = TPSingleton<GameFlags>.Get().GetFlag("MISC_Tutorial_DestroyAll");
                // A missing DestroyAll flag is ignored rather than treated as an error.
                if (destroyAllTuto != null)
                    destroyAllTuto.value = true;
                return;
            }

            // Reached on every call except a fresh skip. A loaded game ignores skipTuto and
            // resumes through the steps.
            for (int i = 0; i < _steps.Count; i++)
            {
                _steps[i].Init();
            }

            _disableNextFlag = TPSingleton<GameFlags>.Get().GetFlag("MISC_Tutorial_DisableNext");
            if (_disableNextFlag != null)
            {
                _disableNextFlag.ValueChanged += OnDisableNextFlagChanged;
                // Applying the current value right after subscribing makes the buttons match the
                // flag now, instead of waiting for a change event.
                OnDisableNextFlagChanged(_disableNextFlag.value);
            }

            if (loaded)
            {
                // StartTuto does not run the initial step for a loaded game; progress comes from
                // the flags already present.
                _initialStep = null;

                // Destroy particle gameobjects if the tutorial is completed
                GameFlag finishedTuto = TPSingleton<GameFlags>.Get().GetFlag("MISC_Tutorial_Finished");
                // DestroyAll is raised on load only for a finished tutorial; an unfinished one
                // leaves it alone.
                if (finishedTuto != null && finishedTuto.value)
                {
                    GameFlag destroyAllTuto = TPSingleton<GameFlags>.Get().GetFlag("MISC_Tutorial_DestroyAll");
                    if (destroyAllTuto != null)
                        destroyAllTuto.value = true;
                }
            }
            else // First start
            {
                // Only a fresh game raises the info flags; a loaded game leaves them untouched
                // here.
                for (int i = 0; i < _infoGameFlagsIDs.Count; i++)
                {
                    GameFlag infoFlag = TPSingleton<GameFlags>.Get().GetFlag(_infoGameFlagsIDs[i]);
                    if (infoFlag != null)
                    {
                        infoFlag.value = true;
                    }
                }
            }
        }

        // Call After Saved file is paced / Loaded
        public void StartTuto()
        {
            // Null after a skip or a load, so this call then does nothing.
            if (_initialStep != null)
                _initialStep.StepOutside();
        }

        /// <summary>
        /// Keeps the caller's list by reference. For each ID missing from LoadedFlagValues it adds
        /// a false entry, while IDs already present keep their stored value. The ContainsKey check
        /// also keeps a duplicate ID in the list from making Dictionary.Add throw.
        /// </summary>
        public void Load(List<string> alreadySeeninfosGameFlagsIds)
        {
            _alreadySeeninfosGameFlagsIds = alreadySeeninfosGameFlagsIds;

            for (int i = 0; i < _alreadySeeninfosGameFlagsIds.Count; i++)
            {
                if (!TPSingleton<GameFlags>.Get().LoadedFlagValues.ContainsKey(_alreadySeeninfosGameFlagsIds[i]))
                {
                    TPSingleton<GameFlags>.Get().LoadedFlagValues.Add(_alreadySeeninfosGameFlagsIds[i], false);
                }
            }
        }

        /// <summary>
        /// Appends each existing info flag that is currently false and not yet listed, then returns
        /// the internal list itself. Example: with CharacterSheetSkills false and Garden true, only
        /// the CharacterSheetSkills ID is added, and a second call adds nothing. IDs are never
        /// removed, even if their flag turns true again.
        /// </summary>
        public List<string> GetSavedData()
        {
            for (int i = 0; i < _infoGameFlagsIDs.Count; i++)
            {
                GameFlag infoFlag = TPSingleton<GameFlags>.Get().GetFlag(_infoGameFlagsIDs[i]);

                if (infoFlag != null && !infoFlag.value && !_alreadySeeninfosGameFlagsIds.Contains(_infoGameFlagsIDs[i]))
                {
                    _alreadySeeninfosGameFlagsIds.Add(_infoGameFlagsIDs[i]);
                }
            }

            return _alreadySeeninfosGameFlagsIds;
        }

        /// <summary>
        /// False when the DisableNext flag was never found or subscribed.
        /// </summary>
        public bool _DisableNext => _disableNextFlag == null ? false : _disableNextFlag.value;

        /// <summary>
        /// Unsubscribes from DisableNext first, then calls OnDestroy on every step in the list.
        /// </summary>
        public void OnDestroy()
        {
            if (_disableNextFlag != null)
                _disableNextFlag.ValueChanged -= OnDisableNextFlagChanged;

            for (int i = 0; i < _steps.Count; i++)
            {
                _steps[i].OnDestroy();
            }
        }

        /// <summary>
        /// A true value disables both the advance-time and end-day buttons; false enables both.
        /// </summary>
        public void OnDisableNextFlagChanged(bool value)
        {
            TPSingleton<Logic>.Get().ButtonsRef.AdvanceTimeBtn.isEnabled = !value;
            TPSingleton<Logic>.Get().ButtonsRef.EndDayBtn.isEnabled = !value;
        }

        /// <summary>
        /// Wraps the flag ID in a single-flag condition; the other overload accepts any condition,
        /// including null.
        /// </summary>
        public static TutorialStep Step(string flagID)
        {
            return new TutorialStep(DataCondition.Flag(flagID));
        }

        public static TutorialStep Step(DataCondition condition)
        {
            return new TutorialStep(condition);
        }
    }
}
