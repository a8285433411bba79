/*
 * Builds, once, a fixed table that maps each action id string to the DataConditionList attached to
 * that action, and serves lookups from it through GetConditionList. The static constructor fills a
 * local dictionary entry by entry and only then assigns it to the shared field, so a lookup never
 * sees a partly filled table. The CLR runs that constructor before the first call to
 * GetConditionList, so callers need no setup call. Entries are grouped by entity, and within a
 * group the actions often test the same flag with opposite values or step along a chain of flags.
 */
using System.Collections.Generic;

/// <summary>
/// Static holder for the action conditions; nothing in this class changes the table after it is
/// built, so every caller asking for the same id gets the same DataConditionList instance.
/// </summary>
public static class DataCActionsConditions
{
    /// <summary>
    /// Shared table keyed by action id; assigned once, at the end of the static constructor.
    /// </summary>
    private static Dictionary<string, DataConditionList> _conditions;

    /// <summary>
    /// Returns the list stored under id, or null when no entry has that exact key: TryGetValue
    /// leaves r at its default on a miss and its bool result is dropped, so callers must handle
    /// null. The default string comparer is ordinal and case-sensitive, so
    /// "CACTION_Entity_Rune13_check the rune" would miss. A null id makes the dictionary throw
    /// ArgumentNullException.
    /// </summary>
    public static DataConditionList GetConditionList(string id)
    {
        DataConditionList r;
        _conditions.TryGetValue(id, out r);
        return r;
    }

    /// <summary>
    /// Runs once, on first access to the class. Every key goes through Dictionary.Add, which throws
    /// ArgumentException on a duplicate; an exception here leaves the type unusable, and every
    /// later GetConditionList call throws TypeInitializationException, so a copied entry must get a
    /// new id before it is added.
    /// </summary>
    static DataCActionsConditions()
    {
        // Filled locally and published to _conditions only after the last Add, so a failure part
        // way through leaves the field unassigned rather than half built.
        Dictionary<string, DataConditionList> conds = new Dictionary<string, DataConditionList>();

        // TESTS CONDITIONS (make sure to use with BaseCore_Tests scene!!)

        conds.Add("CACTION_Test1"
            , new DataConditionList(
                    new DataCond_Flag("Toto", true),
                    new DataCond_DayNumber(2, TPHelpers.E_GenericComparison.Equal, true),
                    new DataCond_HasTrait("CurrentActor", "Strength 1"),
                    new DataCond_FireIntensity(40f, TPHelpers.E_GenericComparison.LessEqual, true),
                    new DataCond_CharExist("Kari", true),
                    new DataCond_CharOpinionOnOther("Kari", "Eirik", 59, TPHelpers.E_GenericComparison.More, true),
                    new DataCond_CharSkill("CurrentActor", "Agility", 10, TPHelpers.E_GenericComparison.MoreEqual),
                    new DataCond_CharsRelationship("Kari", "Eirik", 0, TPHelpers.E_GenericComparison.Less),
                    new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 25f, TPHelpers.E_GenericComparison.Equal, true),
                    new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual,true))
        );

        // ELOF CAVE

        conds.Add("CACTION_Entity_ElofCave_A1"
           , new DataConditionList(
                   new DataCond_Flag("QUEST_ELOF-STEP-3", true),
                   new DataCond_Flag("ELOF-DEAD", false))
       );
        // Built with QUEST_ELOF-STEP-3 false, the opposite value from A1, which also requires
        // ELOF-DEAD false; the two actions test the same quest flag from both sides.
        conds.Add("CACTION_Entity_ElofCave_A2"
           , new DataConditionList(
                   new DataCond_Flag("QUEST_ELOF-STEP-3", false))
       );

        // RUNES

        conds.Add("CACTION_Entity_Rune24_A1"
           , new DataConditionList(
                   new DataCond_Flag("Entity_Rune24_RuneMeaning", false))
       );
        // A2 and A3 check Entity_Rune24_TwoStones with false and true, so, reading the bool as the
        // expected flag value, at most one of the pair applies at a time.
        conds.Add("CACTION_Entity_Rune24_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune24_TwoStones", false))
               );
        conds.Add("CACTION_Entity_Rune24_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune24_TwoStones", true))
               );
        // Most rune groups follow one shape: A1 checks the rune's own meaning flag with false, and
        // later actions check progress flags named after the same entity.
        conds.Add("CACTION_Entity_Rune23_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune23_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune23_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune23_MattressOpen", false))
               );
        conds.Add("CACTION_Entity_Rune22_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune22_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune22_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune22_HoleDug", false))
               );
        // A3 pairs HoleDug true with HoleExamined false, picking up where A2 (HoleDug false)
        // stops; A4 then needs HoleExamined true plus a Seeds entry, so the steps run dig,
        // examine, then use seeds.
        conds.Add("CACTION_Entity_Rune22_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune22_HoleExamined", false),
                       new DataCond_Flag("Entity_Rune22_HoleDug", true))
               );
        // DataCond_InventoryEntry is called here with only an item name and a count; the
        // comparison used for that form is decided inside that class, not in this table.
        conds.Add("CACTION_Entity_Rune22_A4"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune22_HoleExamined", true),
                       new DataCond_InventoryEntry("Seeds", 1)
                       )
               );
        conds.Add("CACTION_Entity_Rune21_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune21_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune21_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune21_BeardSearched", false))
               );
        // A3 lists four flags, each built with true; A4 wraps three of those same flags, with
        // false, in DataCondition.Or and leaves Entity_Rune21_RuneMeaning out, so A4's check does
        // not depend on the rune having been read.
        conds.Add("CACTION_Entity_Rune21_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune21_AskFuture", true),
                       new DataCond_Flag("Entity_Rune21_Introduction", true),
                       new DataCond_Flag("Entity_Rune21_AskWhoHels", true),
                       new DataCond_Flag("Entity_Rune21_RuneMeaning", true)
                       )
               );
        // The Or is the only entry of this list, so the whole list rests on that one combined
        // condition.
        conds.Add("CACTION_Entity_Rune21_A4"
                  , new DataConditionList(
                      DataCondition.Or(
                        new DataCond_Flag("Entity_Rune21_Introduction", false),
                        new DataCond_Flag("Entity_Rune21_AskWhoHels", false),
                        new DataCond_Flag("Entity_Rune21_AskFuture", false))
                  )
              );
        conds.Add("CACTION_Entity_Rune20_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune20_RuneMeaning", false))
               );
        // A2 follows A1 through Entity_Rune20_RuneMeaning (false for A1, true here) and also asks
        // for a Fire Crystal; A3 and A4 continue the chain through FireLit and then Citrinitas.
        conds.Add("CACTION_Entity_Rune20_A2"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune20_RuneMeaning", true),
                      new DataCond_Flag("Entity_Rune20_FireLit", false),
                      new DataCond_InventoryEntry("Fire Crystal", 1)
                      )
              );
        conds.Add("CACTION_Entity_Rune20_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune20_FireLit", true),
                       new DataCond_Flag("Entity_Rune20_Citrinitas", false))
               );
        conds.Add("CACTION_Entity_Rune20_A4"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune20_Citrinitas", true))
              );
        conds.Add("CACTION_Entity_Rune19_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune19_EHWAZmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune18_A1"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune18_RuneMeaning", false))
              );
        conds.Add("CACTION_Entity_Rune18_A2"
                        , new DataConditionList(
                              new DataCond_Flag("Entity_Rune18_TreeClimbed", false))
              );
        conds.Add("CACTION_Entity_Rune17_A1"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune17_RuneMeaning", false))
              );
        conds.Add("CACTION_Entity_Rune17_A2"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune17_NauseaResisted", false))
              );
        conds.Add("CACTION_Entity_Rune17_A3"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune17_JawsOpen", false))
              );
        // A3 and A4 split on JawsOpen, while A2 tracks NauseaResisted on its own.
        conds.Add("CACTION_Entity_Rune17_A4"
                  , new DataConditionList(
                      new DataCond_Flag("Entity_Rune17_JawsOpen", true))
              );
        conds.Add("CACTION_Entity_Rune16_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune16_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune15_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune15_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune15_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune15_PendantGained", false))
               );
        // A3 uses PendantGained false like A2 and adds HelmetHeld false; A4 is the only Rune15
        // action built with PendantGained true.
        conds.Add("CACTION_Entity_Rune15_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune15_HelmetHeld", false),
                       new DataCond_Flag("Entity_Rune15_PendantGained", false))
               );
        conds.Add("CACTION_Entity_Rune15_A4"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune15_PendantGained", true))
               );
        conds.Add("CACTION_Entity_Rune14_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune14_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune14_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune14_ThirdRoll", false))
               );
        // A2 and A3 split on ThirdRoll; A3 also needs FifthRoll false.
        conds.Add("CACTION_Entity_Rune14_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune14_ThirdRoll", true),
                       new DataCond_Flag("Entity_Rune14_FifthRoll", false))
               );
        // From here some keys end in a spaced action label instead of A1, A2 and so on; a lookup
        // must match that spacing and upper case exactly, e.g. "CACTION_Entity_Rune13_CHECK THE
        // RUNE".
        conds.Add("CACTION_Entity_Rune13_CHECK THE RUNE"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_EIHWAZmeaning", false))
               );
        // MISC_RuneGateOpen with false here and true in the next entry splits the gate actions
        // into before and after opening; the flag name carries a MISC_ prefix rather than the
        // Entity_Rune13_ one.
        conds.Add("CACTION_Entity_Rune13_APPROACH THE GATE"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_RuneGateOpen", false))
               );
        conds.Add("CACTION_Entity_Rune13_CROSS THE GATE"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_RuneGateOpen", true))
               );
        conds.Add("CACTION_Entity_Rune12_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune12_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune12_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune12_RemoveSkeleton", false))
               );
        conds.Add("CACTION_Entity_Rune12_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune12_SailsRepaired", false))
               );
        conds.Add("CACTION_Entity_Rune12_A4"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune12_RemoveSkeleton", true))
               );
        conds.Add("CACTION_Entity_Rune11_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune11_ISAZmeaning", false))
               );
        // A3 is added before A1 and A2; insertion order has no effect on lookups by key.
        conds.Add("CACTION_Entity_Rune10_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune10_CofferOpen", false))
               );
        conds.Add("CACTION_Entity_Rune10_A1"
                   , new DataConditionList(
                           new DataCond_Flag("Entity_Rune10_NAUDIZmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune10_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune10_NAUDIZmeaning", true))
               );
        conds.Add("CACTION_Entity_Rune09_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune09_HAGALAZmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune09_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune09_WallClimbed", false))
               );
        conds.Add("CACTION_Entity_Rune08_TALK TO HER"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune08_TalkedTo", false))
               );
        conds.Add("CACTION_Entity_Rune08_SMILE AT HER"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune08_Smiled", false))
               );
        conds.Add("CACTION_Entity_Rune08_EXAMINE THE TATOOED RUNE"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune08_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune07_LIGHT THE FIRE"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune07_FireLit", false),
                       new DataCond_InventoryEntry("Tinder", 1)
                       )
               );
        conds.Add("CACTION_Entity_Rune07_EXAMINE THE RUNESTONE"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune07_RuneMeaning", false))
               );
        conds.Add("CACTION_Entity_Rune06_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune06_KAUNANmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune06_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune06_outerCircleOut", false))
               );
        // A3 is built with the same condition as A2, so the two are met or unmet together; A4
        // checks the same flag with true.
        conds.Add("CACTION_Entity_Rune06_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune06_outerCircleOut", false))
               );
        conds.Add("CACTION_Entity_Rune06_A4"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune06_outerCircleOut", true))
               );
        // A5 has no flag check, only a Raw Meat inventory entry.
        conds.Add("CACTION_Entity_Rune06_A5"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Raw Meat", 1))
               );
        conds.Add("CACTION_Entity_Rune05_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune05_RAIDOmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune05_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune05_MechanismMap", false))
               );
        conds.Add("CACTION_Entity_Rune04_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune04_ANSUZmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune03_A1"
                   , new DataConditionList(
                        new DataCond_Flag("Entity_Rune03_THURISAZmeaning", false))
               );
        conds.Add("CACTION_Entity_Rune03_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune03_THURISAZmeaning", true))
               );
        conds.Add("CACTION_Entity_Rune03_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune03_ShieldAvailable", false))
               );
        // A4 needs ShieldAvailable false and OuterTrapsDone true, a narrower case than A3; A5 is
        // the ShieldAvailable true side.
        conds.Add("CACTION_Entity_Rune03_A4"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune03_ShieldAvailable", false),
                       new DataCond_Flag("Entity_Rune03_OuterTrapsDone", true))
               );
        conds.Add("CACTION_Entity_Rune03_A5"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune03_ShieldAvailable", true))
               );
        conds.Add("CACTION_Entity_Rune02_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Rune02_URUZmeaning", false))
               );

        // VOLCANIC CAVE

        conds.Add("CACTION_Entity_VolcanoCave_A1"
           , new DataConditionList(
                   new DataCond_Flag("Entity_VolcanoCave_rewardvolcano", false))
       );
        // A1 and A2 split on Entity_VolcanoCave_rewardvolcano false and true; A3 depends only on
        // findclue, not on the reward flag.
        conds.Add("CACTION_Entity_VolcanoCave_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_VolcanoCave_rewardvolcano", true))
               );
        conds.Add("CACTION_Entity_VolcanoCave_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_VolcanoCave_findclue", true))
               );

        // TRAP

        conds.Add("CACTION_Entity_Trap_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Trap_trapDiscovered", false))
               );
        // The trap actions split on trapDiscovered: A1 before discovery, A2 after.
        conds.Add("CACTION_Entity_Trap_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Trap_trapDiscovered", true))
               );

        // TIED MAN
        conds.Add("CACTION_Entity_TiedMan_A1"
           , new DataConditionList(
                   new DataCond_InventoryEntry("Arrows", 1))
       );
        // A2 depends on a flag while A1 checks only for Arrows; the TiedMan entries share no flag
        // with each other.
        conds.Add("CACTION_Entity_TiedMan_A2"
           , new DataConditionList(
                   new DataCond_Flag("Entity_TiedMan_shootapple", true))
       );
        conds.Add("CACTION_Entity_TiedMan_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_TiedMan_ArrowsTaked", false))
               );

        // SCROLLS

        conds.Add("CACTION_Entity_Scrolls_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Scrolls_StrangeRitual", true))
               );

        // ROCK PICKAXE

        conds.Add("CACTION_Entity_RockPickaxe_A1"
           , new DataConditionList(
                   new DataCond_Flag("Entity_RockPickaxe_RockPicked", true))
       );

        // MEDICINAL HERBS

        conds.Add("CACTION_Entity_MedicinalHerbs_A1"
           , new DataConditionList(
                   new DataCond_InventoryEntry("Wood", 1), 
                   new DataCond_InventoryEntry("Rope", 1))
       );

        // HANGED MAN
        conds.Add("CACTION_Entity_HangedMan_A1"
           , new DataConditionList(
                   new DataCond_Flag("Entity_HangedMan_Detached", false))
       );

        // BONES

        conds.Add("CACTION_Entity_Bones_A1"
           , new DataConditionList(
                   new DataCond_InventoryEntry("Bones", 1))
       );
        conds.Add("CACTION_Entity_Bones_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Bones_DestroyPile", true))
               );

        // WILD BOAR

        conds.Add("CACTION_Entity_Boar_A1"
           , new DataConditionList(
                   new DataCond_InventoryEntry("Arrows", 1))
       );

        // ASHES

        conds.Add("CACTION_Entity_Ashes_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Ashes_AshesStep1", false))
               );
        // A1 and A2 split on AshesStep1, and A3 looks only at AshesStep2.
        conds.Add("CACTION_Entity_Ashes_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Ashes_AshesStep1", true))
               );
        conds.Add("CACTION_Entity_Ashes_A3"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_Ashes_AshesStep2", true))
               );

        // LOKI

        conds.Add("CACTION_Entity_Loki_A1"
           , new DataConditionList(
                   new DataCond_Flag("THOR-DEAD", true))
       );
        // Requires THOR-DEAD false together with DataCondition.Or over LOKI-QUEST-1 and
        // LOKI-QUEST-2; A1 and A3 are both built with only THOR-DEAD true, so they share the same
        // condition.
        conds.Add("CACTION_Entity_Loki_A2"
           , new DataConditionList(
                   new DataCond_Flag("THOR-DEAD", false),
                   DataCondition.Or(
                       new DataCond_Flag("LOKI-QUEST-1", true),
                       new DataCond_Flag("LOKI-QUEST-2", true)
                   )
               )
       );
        conds.Add("CACTION_Entity_Loki_A3"
           , new DataConditionList(
                   new DataCond_Flag("THOR-DEAD", true))
       );

        // THOR

        conds.Add("CACTION_Entity_Thor_A1"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Mysterious Package", 1),
                       new DataCond_Flag("THOR-MEET", true))
               );

        // BJORN
        conds.Add("CACTION_Entity_BjornCamp_A1"
                   , new DataConditionList(
                       new DataCond_Flag("BJORN-POISON", true),
                       new DataCond_InventoryEntry("Skull Key", 1))
               );
        // Both BjornCamp actions need a Skull Key; BJORN-POISON true or false decides which of the
        // two applies.
        conds.Add("CACTION_Entity_BjornCamp_A2"
                           , new DataConditionList(
                               new DataCond_Flag("BJORN-POISON", false),
                               new DataCond_InventoryEntry("Skull Key", 1))
                       );

        // GRIM

        conds.Add("CACTION_Entity_GrimCave_A1"
                   , new DataConditionList(
                       new DataCond_Flag("GRIM-CAVE-LESS-GUARDS", false))
               );
        // GrimCave is a three-step chain: A1 at LESS-GUARDS false, A2 at LESS-GUARDS true with
        // NO-GUARDS false, A3 at NO-GUARDS true.
        conds.Add("CACTION_Entity_GrimCave_A2"
                   , new DataConditionList(
                       new DataCond_Flag("GRIM-CAVE-LESS-GUARDS", true),
                       new DataCond_Flag("GRIM-CAVE-NO-GUARDS", false))
               );
        conds.Add("CACTION_Entity_GrimCave_A3"
                   , new DataConditionList(
                       new DataCond_Flag("GRIM-CAVE-NO-GUARDS", true))
               );

        // SWEAR WORD MACHINE

        conds.Add("CACTION_Entity_SwearWordMachine_A1"
                   , new DataConditionList(
                       new DataCond_Flag("INSULT-STEP-4", false))
               );
        // A2 and A3 both need INSULT-STEP-4 true. A2 wraps DataCondition.Not of each NJALL-INSULT
        // flag in Or, and A3 wraps the same three flags in And; read as plain logic, A2's group is
        // the negation of A3's, so with all three flags set only A3 fits, and with any one unset
        // only A2 does. DataCondition.Flag takes just a name here, unlike new DataCond_Flag(name,
        // bool) above.
        conds.Add("CACTION_Entity_SwearWordMachine_A2"
                   , new DataConditionList(
                       new DataCond_Flag("INSULT-STEP-4", true),
                       DataCondition.Or(
                           DataCondition.Not(DataCondition.Flag("NJALL-INSULT-1")),
                           DataCondition.Not(DataCondition.Flag("NJALL-INSULT-2")),
                           DataCondition.Not(DataCondition.Flag("NJALL-INSULT-3")))
                       )
               );
        conds.Add("CACTION_Entity_SwearWordMachine_A3"
                   , new DataConditionList(
                       new DataCond_Flag("INSULT-STEP-4", true),
                       DataCondition.And(
                           DataCondition.Flag("NJALL-INSULT-1"),
                           DataCondition.Flag("NJALL-INSULT-2"),
                           DataCondition.Flag("NJALL-INSULT-3"))
                       )
               );

        // MEGINGJORD (belt of brute strength)

        conds.Add("CACTION_Entity_Megingjord_A1"
                   , new DataConditionList(
                       new DataCond_Flag("CHALLENGE-BELT", true))
               );

        // VOLCANO ENTRANCE

        conds.Add("CACTION_Entity_VolcanoEntrance_A1"
                   , new DataConditionList(
                       new DataCond_Flag("FREYJA-QUEST-9", false))
               );
        // FREYJA-QUEST-9 false gives A1 and true gives A2, splitting the entrance actions on one
        // flag.
        conds.Add("CACTION_Entity_VolcanoEntrance_A2"
                   , new DataConditionList(
                       new DataCond_Flag("FREYJA-QUEST-9", true))
               );

        // MONSTER BACK

        conds.Add("CACTION_Entity_MonsterBack_A1"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_MonsterBack_HarpoonCrafted", false),
                       new DataCond_InventoryEntry("Wood", 1),
                       new DataCond_InventoryEntry("Iron", 1),
                       new DataCond_InventoryEntry("Rope", 1))
               );
        // A1 needs HarpoonCrafted false plus one each of Wood, Iron and Rope; A2 is the crafted
        // side of the same flag.
        conds.Add("CACTION_Entity_MonsterBack_A2"
                   , new DataConditionList(
                       new DataCond_Flag("Entity_MonsterBack_HarpoonCrafted", true))
               );

        // FISH BANK

        conds.Add("CACTION_Entity_FishBank_GO FISHING"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Fish Bait", 1))
               );

        // FLOATING CHEST
        conds.Add("CACTION_Entity_FloatingChest_BURY SOMEWHERE"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_ChestAshore", true))
               );

        // SHIP WRECKED

        conds.Add("CACTION_Entity_SunkenShipWreck_SEARCH THE WRECKAGE"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_DeadVulture", true))
               );
        // The wreck actions split on MISC_DeadVulture: SEARCH THE WRECKAGE and SCAVENGE WOOD need
        // true, while their "2" keys and SHOOT THE BIRD need false. Each variant is its own key,
        // so the "2" suffix is what keeps the Add from hitting a duplicate.
        conds.Add("CACTION_Entity_SunkenShipWreck_SCAVENGE WOOD"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_DeadVulture", true))
               );
        conds.Add("CACTION_Entity_SunkenShipWreck_SCAVENGE WOOD 2"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_DeadVulture", false))
               );
        conds.Add("CACTION_Entity_SunkenShipWreck_SEARCH THE WRECKAGE 2"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_DeadVulture", false))
               );
        conds.Add("CACTION_Entity_SunkenShipWreck_SHOOT THE BIRD"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_DeadVulture", false))
               );

        // WEBBED DARK HOLE

        conds.Add("CACTION_Entity_WebbedDarkHole_BURN THE WEBS"
                   , new DataConditionList(
                        DataCondition.Or(
                            new DataCond_InventoryEntry("Wood", 1),
                            new DataCond_InventoryEntry("Fabric", 1)),
                        new DataCond_FireIntensity(10f, TPHelpers.E_GenericComparison.MoreEqual))
               );

        // HOLLOW TREE

        conds.Add("CACTION_Entity_HollowTree_DIG"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_FloatingChestBuried", true))
               );

        // LITTLE ANIMALS

        conds.Add("CACTION_Entity_LittleAnimals_STEAL THEIR FOOD"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_NoRacoon", true))
               );
        // STEAL THEIR FOOD splits on MISC_NoRacoon the same way; HUNT SOME and TRAP SOME also need
        // that flag false, plus Arrows or Traps.
        conds.Add("CACTION_Entity_LittleAnimals_STEAL THEIR FOOD 2"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_NoRacoon", false))
               );
        conds.Add("CACTION_Entity_LittleAnimals_HUNT SOME"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Arrows", 1),
                       new DataCond_Flag("MISC_NoRacoon", false))
               );
        conds.Add("CACTION_Entity_LittleAnimals_TRAP SOME"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Traps", 1),
                       new DataCond_Flag("MISC_NoRacoon", false))
               );

        // FREYJA QUEST

        conds.Add("CACTION_Entity_Freyja_MOVE CLOSER"
                   , new DataConditionList(
                       new DataCond_Flag("MISC_FreyjaTabletGet", false))
               );
        // TALK depends on FreyjaTabletRead being true, not on the MISC_FreyjaTabletGet flag that
        // MOVE CLOSER checks.
        conds.Add("CACTION_Entity_Freyja_TALK"
                   , new DataConditionList(
                       new DataCond_Flag("FreyjaTabletRead", true))
               );

        // CAMP: an entity's action that makes an item needs what its CAMP_CA_ effects list takes,
        // less what a crafted upgrade spares.

        conds.Add("CACTION_Entity_MedicalTent_MAKE BANDAGE"
                   , new DataConditionList(
                       DataCondition.Or(
                           new DataCond_InventoryEntry("Healing Plants", 3),
                           DataCondition.And(DataCondition.Flag("CAMP_ENTITY_MedicalTent_BandagesWisdom"), new DataCond_InventoryEntry("Healing Plants", 2))),
                       new DataCond_InventoryEntry("Fabric", 1))
               );
        // Same shape as MAKE BANDAGE, but with the PotionsWisdom flag and potable water in place
        // of Fabric. Example, read as plain logic: with 3 Healing Plants the first Or branch holds
        // whatever the flag; with 2 it holds only through the second branch, which needs
        // CAMP_ENTITY_MedicalTent_PotionsWisdom set; either way at least 1 unit of PotableWater is
        // needed by the MoreEqual comparison.
        conds.Add("CACTION_Entity_MedicalTent_MAKE CURE POTION"
                   , new DataConditionList(
                       DataCondition.Or(
                           new DataCond_InventoryEntry("Healing Plants", 3),
                           DataCondition.And(DataCondition.Flag("CAMP_ENTITY_MedicalTent_PotionsWisdom"), new DataCond_InventoryEntry("Healing Plants", 2))),
                       new DataCond_WaterQuantity(E_WaterType.PotableWater, 1f, TPHelpers.E_GenericComparison.MoreEqual))
               );
        // Each of the first two entries is an Or between the base cost and a cheaper cost gated by
        // an upgrade flag. Example: with 0.5 NonPotableWater and 1 Wheat, the water Or holds only
        // if CAMP_ENTITY_Tavern_Brewery2 is set, and the wheat Or only if
        // CAMP_ENTITY_Tavern_Brewery1 is set, so each upgrade lowers one ingredient on its own; a
        // Leather Bottle is needed in every case.
        conds.Add("CACTION_Entity_Tavern_MAKE BEER"
                   , new DataConditionList(
                       DataCondition.Or(
                           new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 1f, TPHelpers.E_GenericComparison.MoreEqual),
                           DataCondition.And(DataCondition.Flag("CAMP_ENTITY_Tavern_Brewery2"), new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 0.5f, TPHelpers.E_GenericComparison.MoreEqual))),
                       DataCondition.Or(
                           new DataCond_InventoryEntry("Wheat", 2),
                           DataCondition.And(DataCondition.Flag("CAMP_ENTITY_Tavern_Brewery1"), new DataCond_InventoryEntry("Wheat", 1))),
                       new DataCond_InventoryEntry("Leather Bottle", 1))
               );
        // No upgrade branch here, so the cost stays at 2 Rotten Food; this is the last entry
        // before the table is published.
        conds.Add("CACTION_Entity_Fishing_MAKE BAIT"
                   , new DataConditionList(
                       new DataCond_InventoryEntry("Rotten Food", 2))
               );

        // APPLY

        _conditions = conds;
    }
}
