/*
 * Five static tables hold dialogue entries, each an integer id paired with a DataConditionList:
 * night mandatory, night, mid-day mandatory, mid-day and animosity. Every public getter calls
 * GetDialogues to pick a table, then GetPlayableDialogues to keep the entries whose CanBePlayed is
 * true. The mandatory and animosity getters return that whole filtered list, the night and mid-day
 * getters return one random entry, and all of them return null when nothing passes. The entries
 * are shared static state that lasts between calls. GetAlreadyPlayedDialoguesIds and
 * ResetDialogues form a save-and-restore pair over the _CanBeTriggered state of every table.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;

/// <summary>
/// Static, so there is no instance to create or pass around. The tables are static readonly fields,
/// initialised once when the class is first touched, and every caller in the process works on the
/// same DataNightDialogue objects. Readonly fixes only the list references. The entries inside are
/// still changed in place, for example by ResetDialogues, and each such change is seen by every
/// later getter call and by the next save through GetAlreadyPlayedDialoguesIds.
/// </summary>
public static class DataNightDialogues_Story
{
    /// <summary>
    /// Public compile-time constant with value 2. Because it is a const, the number is copied into
    /// each call site when that code is compiled, not read from this field at run time. A caller in
    /// another assembly therefore keeps the old value after a change here until that caller is
    /// rebuilt.
    /// </summary>
    public const int __MaxNightDialogues = 2;
    /// <summary>
    /// Public compile-time constant with value 1, the mid-day counterpart of the value above. The
    /// same const rule applies: code compiled against it holds its own copy of the number, so a new
    /// value reaches a caller in another assembly only when that caller is recompiled.
    /// </summary>
    public const int __MaxMidDayDialogues = 1;

    /// <summary>
    /// Night pool whose filtered entries are returned all together, never sampled.
    /// GetPlayableDialogues keeps list order, so position here is the order callers receive them:
    /// if entries 11 and 14 both pass, 11 comes first. Gates mix flags, character presence, day
    /// number, a character state against 40, a relationship against 30 and an activated DLC name.
    /// Several entries pass false as a flag's second argument next to true ones, as 487 pairs
    /// ELOF-QUEST-1 true with ELOF-QUEST-0 false, so that boolean is part of each condition's
    /// meaning.
    /// </summary>
    private static readonly List<DataNightDialogue> _nightMandatoryDialogues = new List<DataNightDialogue>()
    {
        new DataNightDialogue(11, new DataConditionList(new DataCond_DayNumber(1, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(14, new DataConditionList(new DataCond_DayNumber(2, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(87, new DataConditionList(new DataCond_Flag("MISC_FirstRecruit", true))),
        new DataNightDialogue(88, new DataConditionList(new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(134, new DataConditionList(new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(203, new DataConditionList(new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(218, new DataConditionList(new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(117, new DataConditionList(new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(121, new DataConditionList(new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(126, new DataConditionList(new DataCond_CharExist("Knut", true))),
        new DataNightDialogue(130, new DataConditionList(new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(187, new DataConditionList(new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(299, new DataConditionList(new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(176, new DataConditionList(new DataCond_Flag("DIALOGUE_MOIRA-EIRIK-4", true))),
        new DataNightDialogue(736, new DataConditionList(new DataCond_Flag("DIALOGUE_MOIRA-EIRIK-LIE", true))),
        new DataNightDialogue(264, new DataConditionList(new DataCond_Flag("MISC_FreyjaTabletGet", true))),
        new DataNightDialogue(481, new DataConditionList(new DataCond_Flag("GWENDOLEN-QUEST-1", true))),
        new DataNightDialogue(482, new DataConditionList(new DataCond_Flag("EGILL-WITCH", true))),
        new DataNightDialogue(483, new DataConditionList(new DataCond_Flag("EGILL-OBJ-1", true), new DataCond_Flag("EGILL-OBJ-2", true))),
        new DataNightDialogue(484, new DataConditionList(new DataCond_Flag("NJALL-QUEST-1", true))),
        new DataNightDialogue(485, new DataConditionList(new DataCond_Flag("NJALL-INSULT-1", true), new DataCond_Flag("NJALL-INSULT-2", true), new DataCond_Flag("NJALL-INSULT-3", true), new DataCond_Flag("NJALL-INSULT-4", true))),
        new DataNightDialogue(486, new DataConditionList(new DataCond_Flag("GRIM-QUEST-2", true))),
        new DataNightDialogue(487, new DataConditionList(new DataCond_Flag("ELOF-QUEST-1", true), new DataCond_Flag("ELOF-QUEST-0", false ))),
        new DataNightDialogue(488, new DataConditionList(new DataCond_Flag("GWENDOLEN-QUEST-COMPLETE", true), new DataCond_Flag("EGILL-QUEST-COMPLETE", true), new DataCond_Flag("NJALL-QUEST-COMPLETE", true), new DataCond_Flag("GRIM-QUEST-COMPLETE", true))),
        new DataNightDialogue(489, new DataConditionList(new DataCond_Flag("ELOF-QUEST-4", true))),
        new DataNightDialogue(490, new DataConditionList(new DataCond_Flag("ELOF-DEAD", true))),
        new DataNightDialogue(479, new DataConditionList(new DataCond_Flag("FREYJA-QUEST-2", true))),
        new DataNightDialogue(480, new DataConditionList(new DataCond_Flag("FREYJA-QUEST-5", true))),

        new DataNightDialogue(771, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", true), new DataCond_CharExist("Yaghoub", true))),
        
        new DataNightDialogue(83, new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-1", true), new DataCond_Flag("DIALOGUE_Eustache-2", true), new DataCond_Flag("DIALOGUE_Eustache-3", true), new DataCond_Flag("DIALOGUE_Eustache-4", true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(97, new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-6", true), new DataCond_Flag("DIALOGUE_Eustache-7", true), new DataCond_Flag("DIALOGUE_Eustache-8", true), new DataCond_Flag("DIALOGUE_Eustache-9", true), new DataCond_CharExist("Eustache", true))),

        new DataNightDialogue(84, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-1", true), new DataCond_Flag("DIALOGUE_Tomoe-2", true), new DataCond_Flag("DIALOGUE_Tomoe-Kari-1", true), new DataCond_Flag("DIALOGUE_Tomoe-Moira-1", true), new DataCond_CharExist("LadyTomoe", true))),

        new DataNightDialogue(204, new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Blod-1", true), new DataCond_Flag("DIALOGUE_Shanaw-Moira-1", true), new DataCond_Flag("DIALOGUE_Shanaw-Kari-1", true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(205, new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Fam-1", true), new DataCond_Flag("DIALOGUE_Shanaw-Blod-2", true), new DataCond_Flag("DIALOGUE_Shanaw-Blod-3", true), new DataCond_Flag("DIALOGUE_Shanaw-Moira-2", true), new DataCond_Flag("DIALOGUE_Shanaw-Kari-2", true), new DataCond_CharExist("Shanaw", true))),

        new DataNightDialogue(219, new DataConditionList(new DataCond_Flag("DIALOGUE_Angel-Eirik-1", true), new DataCond_Flag("DIALOGUE_Angel-Blod-1", true), new DataCond_Flag("DIALOGUE_Angel-Moira-1", true), new DataCond_Flag("DIALOGUE_Angel-Kari-1", true), new DataCond_CharExist("Angelico", true))),
        
        new DataNightDialogue(181, new DataConditionList(new DataCond_Flag("DIALOGUE_Yag-Moira-1", true), new DataCond_Flag("DIALOGUE_Yag-Blod-1", true), new DataCond_Flag("DIALOGUE_Yag-Kari-1", true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(764, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-KARI-2", true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-2", true), new DataCond_Flag("DIALOGUE_YAGHOUB-BLOD-2", true), new DataCond_Flag("DIALOGUE_YAGHOUB-MOIRA-2", true), new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(182, new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1", true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1", true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(682, new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-BLOD-1", true), new DataCond_Flag("DIALOGUE_KNUT-KARI-1", true), new DataCond_Flag("DIALOGUE_KNUT-MOIRA-1", true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(664, new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-BLOD-1", true), new DataCond_Flag("DIALOGUE_SOLVEIG-MOIRA-1", true), new DataCond_Flag("DIALOGUE_SOLVEIG-KARI-1", true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),

        new DataNightDialogue(188, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-EIRIK-1", true), new DataCond_Flag("DIALOGUE_CISSE-BLODEUWEDD-1", true), new DataCond_Flag("DIALOGUE_CISSE-MOIRA-1", true), new DataCond_Flag("DIALOGUE_CISSE-KARI-1", true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(189, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-EIRIK-2", true), new DataCond_Flag("DIALOGUE_CISSE-BLODEUWEDD-2", true), new DataCond_Flag("DIALOGUE_CISSE-MOIRA-2", true), new DataCond_Flag("DIALOGUE_CISSE-KARI-2", true), new DataCond_CharExist("Cisse", true))),

        new DataNightDialogue(692, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-EIRIK-1", true), new DataCond_Flag("DIALOGUE_GUDRUN-BLOD-1", true), new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-1", true), new DataCond_Flag("DIALOGUE_GUDRUN-KARI-1", true), new DataCond_CharExist("Gudrun", true))),

        // Trial
        new DataNightDialogue(765, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-3", true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(768, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-4", true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(797, new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-7", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(726, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-PROWL-5", true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(727, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-POST-ASS-1", true), new DataCond_CharExist("Angelico", true))),

        // Psychosis
        new DataNightDialogue(163, new DataConditionList(new DataCond_CharState("Eirik", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Eirik", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(164, new DataConditionList(new DataCond_CharState("Kari", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Kari", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(172, new DataConditionList(new DataCond_CharState("Moira", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Moira", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(626, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Parvaneh", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(627, new DataConditionList(new DataCond_CharState("Kari", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Parvaneh", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(628, new DataConditionList(new DataCond_CharState("Moira", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Parvaneh", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(629, new DataConditionList(new DataCond_CharState("Eirik", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Parvaneh", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Parvaneh", true))),

        // Followers
        new DataNightDialogue(135, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_ACTION_ShipWreckScavengeEmpty", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(143, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_MedicalTent", true))),
        new DataNightDialogue(144, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Herbalist", true))),
        new DataNightDialogue(137, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_RestArea", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(147, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Forge", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(139, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Tavern", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(140, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_CookingPot", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(141, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_MeatDryer", true))),
        new DataNightDialogue(138, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_FruitsHarvesting", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(142, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Fishing", true))),
        new DataNightDialogue(146, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Hunting", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(136, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Sawmill", true), new DataCond_Flag("DIALOGUE_GAMESCOM_SKIP", false))),
        new DataNightDialogue(145, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Quarry", true))),
        new DataNightDialogue(148, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Pens", true))),
        new DataNightDialogue(149, new DataConditionList(new DataCond_Flag("CAMP_ENTITY_Crops", true))),

        new DataNightDialogue(772, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", false), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-6", true), new DataCond_CharExist("Yaghoub", true))),

        // Decisions
        new DataNightDialogue(738, new DataConditionList(new DataCond_Flag("DIALOGUE_EIRIK-BASTARD-REVEAL", true))),
        

        // Events
        new DataNightDialogue(705, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-HUNGER-1", true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(706, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-HUNGER-2", true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(707, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-HUNGER-3", true), new DataCond_CharExist("Cisse", true))),

        //Dog Quest
        new DataNightDialogue(812, new DataConditionList(new DataCond_DayNumber( 15, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("CAMP_ENTITY_Dog", true), new DataCond_Flag("DIALOGUE_DOG-2", true))),
        new DataNightDialogue(813, new DataConditionList(new DataCond_DayNumber( 20, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("CAMP_ENTITY_Dog", true), new DataCond_Flag("DIALOGUE_DOG-3", true))),
        new DataNightDialogue(814, new DataConditionList(new DataCond_DayNumber( 25, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("CAMP_ENTITY_Dog", true), new DataCond_Flag("DIALOGUE_DOG-4", true))),

        // Lady Tomoe DLC
        new DataNightDialogue(839, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-3", true), 
            new DataCond_Flag("DIALOGUE_EustacheFollowed", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),

        new DataNightDialogue(918, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-9", true), new DataCond_CharExist("LadyTomoe", true))),
    };

    
    /// <summary>
    /// Random night pool. GetOneNormalDialogueForThisNight filters it and returns a single entry,
    /// so position here does not decide which one comes back. Many entries are gated by a day value
    /// passed with MoreEqual, in steps such as 35, 45 and 55 for 151, 152 and 153, or 50 to 100 in
    /// tens for 740 to 745, each with its own flag. Entry 756 mixes styles: DataCondition.Or over
    /// three DataCondition.Not(DataCondition.Flag(...)) calls sits in one DataConditionList beside
    /// constructor-built conditions, so both styles yield elements that list accepts.
    /// </summary>
    private static readonly List<DataNightDialogue> _nightDialogues = new List<DataNightDialogue>()
    {
        // TEMPS
        new DataNightDialogue(15, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(16, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(17, new DataConditionList(new DataCond_InventoryEntry("Arrows", 4, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(18, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(154, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(156, new DataConditionList(new DataCond_DayNumber(5, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", false))),
        new DataNightDialogue(173, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(175, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(602, new DataConditionList(new DataCond_DayNumber(3, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(151, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(152, new DataConditionList(new DataCond_DayNumber(45, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(153, new DataConditionList(new DataCond_DayNumber(55, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(155, new DataConditionList(new DataCond_DayNumber(25, TPHelpers.E_GenericComparison.MoreEqual, true))),

        new DataNightDialogue(157, new DataConditionList(new DataCond_DayNumber(20, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_MOIRA-EIRIK-1", true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", false))),
        new DataNightDialogue(158, new DataConditionList(new DataCond_DayNumber(25, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_MOIRA-EIRIK-2", true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", false), new DataCond_Flag("DIALOGUE_GUDRUN-JARL-DIED", true))),
        new DataNightDialogue(159, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_MOIRA-EIRIK-3", true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", false))),

        new DataNightDialogue(150, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(174, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(215, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(216, new DataConditionList(new DataCond_DayNumber(45, TPHelpers.E_GenericComparison.MoreEqual, true))),

        new DataNightDialogue(737, new DataConditionList(new DataCond_Flag("DIALOGUE_MOIRA-BLOD-BASTARD", true))),
        new DataNightDialogue(739, new DataConditionList(new DataCond_DayNumber(40, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(740, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-1", true), new DataCond_DayNumber(50, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(741, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-2", true), new DataCond_DayNumber(60, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(742, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-3", true), new DataCond_DayNumber(70, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(743, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-4", true), new DataCond_DayNumber(80, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(744, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-5", true), new DataCond_DayNumber(90, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(745, new DataConditionList(new DataCond_Flag("DIALOGUE_BLOD-EIRIK-6", true), new DataCond_DayNumber(100, TPHelpers.E_GenericComparison.MoreEqual, true))),

        // Eustache
        new DataNightDialogue(85,new DataConditionList(new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(91,new DataConditionList(new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(94,new DataConditionList(new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(95,new DataConditionList(new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(90,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-5",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(92,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-5",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(93,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-7",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(96,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-5",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(98,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-10",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(99,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-10",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(100,new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-10",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(102,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-1",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(746,new DataConditionList(new DataCond_InventoryEntry("Wood", 5, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_Eustache-1",true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(747,new DataConditionList(new DataCond_InventoryEntry("Rope", 5, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-1", true), new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(748,new DataConditionList(new DataCond_InventoryEntry("Fabric", 5, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-2", true), new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(749,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-3", true), new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(751,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-2", true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(752,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-3", true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(753,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-4", true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(756,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-7", true), DataCondition.Or( DataCondition.Not(DataCondition.Flag("Blod-Eustache-rebuff-1")), DataCondition.Not(DataCondition.Flag("Blod-Eustache-rebuff-2")), DataCondition.Not(DataCondition.Flag("Blod-Eustache-rebuff-3"))), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(757,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-8", true), new DataCond_CharExist("Eustache", true))),

        // Tomoe
        new DataNightDialogue(86, new DataConditionList(new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(105, new DataConditionList(new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(104, new DataConditionList(new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(103, new DataConditionList(new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(106, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-1", true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(107, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-2", true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(108, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-3", true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(109, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-4", true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(110,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-1",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(111,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-2",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(112,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-3",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(113,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-4",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(114,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-5",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(115,new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Kari-6",true), new DataCond_CharExist("LadyTomoe", true))),

        // Shanaw
        new DataNightDialogue(206,new DataConditionList(new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(207,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Blod-1",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(208,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Blod-2",true), new DataCond_Flag("CharacterBio_Shanaw_1", true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(209,new DataConditionList(new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(210,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Moira-1",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(211,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Moira-2",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(212,new DataConditionList(new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(213,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-1",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(214,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-2",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(714,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-3",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(715,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-4",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(716,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-5",true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(717,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-6",true), new DataCond_CharExist("Shanaw", true))),

        // Angelico
        new DataNightDialogue(221,new DataConditionList(new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(224,new DataConditionList(new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(226,new DataConditionList(new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(229,new DataConditionList(new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(222,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(225,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(227,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(230,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(719,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2",true), new DataCond_Flag("QUEST_FREYJA-STEP-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(223,new DataConditionList(new DataCond_Flag("DIALOGUE_Angel-Eirik-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(720,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-PROWL-1",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(721,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-PROWL-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(722,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-PROWL-3",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(725,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-ASSASSIN-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(728,new DataConditionList(new DataCond_Flag("DIALOGUE_Angel-Kari-2",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(729,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-KARI-3",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(730,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-KARI-4",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(731,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-MOIRA-4",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(732,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-KARI-5",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(733,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-KARI-6",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(734,new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-KARI-7",true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(735,new DataConditionList(new DataCond_Flag("ANGELICO-KARI-READY",true), new DataCond_Flag("DIALOGUE_ANGELICO-KARI-8",true), new DataCond_CharExist("Angelico", true))),

        // Yaghoub
        new DataNightDialogue(118,new DataConditionList(new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(119,new DataConditionList(new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(120,new DataConditionList(new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(758,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-1",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(760,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-1",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(762,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-1",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(773,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-1",true), new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(759,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-2",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(761,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-2",true), new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(763,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-2",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(774,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-2",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(766,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-3",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(767,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-4",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(769,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-5",true), new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(775,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-MOIRA-3",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(776,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-MOIRA-4",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(777,new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-MOIRA-5",true), new DataCond_CharExist("Yaghoub", true))),

        // Parvaneh
        new DataNightDialogue(123,new DataConditionList(new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(124,new DataConditionList(new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(122,new DataConditionList(new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(778,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(779,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(780,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(781,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(782,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-MOIRA-2", true), new DataCond_CharExist("Parvaneh", true) , new DataCond_CharExist("Yaghoub", true))),

        new DataNightDialogue(784,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-MOIRA-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-BLOD-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-2", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(785,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-MOIRA-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-BLOD-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-2", true), new DataCond_CharExist("Parvaneh", true))),

        new DataNightDialogue(786,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(787,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(788,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(789,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(790,new DataConditionList(new DataCond_Flag("DIALOGUE_Parvaneh-Moira-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Blod-1",true), new DataCond_Flag("DIALOGUE_Parvaneh-Kari-1",true), new DataCond_CharExist("Parvaneh", true))),

        new DataNightDialogue(791,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-MOIRA-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-BLOD-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-2", true), new DataCond_Flag("DIALOGUE_PARVANEH-GAMES-1", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(792,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-2", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(793,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-3", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(794,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-4", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(798,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-8", true), new DataCond_Flag("Eirik-Parva-Sex", true), new DataCond_CharExist("Parvaneh", true))),

        // Knut
        new DataNightDialogue(127,new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(129,new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(128,new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),

        new DataNightDialogue(678,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-FAMILY-1",true), new DataCond_CharExist("Knut", true))),
        new DataNightDialogue(679,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-FAMILY-1",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(680,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-FAMILY-1",true), new DataCond_CharExist("Knut", true))),
        new DataNightDialogue(681,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-FAMILY-1",true), new DataCond_CharExist("Knut", true))),

        new DataNightDialogue(683,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-EIRIK-2",true), new DataCond_CharExist("Knut", true))),
        new DataNightDialogue(684,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-EIRIK-3",true), new DataCond_CharExist("Knut", true))),
        new DataNightDialogue(685,new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-EIRIK-4",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(686,new DataConditionList(new DataCond_Flag("KnutSolveig-together",false), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(687,new DataConditionList(new DataCond_Flag("KnutSolveig-together",false), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),

        // SOLVEIG
        new DataNightDialogue(131,new DataConditionList(new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(132,new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(133,new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),

        new DataNightDialogue(665,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-FAMILY-1",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(666,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-FAMILY-1",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(667,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-BLOD-2",true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(668,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-FAMILY-1",true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(669,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-KARI-2",true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(670,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-BLOD-3",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(671,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-BLOD-4",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(672,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-FAMILY-2",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(673,new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-BLOD-5",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(674,new DataConditionList(new DataCond_Flag("MOIRA-SLAPPED",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(675,new DataConditionList(new DataCond_Flag("SOLVEIG-KNIFE",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(676,new DataConditionList(new DataCond_Flag("SOLVEIG-SUPPORT",true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true))),
        new DataNightDialogue(677,new DataConditionList(new DataCond_Flag("KNUT-KILLED",true), new DataCond_CharExist("Solveig", true))),
        
        // CISSE
        new DataNightDialogue(190,new DataConditionList(new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(191,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-EIRIK-1",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(192,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-EIRIK-2",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(193,new DataConditionList(new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(194,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-BLODEUWEDD-1",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(195,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-BLODEUWEDD-2",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(196,new DataConditionList(new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(197,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-1",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(198,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-2",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(199,new DataConditionList(new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(200,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-KARI-1",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(201,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-KARI-2",true), new DataCond_CharExist("Cisse", true))),

        new DataNightDialogue(704,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-FAMILY-2",true), new DataCond_CharExist("Cisse", true))),

        new DataNightDialogue(708,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-3",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(709,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-4",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(710,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-5",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(711,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-6",true), new DataCond_CharExist("Cisse", true))),
        new DataNightDialogue(712,new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-7",true), new DataCond_CharExist("Cisse", true))),

        //GUDRUN
        new DataNightDialogue(688, new DataConditionList(new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(689, new DataConditionList(new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(690, new DataConditionList(new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(691, new DataConditionList(new DataCond_CharExist("Gudrun", true))),

        new DataNightDialogue(693, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-FAMILY-2",true),  new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(694, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-FAMILY-2",true),  new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(695, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-FAMILY-2",true),  new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(696, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-FAMILY-2",true),  new DataCond_CharExist("Gudrun", true))),

        new DataNightDialogue(697, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-BLOD-2",true),     new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(698, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-2",true),    new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(699, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-3",true),    new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(700, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-4",true),    new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(701, new DataConditionList(new DataCond_Flag("GUDRUN-NECROPANTS",true),          new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(702, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-5",true),    new DataCond_CharExist("Gudrun", true))),
        new DataNightDialogue(703, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-MOIRA-6",true),    new DataCond_CharExist("Gudrun", true))),

        // Lady Tomoe DLC
        new DataNightDialogue(829, new DataConditionList(new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(830, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-SHANAW-1", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(831, new DataConditionList(new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(832, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-3", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(833, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-3", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(834, new DataConditionList(new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(835, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EUSTACHE-1", true), new DataCond_Flag("DIALOGUE_Eustache-10", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(836, new DataConditionList(new DataCond_Flag("DIALOGUE_Eustache-3", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(837, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-1", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(838, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-FOUND", false), new DataCond_Flag("DIALOGUE_EUSTACHE-STEAL-2", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(841, new DataConditionList(new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(842, new DataConditionList(new DataCond_Flag("DIALOGUE_Angel-Kari-2", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(843, new DataConditionList(new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(844, new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EUSTACHE-1", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(848, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(849, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(850, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(851, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(852, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(853, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(854, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(855, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(856, new DataConditionList(new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(857, new DataConditionList(new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(858, new DataConditionList(new DataCond_Flag("DIALOGUE_SHANAW-PARVANEH-1", true), new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(859, new DataConditionList(new DataCond_Flag("DIALOGUE_SHANAW-PARVANEH-2", true), new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(860, new DataConditionList(new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(861, new DataConditionList(new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(862, new DataConditionList(new DataCond_CharExist("Solveig", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(863, new DataConditionList(new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(864, new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(865, new DataConditionList(new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(866, new DataConditionList(new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(867, new DataConditionList(new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(868, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-MOIRA-2", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(869, new DataConditionList(new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(870, new DataConditionList(new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(871, new DataConditionList(new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(872, new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-FAMILY-1", true), new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(873, new DataConditionList(new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(874, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-FAMILY-1", true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(875, new DataConditionList(new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(876, new DataConditionList(new DataCond_Flag("DIALOGUE_Angel-Kari-2", true), new DataCond_CharExist("Shanaw", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(877, new DataConditionList(new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(878, new DataConditionList(new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(879, new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(880, new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-ANGELICO-1", true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(881, new DataConditionList(new DataCond_CharExist("Knut", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(882, new DataConditionList(new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(883, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-SOLVEIG-1", true), new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(884, new DataConditionList(new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(885, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-SOLVEIG-1", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(886, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-SOLVEIG-2", true), new DataCond_Flag("KnutSolveig-together", false), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(887, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-SOLVEIG-3", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(888, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-SOLVEIG-4", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Solveig", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(889, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(890, new DataConditionList(new DataCond_Flag("DIALOGUE_TOMOE-YAGHOUB-1", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(891, new DataConditionList(new DataCond_Flag("DIALOGUE_TOMOE-YAGHOUB-2", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(892, new DataConditionList(new DataCond_Flag("DIALOGUE_TOMOE-YAGHOUB-3", true), new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(893, new DataConditionList(new DataCond_CharExist("LadyTomoe", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(894, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-FAMILY-2", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(895, new DataConditionList(new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(896, new DataConditionList(new DataCond_Flag("DIALOGUE_Yag-Moira-1", true), new DataCond_Flag("DIALOGUE_CISSE-MOIRA-1", true), new DataCond_CharExist("Yaghoub", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(897, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-KNUT-1", true), new DataCond_CharExist("Gudrun", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(898, new DataConditionList(new DataCond_Flag("DIALOGUE_SHANAW-GUDRUN-1", true), new DataCond_CharExist("Gudrun", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(899, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-SHANAW-1", true), new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(900, new DataConditionList(new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(901, new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-ANGELICO-2", true), new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(902, new DataConditionList(new DataCond_Flag("DIALOGUE_ANGELICO-SHANAW-2", true), new DataCond_CharExist("Angelico", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(903, new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-ANGELICO-1", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Angelico", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(904, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-CISSE-1", true), new DataCond_CharExist("Gudrun", true), new DataCond_CharExist("Cisse", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(905, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-KNUT-1", true), new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-2", true), new DataCond_CharExist("Knut", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(906, new DataConditionList(new DataCond_Flag("DIALOGUE_SOLVEIG-GUDRUN-1", true), new DataCond_CharExist("Solveig", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(907, new DataConditionList(new DataCond_Flag("DIALOGUE_GUDRUN-PARVANEH-1", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(908, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-HUNGER-1", true), new DataCond_Flag("DIALOGUE_CISSE-HUNGER-4", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(909, new DataConditionList(new DataCond_Flag("DIALOGUE_SHANAW-SOLVEIG-1", true), new DataCond_CharExist("Solveig", true), new DataCond_CharExist("Shanaw", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(910, new DataConditionList(new DataCond_Flag("DIALOGUE_CISSE-KNUT-1", true), new DataCond_CharExist("Cisse", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(911, new DataConditionList(new DataCond_Flag("DIALOGUE_KNUT-SOLVEIG-2", true), new DataCond_CharExist("Solveig", true), new DataCond_CharExist("Knut", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(912, new DataConditionList(new DataCond_Flag("CharacterBio_Parvaneh_3", true), new DataCond_CharExist("Parvaneh", true), new DataCond_CharExist("Yaghoub", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(913, new DataConditionList(new DataCond_Flag("FREYJA-QUEST-2", true), new DataCond_CharExist("Gudrun", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),

        // Tomoe Dialogue
        new DataNightDialogue(914, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-5",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(916, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-7",true), new DataCond_CharExist("LadyTomoe", true))),

        // Liar Yaghoub
        new DataNightDialogue(919, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-6",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(920, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-7",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(921, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-8",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(922, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-9",true), new DataCond_CharExist("Yaghoub", true))),
        new DataNightDialogue(923, new DataConditionList(new DataCond_Flag("DIALOGUE_YAGHOUB-EIRIK-10",true), new DataCond_CharExist("Yaghoub", true))),
    };

    /// <summary>
    /// Mid-day pool returned whole by GetMandatoryDialoguesForThisMidDay. It reuses
    /// DataNightDialogue, the same entry type as the night tables, so the save and reset methods
    /// treat it like them. Ids are not in numeric order, so position, not id, decides return order.
    /// The run from 585 to 809 pairs a rising day value with ELOF-DEAD false: 14, then up by 7 to
    /// 140 for 803, then 150 to 200 in tens for 804 to 809. Adding a step means choosing both its
    /// day value and its slot.
    /// </summary>
    private static readonly List<DataNightDialogue> _midDayMandatoryDialogues = new List<DataNightDialogue>()
    {
        new DataNightDialogue(12,new DataConditionList(new DataCond_DayNumber(2, TPHelpers.E_GenericComparison.Equal, true))), 
        new DataNightDialogue(82,new DataConditionList(new DataCond_DayNumber(2, TPHelpers.E_GenericComparison.Equal, true))), 
        new DataNightDialogue(13,new DataConditionList(new DataCond_DayNumber(2, TPHelpers.E_GenericComparison.Equal, true))), 
        new DataNightDialogue(89,new DataConditionList(new DataCond_DayNumber(7, TPHelpers.E_GenericComparison.MoreEqual, true))),

        new DataNightDialogue(585, new DataConditionList(new DataCond_DayNumber(14, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(517, new DataConditionList(new DataCond_DayNumber(21, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(527, new DataConditionList(new DataCond_DayNumber(28, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(544, new DataConditionList(new DataCond_DayNumber(35, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(554, new DataConditionList(new DataCond_DayNumber(42, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(570, new DataConditionList(new DataCond_DayNumber(49, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(576, new DataConditionList(new DataCond_DayNumber(56, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),   
        new DataNightDialogue(586, new DataConditionList(new DataCond_DayNumber(63, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(587, new DataConditionList(new DataCond_DayNumber(70, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(588, new DataConditionList(new DataCond_DayNumber(77, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(589, new DataConditionList(new DataCond_DayNumber(84, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(590, new DataConditionList(new DataCond_DayNumber(91, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(591, new DataConditionList(new DataCond_DayNumber(98, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),     
        new DataNightDialogue(220, new DataConditionList(new DataCond_DayNumber(105, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(228, new DataConditionList(new DataCond_DayNumber(112, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(399, new DataConditionList(new DataCond_DayNumber(119, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(801, new DataConditionList(new DataCond_DayNumber(126, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(802, new DataConditionList(new DataCond_DayNumber(133, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(803, new DataConditionList(new DataCond_DayNumber(140, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(804, new DataConditionList(new DataCond_DayNumber(150, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(805, new DataConditionList(new DataCond_DayNumber(160, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(806, new DataConditionList(new DataCond_DayNumber(170, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(807, new DataConditionList(new DataCond_DayNumber(180, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(808, new DataConditionList(new DataCond_DayNumber(190, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        new DataNightDialogue(809, new DataConditionList(new DataCond_DayNumber(200, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),    
        
        // DOG
        new DataNightDialogue(810, new DataConditionList(new DataCond_DayNumber(5, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DlcActivated("DLC_01_Dog", true))),

        // Lady Tomoe DLC
        new DataNightDialogue(915, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-6",true), new DataCond_CharExist("LadyTomoe", true))),
        new DataNightDialogue(917, new DataConditionList(new DataCond_Flag("DIALOGUE_Tomoe-Moira-8",true), new DataCond_CharExist("LadyTomoe", true))),

        new DataNightDialogue(713, new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Secret", true), new DataCond_CharExist("Shanaw", true))),
        new DataNightDialogue(723, new DataConditionList(new DataCond_Flag("ANGELICO-KILL-READY", true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(724, new DataConditionList(new DataCond_Flag("ANGELICO-KILL-READY", true), new DataCond_CharExist("Angelico", true))),
        new DataNightDialogue(755, new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-6", true), new DataCond_CharExist("Eustache", true))),
        new DataNightDialogue(795, new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-5", true), new DataCond_CharExist("Parvaneh", true))),
        new DataNightDialogue(770, new DataConditionList(new DataCond_Flag("EIRIK-TRIAL-1", true),  new DataCond_Flag("EIRIK-TRIAL-2", true),  new DataCond_Flag("EIRIK-TRIAL-3", true), new DataCond_CharExist("Yaghoub", true))),

        // Dlc Tomoe
        new DataNightDialogue(840, new DataConditionList(new DataCond_Flag("DIALOGUE_TomoeFoundEustache", true), new DataCond_CharExist("LadyTomoe", true), new DataCond_DlcActivated("DLC_03_SideStories", true)))
    };

    // PLUS RANGÉ ALPHA PAR ID
    private static readonly List<DataNightDialogue> _midDayDialogues = new List<DataNightDialogue>
    {
        // Dog
        new DataNightDialogue(811, new DataConditionList(new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_InventoryEntry("Bones", 1, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("CAMP_ENTITY_Dog", true), new DataCond_Flag("DIALOGUE_DOG-1", true))),

        // Eustache
        new DataNightDialogue(754,new DataConditionList(new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-5", true), new DataCond_CharExist("Eustache", true))),

        //Parvaneh
        new DataNightDialogue(796,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-6", true), new DataCond_CharExist("Parvaneh", true))),

        // Shanaw
        new DataNightDialogue(718,new DataConditionList(new DataCond_Flag("DIALOGUE_Shanaw-Kari-7",true), new DataCond_CharExist("Shanaw", true))),

        // Parvaneh
        new DataNightDialogue(783,new DataConditionList(new DataCond_Flag("DIALOGUE_PARVANEH-BLOD-2", true), new DataCond_CharExist("Parvaneh", true))),

        // PSYCHOSIS FULLNESS
        new DataNightDialogue(160, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Blodeuwedd", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(161, new DataConditionList(new DataCond_CharState("Kari", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Kari", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(162, new DataConditionList(new DataCond_CharState("Moira", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Moira", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(166, new DataConditionList(new DataCond_CharState("Eirik", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Eirik", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(167, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Blodeuwedd", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(168, new DataConditionList(new DataCond_CharState("Moira", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Moira", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(169, new DataConditionList(new DataCond_CharState("Eirik", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Eirik", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(170, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Blodeuwedd", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        new DataNightDialogue(171, new DataConditionList(new DataCond_CharState("Kari", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Kari", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_DayNumber(10, TPHelpers.E_GenericComparison.Equal, true))),
        
        new DataNightDialogue(603, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Eustache", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Eustache", true) )),
        new DataNightDialogue(604, new DataConditionList(new DataCond_CharState("Kari", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Eustache", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Eustache", true) )),
        new DataNightDialogue(605, new DataConditionList(new DataCond_CharState("Moira", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Eustache", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Eustache", true) )),
        new DataNightDialogue(606, new DataConditionList(new DataCond_CharState("Eirik", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Eustache", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Eustache", true) )),

        new DataNightDialogue(607, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "LadyTomoe", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("LadyTomoe", true) )),
        new DataNightDialogue(608, new DataConditionList(new DataCond_CharState("Kari", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "LadyTomoe", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("LadyTomoe", true) )),
        new DataNightDialogue(609, new DataConditionList(new DataCond_CharState("Moira", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "LadyTomoe", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("LadyTomoe", true) )),

        new DataNightDialogue(610, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Angelico", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Angelico", true) )),
        new DataNightDialogue(611, new DataConditionList(new DataCond_CharState("Kari", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Angelico", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Angelico", true) )),
        new DataNightDialogue(612, new DataConditionList(new DataCond_CharState("Moira", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Angelico", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Angelico", true) )),
        new DataNightDialogue(613, new DataConditionList(new DataCond_CharState("Eirik", "Fatigue", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Angelico", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Angelico", true) )),

        new DataNightDialogue(614, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Cisse", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Cisse", true) )),
        new DataNightDialogue(615, new DataConditionList(new DataCond_CharState("Kari", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Cisse", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Cisse", true) )),
        new DataNightDialogue(616, new DataConditionList(new DataCond_CharState("Moira", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Cisse", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Cisse", true) )),
        new DataNightDialogue(617, new DataConditionList(new DataCond_CharState("Eirik", "Depression", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Cisse", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Cisse", true) )),

        new DataNightDialogue(618, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Gudrun", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Gudrun", true) )),
        new DataNightDialogue(619, new DataConditionList(new DataCond_CharState("Kari", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Gudrun", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Gudrun", true) )),
        new DataNightDialogue(620, new DataConditionList(new DataCond_CharState("Moira", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Gudrun", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Gudrun", true) )),
        new DataNightDialogue(621, new DataConditionList(new DataCond_CharState("Eirik", "Sickness", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Gudrun", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Gudrun", true) )),

        new DataNightDialogue(622, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Yaghoub", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Yaghoub", true) )),
        new DataNightDialogue(623, new DataConditionList(new DataCond_CharState("Kari", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Yaghoub", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Yaghoub", true) )),
        new DataNightDialogue(624, new DataConditionList(new DataCond_CharState("Moira", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Yaghoub", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Yaghoub", true) )),
        new DataNightDialogue(625, new DataConditionList(new DataCond_CharState("Eirik", "Injury", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Yaghoub", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Yaghoub", true) )),

        new DataNightDialogue(630, new DataConditionList(new DataCond_CharState("Blodeuwedd", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Blodeuwedd", "Solveig", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Solveig", true) )),
        new DataNightDialogue(631, new DataConditionList(new DataCond_CharState("Eirik", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Eirik", "Solveig", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Solveig", true) )),
        new DataNightDialogue(632, new DataConditionList(new DataCond_CharState("Moira", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Moira", "Solveig", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Solveig", true) )),
        new DataNightDialogue(633, new DataConditionList(new DataCond_CharState("Kari", "Hunger", 40, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharsRelationship("Kari", "Solveig", 30, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_CharExist("Solveig", true) )),

        // Lady Tomoe DLC
        new DataNightDialogue(845, new DataConditionList(new DataCond_Flag("ROMANCE-EIRIK-PARVANEH", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(846, new DataConditionList(new DataCond_Flag("ROMANCE-BLOD-EUSTACHE", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
        new DataNightDialogue(847, new DataConditionList(new DataCond_Flag("NO-ROMANCE-BLOD-EUSTACHE", true), new DataCond_Flag("NO-ROMANCE-EIRIK-PARVANEH", true), new DataCond_Flag("DIALOGUE_EUSTACHE-NEW-BLOD-9", true), new DataCond_Flag("DIALOGUE_PARVANEH-EIRIK-8", true), new DataCond_CharExist("Eustache", true), new DataCond_CharExist("Parvaneh", true), new DataCond_DlcActivated("DLC_03_SideStories", true))),
    };

    /// <summary>
    /// Animosity pool returned whole by GetAnimosityDialogues. Ids 592 to 601 run in step with
    /// DataCond_Animosity values 10 to 100 in tens, and list order follows that, so if the first
    /// four pass the caller receives 592, 593, 594 and 595 in that order. Entries 592, 598 and 600
    /// also carry ELOF-DEAD false, so they can drop out of the result while their neighbours stay
    /// in, for example a result of 593 to 597 with 592 missing.
    /// </summary>
    private static readonly List<DataNightDialogue> _animosityDialogues = new List<DataNightDialogue>
    {
        new DataNightDialogue(592, new DataConditionList(new DataCond_Animosity(10, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),
        new DataNightDialogue(593, new DataConditionList(new DataCond_Animosity(20, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(594, new DataConditionList(new DataCond_Animosity(30, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(595, new DataConditionList(new DataCond_Animosity(40, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(596, new DataConditionList(new DataCond_Animosity(50, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(597, new DataConditionList(new DataCond_Animosity(60, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(598, new DataConditionList(new DataCond_Animosity(70, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),
        new DataNightDialogue(599, new DataConditionList(new DataCond_Animosity(80, TPHelpers.E_GenericComparison.MoreEqual, true))),
        new DataNightDialogue(600, new DataConditionList(new DataCond_Animosity(90, TPHelpers.E_GenericComparison.MoreEqual, true), new DataCond_Flag("ELOF-DEAD", false))),
        new DataNightDialogue(601, new DataConditionList(new DataCond_Animosity(100, TPHelpers.E_GenericComparison.MoreEqual, true)))
    };

    /// <summary>
    /// Maps an E_DialogueType to one of the five static tables and returns the table itself, not a
    /// copy. Anything that modified the list returned here would change the shared pool for every
    /// later call and for saving. Within this class only GetPlayableDialogues reads the result, and
    /// it copies the passing entries into a new list before anything leaves the class.
    /// </summary>
    private static List<DataNightDialogue> GetDialogues(DataNightDialogues.E_DialogueType type)
    {
        // Each case returns at once, so no case falls through into another table's code; only the
        // last two labels share one return statement, which is how the night pool also serves as
        // the fallback.
        switch (type)
        {
            // Animosity is the only table whose entries use DataCond_Animosity, so this case alone
            // reaches those rising thresholds, and GetAnimosityDialogues is the only public getter
            // that asks for it.
            case DataNightDialogues.E_DialogueType.Animosity:
                return _animosityDialogues;
            // Night mandatory table, reached through GetMandatoryDialoguesForThisNight, which
            // returns every passing entry rather than picking one, so adding an entry here adds it
            // to the list the caller gets back.
            case DataNightDialogues.E_DialogueType.NightMandatory:
                return _nightMandatoryDialogues;
            // Mid-day mandatory table, reached through GetMandatoryDialoguesForThisMidDay; like
            // the night mandatory table, it is returned whole after filtering, in initializer
            // order.
            case DataNightDialogues.E_DialogueType.MidDayMandatory:
                return _midDayMandatoryDialogues;
            // Mid-day random table: a dog entry, several single-character follow-ups, a large
            // block gated by a CharState value of 40 together with a relationship value of 30, and
            // three DLC entries at the end. GetOneNormalDialogueForThisMidDay returns one of its
            // passing entries, so order inside that table does not affect which one is chosen.
            case DataNightDialogues.E_DialogueType.MidDay:
                return _midDayDialogues;
            case DataNightDialogues.E_DialogueType.Night:
            // Night and default share this return, so any other E_DialogueType value, including an
            // integer cast to the enum that names no member, yields the night random pool instead
            // of throwing. A new enum member without its own case would therefore silently read
            // night entries.
            default:
                return _nightDialogues;
        }   
    }

    /// <summary>
    /// Evaluates every entry of the chosen table and returns a new list of those whose CanBePlayed
    /// is true. Each call re-runs every entry's test, so two calls can give different results when
    /// game state changes in between. The returned list is fresh, so callers may reorder or trim it
    /// without touching the static table, but the entries in it are the same shared objects the
    /// table holds.
    /// </summary>
    private static List<DataNightDialogue> GetPlayableDialogues(DataNightDialogues.E_DialogueType type)
    {
        // Gets the shared table itself; for every enum value, listed or not, GetDialogues answers
        // with one of the five initialised lists, and this method only reads from it.
        List<DataNightDialogue> dataNightDialogues = GetDialogues(type);

        // A null table ends the call with null rather than an empty list; each public getter tests
        // for null before reading Count, so it returns null in this case as well, the same answer
        // as for an empty result.
        if (dataNightDialogues == null) { return null; }

        // Built fresh on each call, so nothing from an earlier filtering run is reused and the
        // result never aliases the static table, even when every entry passes.
        List<DataNightDialogue> playableDialogues = new List<DataNightDialogue>();
        // Walks by index from the first entry to the last, which is why the mandatory and
        // animosity results keep the exact order written in the initializers above.
        for (int i = 0; i < dataNightDialogues.Count; i++)
        {
            // A null slot is skipped instead of dereferenced, so one missing entry cannot throw
            // and abort filtering for the rest of the table.
            if (dataNightDialogues[i] == null) { continue; }
            // CanBePlayed is the only test applied; this method adds no check of its own, so
            // whatever makes an entry playable or not is decided inside DataNightDialogue and the
            // conditions it was built with.
            if (dataNightDialogues[i].CanBePlayed())
            {
                // Appended in the order met, so the result is a subsequence of the table. In the
                // night mandatory table, if only 14, 88 and 918 pass, the result is exactly [14,
                // 88, 918], since 14 sits before 88 and 918 is the last entry.
                playableDialogues.Add(dataNightDialogues[i]);
            }
        }
        // May be empty but is never null at this point; turning an empty result into null is left
        // to the public getters below.
        return playableDialogues;
    }

    // PUBLIC METHODS

    public static List<DataNightDialogue> GetMandatoryDialoguesForThisNight()
    {
        // Filters the night mandatory table; every passing entry is kept and handed back, not one
        // chosen from them.
        List<DataNightDialogue> dialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.NightMandatory);
        // Both a null table and an empty filtered list fall through to the final null, so callers
        // see only two outcomes: null for nothing to play, or a list with at least one entry.
        if (dialogues != null && dialogues.Count > 0)
        {
            // The list handed back is the fresh copy from GetPlayableDialogues, so the caller owns
            // it and may change it freely; its entries are still the shared static objects.
            return dialogues;
        }
        // Null, not an empty list, signals that no night mandatory entry passed; a caller that
        // loops over the result without checking for null throws a NullReferenceException on such
        // a night.
        return null;
    }

    /// <summary>
    /// Returns one random playable entry from the night random pool, or null if none passes. Every
    /// call re-filters the whole pool first, so two calls in a row can return the same entry unless
    /// something between them makes it stop passing CanBePlayed.
    /// </summary>
    public static DataNightDialogue GetOneNormalDialogueForThisNight()
    {
        // Filtering happens before the random pick, so the choice below is made only among entries
        // whose tests pass at this moment, never from the full table.
        List<DataNightDialogue> dialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.Night);
        // The Count check keeps RandomElement from being called on an empty list; with zero
        // passing entries the method skips the pick and returns null.
        if (dialogues != null && dialogues.Count > 0)
        {
            // RandomElement picks one entry out of the filtered list. The ids and the order of the
            // table play no part in which entry is picked, so reordering the night table does not
            // change the outcome.
            return dialogues.RandomElement();
        }
        // Null here means the night random pool had no playable entry, the same signal the
        // mandatory getters use for an empty result.
        return null;
    }
    
    /// <summary>
    /// Returns every playable mid-day mandatory entry, in the order they sit in that table, or null
    /// when none passes; the whole filtered list is returned rather than one entry.
    /// </summary>
    public static List<DataNightDialogue> GetMandatoryDialoguesForThisMidDay()
    {
        // Filters the mid-day mandatory table; each passing entry is kept as a separate item, so
        // two entries whose tests pass together both come back in one call.
        List<DataNightDialogue> dialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.MidDayMandatory);
        // Same contract as the night mandatory getter: a null table and an empty filtered list
        // both end in null, and anything returned has at least one entry.
        if (dialogues != null && dialogues.Count > 0)
        {
            // Fresh, caller-owned list; removing an entry from it leaves the static table and its
            // later results untouched.
            return dialogues;
        }
        // Null tells the caller that no mid-day mandatory entry is playable right now; a later
        // call can return a list once state changes.
        return null;
    }

    /// <summary>
    /// Returns one random playable entry from the mid-day random pool, the counterpart of
    /// GetOneNormalDialogueForThisNight, or null if none passes. Like that method, it re-filters
    /// the whole table on every call.
    /// </summary>
    public static DataNightDialogue GetOneNormalDialogueForThisMidDay()
    {
        // Filters the whole mid-day random table on each call, so the choice below sees only
        // entries that pass at this moment.
        List<DataNightDialogue> dialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.MidDay);
        // Guards RandomElement against an empty list; zero passing entries skips the pick and
        // leads to null.
        if (dialogues != null && dialogues.Count > 0)
        {
            // Picks one of the passing mid-day entries: if only 754 and 796 pass, the result is
            // one of those two and no other entry can come back.
            return dialogues.RandomElement();
        }
        // Null when the mid-day random pool has nothing playable, matching the night random
        // getter.
        return null;
    }

    /// <summary>
    /// Returns every playable animosity entry, in table order, or null when none passes; unlike the
    /// night and mid-day random pools, no single entry is chosen here.
    /// </summary>
    public static List<DataNightDialogue> GetAnimosityDialogues()
    {
        // Filters the animosity table; because its entries are written in rising threshold order,
        // any result keeps that rising order, with 592 first and 601 last.
        List<DataNightDialogue> dialogues = GetPlayableDialogues(DataNightDialogues.E_DialogueType.Animosity);
        // An empty filtered list becomes null here, so the caller never receives a list of length
        // zero.
        if (dialogues != null && dialogues.Count > 0)
        {
            // Caller-owned list holding the shared entries; changing the list does not touch the
            // table.
            return dialogues;
        }
        // Null when no animosity entry passes, e.g. when every threshold fails or the three
        // entries flagged on ELOF-DEAD are the only ones left and also fail.
        return null;
    }

    /// <summary>
    /// Builds the set of ids, across all five tables, whose entry has _CanBeTriggered false;
    /// ResetDialogues takes a set of that form back. The field is read directly and CanBePlayed is
    /// never called, so membership depends on trigger state alone, not on whether an entry's
    /// conditions pass now.
    /// </summary>
    public static HashSet<int> GetAlreadyPlayedDialoguesIds()
    {
        // A HashSet stores any id found in two entries only once and gives ResetDialogues
        // constant-time lookups when it checks each id against the set.
        HashSet<int> loadData = new HashSet<int>();

        // NIGHT
        for (int i = 0; i < _nightDialogues.Count; i++)
        {
            // Entries with _CanBeTriggered false are collected and triggerable ones are left out,
            // so if every entry is still triggerable the result is an empty set, not null.
            if (!_nightDialogues[i]._CanBeTriggered)
            {
                // Only the id is stored, not the table it came from, so on reset the id alone has
                // to find the entry again in whichever table holds it.
                loadData.Add(_nightDialogues[i]._Id);
            }
        }
        // Night mandatory table, tested the same way; its ids join the same set as the night
        // random table's.
        for (int i = 0; i < _nightMandatoryDialogues.Count; i++)
        {
            // A false _CanBeTriggered is what marks the id for saving, exactly as in the loop
            // above.
            if (!_nightMandatoryDialogues[i]._CanBeTriggered)
            {
                // If entry 11 in this table is no longer triggerable, 11 enters the set, and
                // ResetDialogues later passes false for it.
                loadData.Add(_nightMandatoryDialogues[i]._Id);
            }
        }

        // MIDDAY
        for (int i = 0; i < _midDayDialogues.Count; i++)
        {
            // Mid-day random table, same test, same shared set.
            if (!_midDayDialogues[i]._CanBeTriggered)
            {
                // Mid-day ids share the set with night ids, which works because lookups go by id
                // alone; an id used in two tables would be saved and restored as one.
                loadData.Add(_midDayDialogues[i]._Id);
            }
        }
        // Mid-day mandatory table, read the same way as the others.
        for (int i = 0; i < _midDayMandatoryDialogues.Count; i++)
        {
            if (!_midDayMandatoryDialogues[i]._CanBeTriggered)
            {   
                // If entry 585 is no longer triggerable, 585 is saved here and comes back as false
                // on reset.
                loadData.Add(_midDayMandatoryDialogues[i]._Id);
            }
        }

        // ANIMOSITY
        for (int i = 0; i < _animosityDialogues.Count; i++)
        {
            // Animosity table, the last of the five; the order of these loops makes no difference,
            // because a set has no order.
            if (!_animosityDialogues[i]._CanBeTriggered)
            {
                // If animosity entry 592 is no longer triggerable, 592 joins the set beside any
                // night or mid-day ids.
                loadData.Add(_animosityDialogues[i]._Id);
            }
        }

        // Holds every non-triggerable id across the five tables: {11, 592} when only entries 11
        // and 592 are marked, or an empty set when none are.
        return loadData;
    }

    /// <summary>
    /// Rewrites the trigger state of every entry in all five tables from a set of ids in the form
    /// GetAlreadyPlayedDialoguesIds produces. It overwrites rather than merges: an entry whose id
    /// is absent gets true even if it was false before the call. A null set counts as an empty one,
    /// so every entry gets true.
    /// </summary>
    public static void ResetDialogues(HashSet<int> loadedData)
    {
        // Walks the night random table first; each entry's new state depends only on its own id,
        // so the order of these five loops has no effect on the result.
        for (int i = 0; i < _nightDialogues.Count; i++)
        {
            // Null slots are skipped, so a null entry is neither reset nor dereferenced.
            if (_nightDialogues[i] != null)
            {
                // The argument is true when loadedData is null or lacks this id, and false
                // otherwise. With loadedData {11, 592}, night entry 15 gets true. This passes
                // false for exactly the ids GetAlreadyPlayedDialoguesIds collected for having
                // _CanBeTriggered false.
                _nightDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_nightDialogues[i]._Id));
            }
        }
        // Night mandatory table, handled like the night random table.
        for (int i = 0; i < _nightMandatoryDialogues.Count; i++)
        {
            // Skips null slots in this table as well.
            if (_nightMandatoryDialogues[i] != null)
            {
                // With loadedData {11}, entry 11 gets false and entry 14 gets true, whatever 14's
                // state was before this call.
                _nightMandatoryDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_nightMandatoryDialogues[i]._Id));
            }
        }
        // Mid-day random table.
        for (int i = 0; i < _midDayDialogues.Count; i++)
        {
            // Skips null slots here too.
            if (_midDayDialogues[i] != null)
            {
                // With a null loadedData, every entry here, 754 and 796 among them, gets true.
                _midDayDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_midDayDialogues[i]._Id));
            }
        }
        // Mid-day mandatory table.
        for (int i = 0; i < _midDayMandatoryDialogues.Count; i++)
        {
            // Null slots are skipped as in the loops above.
            if (_midDayMandatoryDialogues[i] != null)
            {
                // With loadedData {585, 517}, entry 527 gets true and so is treated like an entry
                // that was never saved.
                _midDayMandatoryDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_midDayMandatoryDialogues[i]._Id));
            }
        }
        // Animosity table, the last of the five.
        for (int i = 0; i < _animosityDialogues.Count; i++)
        {
            // Skips null slots, matching the other loops.
            if (_animosityDialogues[i] != null)
            {
                // After this loop, every non-null entry in all five tables has had
                // ResetCanBeTriggered called exactly once, so no state from before the call
                // survives except through loadedData.
                _animosityDialogues[i].ResetCanBeTriggered(loadedData == null || !loadedData.Contains(_animosityDialogues[i]._Id));
            }
        }
    }
}
