/*
 * Maps dialogue ids to the conditions that gate them, through one static dictionary filled in once
 * by a collection initializer. Every entry is built from DataCond_* objects of the project's own
 * condition types. These test flags, inventory counts, water and tribute quantities, day number,
 * fire intensity, free character slots, and character existence, skill, relationship and opinion.
 * DataCondition.Or folds an array of conditions into one entry of a list. The dictionary lives for
 * the whole run of the program, so GetConditionList hands every caller the same stored objects
 * rather than fresh ones.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state: the dictionary and the lookup are both static, so creating an instance
/// gives access to nothing extra. Adding a dialogue gate means adding a key and its
/// DataConditionList to the initializer below. No other registration step appears here.
/// </summary>
public class DataDialogueConditions
{
    /// <summary>
    /// Fetches the condition list for one dialogue id. The match is exact and case-sensitive,
    /// because the dictionary is built with the default string comparer. For example,
    /// "DIALOGUE_RECRUIT-2" finds the entry holding DataCond_AvailableCharSlots(2, MoreEqual),
    /// while "dialogue_recruit-2" finds nothing. A miss does not throw. The caller receives
    /// default(DataConditionList), so callers must handle that case before they evaluate anything.
    /// A null id is not allowed: Dictionary.TryGetValue throws ArgumentNullException for a null
    /// key.
    /// </summary>
    public static DataConditionList GetConditionList(string id)
    {
        // Left unassigned on purpose. TryGetValue always writes to its out parameter, so the
        // variable is definitely assigned before the return.
        DataConditionList cond;
        // The bool result is ignored. On a hit, cond is the stored list itself, and no copy is
        // made if DataConditionList is a reference type. On a miss, TryGetValue sets cond to
        // default(DataConditionList). A single TryGetValue does one hash lookup and never throws
        // for an absent key, whereas the indexer would throw KeyNotFoundException.
        _conditions.TryGetValue(id, out cond);
        // Returns either the shared stored list or the default value. Any change a caller makes to
        // a returned list's state shows up for every later lookup of the same id.
        return cond;
    }

    /// <summary>
    /// Static field initializer, run during type initialization before any static member is first
    /// used. Declaring it after GetConditionList is therefore harmless. The braces call
    /// Dictionary.Add once per entry, so a duplicated key throws ArgumentException inside the type
    /// initializer. That surfaces as TypeInitializationException on first use of the class, and the
    /// class stays unusable for the rest of the run. Check a new key against the existing ones
    /// before adding it. Entries are plain data: several conditions go to one DataConditionList
    /// constructor, and DataCondition.Or folds an array into a single argument. Some ids share a
    /// prefix and differ only in one threshold, for example DataCond_TributeQuantity at 0.25f,
    /// 0.5f, 0.75f, 1.0f, 1.25f, 1.5f and 1.75f with MoreEqual. Others pair one item and amount
    /// under Less and MoreEqual, such as "Fresh Fruits" at 40 for DIALOGUE_TRIBUTE2-21-527 and
    /// DIALOGUE_TRIBUTE2-24-527.
    /// </summary>
    static Dictionary<string, DataConditionList> _conditions = new Dictionary<string, DataConditionList>()
    {
       
        { "DIALOGUE_Test1", new DataConditionList(
            new DataCond_CharExist("Eirik", true),
            new DataCond_CharSkill("Eirik", "Strength", 10, TPHelpers.E_GenericComparison.Equal)
            )},

        { "DIALOGUE_IMPOSSIBLE", new DataConditionList(
            new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_RECRUIT-1", new DataConditionList(
            new DataCond_AvailableCharSlots(1, TPHelpers.E_GenericComparison.MoreEqual)
            )},
        { "DIALOGUE_RECRUIT-2", new DataConditionList(
            new DataCond_AvailableCharSlots(2, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_ENTITY-2-59", new DataConditionList(
                new DataCond_CharsRelationship("CurrentActor", "Bjorn", 10, TPHelpers.E_GenericComparison.MoreEqual)
            )},
            { "DIALOGUE_ENTITY-3-59", new DataConditionList(
                new DataCond_CharsRelationship("CurrentActor", "Bjorn", 10, TPHelpers.E_GenericComparison.Less)
            )},

        { "DIALOGUE_ENTITY-2-65", new DataConditionList(
            DataCondition.Or(new DataCondition[]
                {
                    new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual),
                    new DataCond_InventoryEntry("Fabric", 1, TPHelpers.E_GenericComparison.MoreEqual)
                }),
            new DataCond_FireIntensity(10.0f, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_ENTITY-7-72", new DataConditionList(
            new DataCond_InventoryEntry("Mead", 1, TPHelpers.E_GenericComparison.MoreEqual)
            )},

         { "DIALOGUE_ENTITY-8-72", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 1, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_TRIBUTE-6-A", new DataConditionList(
            DataCondition.Or(new DataCondition[]
                {
                    new DataCond_Flag("mud1", true),
                    new DataCond_Flag("mud2", true),
                    new DataCond_Flag("mud3", true),
                    new DataCond_Flag("mud4", true)
                })
            )},

        { "DIALOGUE_TRIBUTE-6-B", new DataConditionList(
            new DataCond_Flag("mud1", false),
            new DataCond_Flag("mud2", false),
            new DataCond_Flag("mud3", false),
            new DataCond_Flag("mud4", false)
            )},

        { "DIALOGUE_ENTITY-2-74", new DataConditionList(
            new DataCond_CharExist("Eustache")
            )},

        { "DIALOGUE_ENTITY-524-14", new DataConditionList(
            new DataCond_Flag("CursedTablets-WomanHelped", false)
            )},



        { "DIALOGUE_ENTITY-6-68", new DataConditionList(
           new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
           )},



        { "DIALOGUE_ENTITY-3-52", new DataConditionList(
            new DataCond_Flag("MISC_Cursed", false)
            )},
        { "DIALOGUE_ENTITY-13-52", new DataConditionList(
            new DataCond_Flag("MISC_Cursed", true)
            )},

        { "DIALOGUE_ENTITY-10-61", new DataConditionList(
            new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
            )},
        { "DIALOGUE_ENTITY-9-62", new DataConditionList(
            new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_ENTITY-5-237", new DataConditionList(
            new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
            )},

        { "DIALOGUE_ENTITY-6-239", new DataConditionList(
            new DataCond_DayNumber(999, TPHelpers.E_GenericComparison.MoreEqual)
            )},
       { "DIALOGUE_ENTITY-2-272", new DataConditionList(
           new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
       { "DIALOGUE_ENTITY-2-281", new DataConditionList(
           new DataCond_InventoryEntry("Fresh Fruits", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
        { "DIALOGUE_ENTITY-3-281", new DataConditionList(
           new DataCond_InventoryEntry("Raw Fish", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
       { "DIALOGUE_ENTITY-3-282", new DataConditionList(
           new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
       { "DIALOGUE_ENTITY-6-184", new DataConditionList(
           new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},


        #region RUNE GIVERS
        { "DIALOGUE_ENTITY-2-329", new DataConditionList(
          new DataCond_Flag("Entity_Rune01_FEHUmeaning")
          )},

        { "DIALOGUE_ENTITY-3-329", new DataConditionList(
          new DataCond_Flag("Entity_Rune01_FEHUmeaning",true)
          )},

        { "DIALOGUE_ENTITY-6-321", new DataConditionList(
          new DataCond_Flag("Entity_Rune02_URUZmeaning")
          )},

        { "DIALOGUE_ENTITY-7-321", new DataConditionList(
          new DataCond_Flag("Entity_Rune02_URUZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-3-339", new DataConditionList(
          new DataCond_Flag("Entity_Rune03_Rune3physical"),
          new DataCond_Flag("Entity_Rune03_Rune3mental",true)
          )},

        { "DIALOGUE_ENTITY-9-339", new DataConditionList(
          new DataCond_Flag("Entity_Rune03_Rune3physical",true),
          new DataCond_Flag("Entity_Rune03_Rune3mental")
          )},

        { "DIALOGUE_ENTITY-11-339", new DataConditionList(
          new DataCond_Flag("Entity_Rune03_Rune3physical",true),
          new DataCond_Flag("Entity_Rune03_Rune3mental",true)
          )},

        { "DIALOGUE_ENTITY-2-325", new DataConditionList(
           new DataCond_InventoryEntry("Fresh Fruits", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
       { "DIALOGUE_ENTITY-12-325", new DataConditionList(
           new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-28-327", new DataConditionList(
          new DataCond_Flag("Entity_Rune04_ANSUZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-34-327", new DataConditionList(
           new DataCond_InventoryEntry("Mead", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-7-311", new DataConditionList(
          new DataCond_Flag("Entity_Rune05_RAIDOmeaning")
          )},

        { "DIALOGUE_ENTITY-9-311", new DataConditionList(
          new DataCond_Flag("Entity_Rune05_RAIDOmeaning",true)
          )},

        { "DIALOGUE_ENTITY-4-312", new DataConditionList(
          new DataCond_Flag("Entity_Rune05_RAIDOmeaning",true)
          )},


        { "DIALOGUE_ENTITY-50-312", new DataConditionList(
          new DataCond_Flag("Entity_Rune05_MechanismMap",true)
          )},


        { "DIALOGUE_ENTITY-4-317", new DataConditionList(
          new DataCond_Flag("Entity_Rune06_KAUNANmeaning",true)
          )},


        { "DIALOGUE_ENTITY-6-317", new DataConditionList(
           new DataCond_InventoryEntry("Healing Plants", 5, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-9-317", new DataConditionList(
           new DataCond_InventoryEntry("Yarrow Powder", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Wormwood Powder", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Angelica Powder", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Verbena Powder", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Celandine Powder", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},


        { "DIALOGUE_ENTITY-16-317", new DataConditionList(
           new DataCond_InventoryEntry("Wood", 5, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-23-344", new DataConditionList(
          new DataCond_Flag("Entity_Rune09_HAGALAZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-39-344", new DataConditionList(
          new DataCond_Flag("Entity_Rune09_HAGALAZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-25-352", new DataConditionList(
           new DataCond_InventoryEntry("Leather Bottle", 1, TPHelpers.E_GenericComparison.MoreEqual)
          )},


        { "DIALOGUE_ENTITY-31-352", new DataConditionList(
           new DataCond_InventoryEntry("Crap Meal", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-04-352", new DataConditionList(
          new DataCond_InventoryEntry("Iron", 1, TPHelpers.E_GenericComparison.MoreEqual)
          )},


        { "DIALOGUE_ENTITY-14-333", new DataConditionList(
          new DataCond_Flag("Entity_Rune11_ISAZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-2-347", new DataConditionList(
          new DataCond_Flag("Entity_Rune19_CorpseDiscovered",false)
          )},

        { "DIALOGUE_ENTITY-11-347", new DataConditionList(
          new DataCond_Flag("Entity_Rune19_CorpseDiscovered",false)
          )},

        { "DIALOGUE_ENTITY-17-347", new DataConditionList(
          new DataCond_Flag("Entity_Rune19_CorpseDiscovered",true)
          )},

        { "DIALOGUE_ENTITY-26-347", new DataConditionList(
          new DataCond_Flag("Entity_Rune19_EHWAZmeaning",true)
          )},

        { "DIALOGUE_ENTITY-32-347", new DataConditionList(
           new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Fabric", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_FireIntensity(5.0f, TPHelpers.E_GenericComparison.MoreEqual)
          )},
        { "DIALOGUE_ENTITY-23-347", new DataConditionList(
          new DataCond_Flag("Entity_Rune19_CorpseLooted",false)
          )},

        { "DIALOGUE_ENTITY-12-289", new DataConditionList(
          new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
          )},

        { "DIALOGUE_ENTITY-6-378", new DataConditionList(
          new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
          )},

        { "DIALOGUE_ENTITY-7-371", new DataConditionList(
          new DataCond_Flag("Entity_TiedMan_shootapple",false)
          )},

        { "DIALOGUE_ENTITY-3-372", new DataConditionList(
          new DataCond_InventoryEntry("Arrows", 1, TPHelpers.E_GenericComparison.MoreEqual)
          )},

        { "DIALOGUE_ENTITY-10-372", new DataConditionList(
          new DataCond_InventoryEntry("Arrows", 0, TPHelpers.E_GenericComparison.Equal)
          )},

        { "DIALOGUE_ENTITY-5-381", new DataConditionList(
          new DataCond_Flag("Entity_Ashes_Stone",false)
          )},

        { "DIALOGUE_ENTITY-2-383", new DataConditionList(
           new DataCond_InventoryEntry("Raw Fish", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_Flag("Entity_Ash-fish", false)
           )},

        { "DIALOGUE_ENTITY-3-383", new DataConditionList(
           new DataCond_InventoryEntry("Stone", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-7-383", new DataConditionList(
           new DataCond_InventoryEntry("Fabric", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-5-383", new DataConditionList(
           new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-6-383", new DataConditionList(
           new DataCond_InventoryEntry("Salt", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-2-400", new DataConditionList(
           new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Fabric", 1, TPHelpers.E_GenericComparison.MoreEqual),
           new DataCond_InventoryEntry("Tinder", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-6-408", new DataConditionList(
          new DataCond_Flag("Entity_Rune07_MeatAdded",false),
          new DataCond_Flag("Entity_Rune07_FireLit",true)
          )},

        { "DIALOGUE_ENTITY-7-408", new DataConditionList(
          new DataCond_Flag("Entity_Rune07_MeatAdded",true),
          new DataCond_Flag("Entity_Rune07_FireLit",true)
          )},

        { "DIALOGUE_ENTITY-8-408", new DataConditionList(
          new DataCond_Flag("Entity_Rune07_FireLit",false)
          )},

        { "DIALOGUE_ENTITY-3-409", new DataConditionList(
           new DataCond_InventoryEntry("Raw Meat", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-4-409", new DataConditionList(
           new DataCond_InventoryEntry("Raw Fish", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
        { "DIALOGUE_ENTITY-5-409", new DataConditionList(
           new DataCond_InventoryEntry("Raw Vegetables", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-2-418", new DataConditionList(
                  new DataCond_Flag("Entity_Rune08_WomanAsked",false)
                  )},

        { "DIALOGUE_ENTITY-1-419", new DataConditionList(
                  new DataCond_Flag("Entity_Rune08_Smiled",false),
                  new DataCond_Flag("Entity_Rune08_TalkedTo",true)
                  )},

        { "DIALOGUE_ENTITY-2-419", new DataConditionList(
                  new DataCond_Flag("Entity_Rune08_Smiled",false),
                  new DataCond_Flag("Entity_Rune08_TalkedTo",false)
                  )},

        { "DIALOGUE_ENTITY-3-419", new DataConditionList(
                  new DataCond_Flag("Entity_Rune08_Smiled",true),
                  new DataCond_Flag("Entity_Rune08_TalkedTo",false)
                  )},

        { "DIALOGUE_ENTITY-4-419", new DataConditionList(
                  new DataCond_Flag("Entity_Rune08_Smiled",true),
                  new DataCond_Flag("Entity_Rune08_TalkedTo",true)
                  )},
        { "DIALOGUE_ENTITY-2-426", new DataConditionList(
                  new DataCond_Flag("Entity_Rune12_SailsUnblocked",true)
                  )},

        { "DIALOGUE_ENTITY-3-426", new DataConditionList(
                  new DataCond_Flag("Entity_Rune12_SailsUnblocked",false)
                  )},

        { "DIALOGUE_ENTITY-2-427", new DataConditionList(
                  new DataCond_Flag("Entity_Rune12_SailsUnblocked",true)
                  )},

        { "DIALOGUE_ENTITY-3-427", new DataConditionList(
                  new DataCond_Flag("Entity_Rune12_SailsUnblocked",false)
                  )},

        { "DIALOGUE_ENTITY-2-413", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_FifthRoll",false)
                )},

        { "DIALOGUE_ENTITY-3-413", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_FifthRoll",true)
                )},

        { "DIALOGUE_ENTITY-4-413", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_BoxSmashed",false)
                )},


        { "DIALOGUE_ENTITY-2-414", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_BoxProbed",false)
                )},

        { "DIALOGUE_ENTITY-3-414", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_BoxShaken",false)
                )},

        { "DIALOGUE_ENTITY-2-415", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_FirstRoll",false)
                )},
        { "DIALOGUE_ENTITY-3-415", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_FirstRoll",true),
                new DataCond_Flag("Entity_Rune14_SecondRoll",false)
                )},
        { "DIALOGUE_ENTITY-4-415", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_ThirdRoll",false),
                new DataCond_Flag("Entity_Rune14_SecondRoll",true)
                )},
        { "DIALOGUE_ENTITY-2-416", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_ThirdRoll",true),
                new DataCond_Flag("Entity_Rune14_FourthRoll",false)
                )},
        { "DIALOGUE_ENTITY-3-416", new DataConditionList(
                new DataCond_Flag("Entity_Rune14_FourthRoll",true)
                )},

        { "DIALOGUE_ENTITY-7-436", new DataConditionList(
                new DataCond_Flag("Entity_Rune16_KeptSwimming",false)
                )},

        { "DIALOGUE_ENTITY-2-449", new DataConditionList(
                new DataCond_Flag("Entity_Rune20_Nigredo",false)
                )},
        { "DIALOGUE_ENTITY-3-449", new DataConditionList(
                new DataCond_Flag("Entity_Rune20_Nigredo",true),
                new DataCond_Flag("Entity_Rune20_Albedo",false)
                )},
        { "DIALOGUE_ENTITY-4-449", new DataConditionList(
                new DataCond_Flag("Entity_Rune20_Albedo",true)
                )},

        { "DIALOGUE_ENTITY-2-454", new DataConditionList(
                new DataCond_Flag("Entity_Rune21_Introduction",false)
                )},
        { "DIALOGUE_ENTITY-3-454", new DataConditionList(
                new DataCond_Flag("Entity_Rune21_AskWhoHels",false)
                )},
        { "DIALOGUE_ENTITY-4-454", new DataConditionList(
                new DataCond_Flag("Entity_Rune21_AskFuture",false)
                )},

        { "DIALOGUE_ENTITY-4-457", new DataConditionList(
                new DataCond_Flag("Entity_Rune22_HoleDug",false)
                )},
        { "DIALOGUE_ENTITY-3-457", new DataConditionList(
                new DataCond_Flag("Entity_Rune22_HoleDug",true)
                )},

        { "DIALOGUE_ENTITY-26-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondDay",false)
                )},
        { "DIALOGUE_ENTITY-25-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstDay",false)
                )},

        { "DIALOGUE_ENTITY-19-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleMiddle",false)
                )},
        { "DIALOGUE_ENTITY-22-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondNight",false)
                )},
        { "DIALOGUE_ENTITY-23-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstNight",false)
                )},
        { "DIALOGUE_ENTITY-41-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstNight",true)
                )},
        { "DIALOGUE_ENTITY-40-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstDay",true)
                )},
        { "DIALOGUE_ENTITY-39-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondNight",true)
                )},

        { "DIALOGUE_ENTITY-38-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleMiddle",true)
                )},
        { "DIALOGUE_ENTITY-37-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondDay",true)
                )},
                
        { "DIALOGUE_ENTITY-36-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondNight",true)
                )},

        { "DIALOGUE_ENTITY-35-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstNight",true)
                )},
        { "DIALOGUE_ENTITY-27-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondDay",true)
                )},
        
        { "DIALOGUE_ENTITY-28-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstDay",true)
                )},


        { "DIALOGUE_ENTITY-29-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstNight",true)
                )},
        { "DIALOGUE_ENTITY-30-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleMiddle",true)
                )},
        { "DIALOGUE_ENTITY-31-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondDay",true)
                )},
        { "DIALOGUE_ENTITY-32-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleFirstDay",true)
                )},
        { "DIALOGUE_ENTITY-33-469", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_ScaleSecondNight",true)
                )},

        { "DIALOGUE_ENTITY-2-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_DayScaleFull",false)
                )},
        { "DIALOGUE_ENTITY-3-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_NightScaleFull",false)
                )},
        { "DIALOGUE_ENTITY-10-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_NightScaleFull",true),
                new DataCond_Flag("Entity_Rune24_DayScaleFull",true)
                )},

        { "DIALOGUE_ENTITY-11-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_NightScaleFull",false),
                new DataCond_Flag("Entity_Rune24_DayScaleFull",true)
                )},
        { "DIALOGUE_ENTITY-12-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_NightScaleFull",true),
                new DataCond_Flag("Entity_Rune24_DayScaleFull",false)
                )},
        { "DIALOGUE_ENTITY-13-471", new DataConditionList(
                new DataCond_Flag("Entity_Rune24_NightScaleFull",false),
                new DataCond_Flag("Entity_Rune24_DayScaleFull",false)
                )},
        #endregion

        { "DIALOGUE_ENTITY-3-509", new DataConditionList(
           new DataCond_InventoryEntry("Beer", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
        { "DIALOGUE_ENTITY-3-511", new DataConditionList(
           new DataCond_InventoryEntry("Raw Meat", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},
        { "DIALOGUE_ENTITY-4-511", new DataConditionList(
           new DataCond_InventoryEntry("Crap Meal", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},

        { "DIALOGUE_ENTITY-5-511", new DataConditionList(
           new DataCond_InventoryEntry("Fresh Fruits", 1, TPHelpers.E_GenericComparison.MoreEqual)
           )},


        { "DIALOGUE_ENTITY-2-512", new DataConditionList(
          new DataCond_Flag("HORSE-FED",false)
          )},
        { "DIALOGUE_ENTITY-4-512", new DataConditionList(
          new DataCond_Flag("HORSE-FED",true)
          )},

        { "DIALOGUE_ENTITY-2-535", new DataConditionList(
            new DataCond_Flag("GRIM-CAVE-PLAN", true) 
        )},
        { "DIALOGUE_ENTITY-3-535", new DataConditionList(
            new DataCond_InventoryEntry("Traps", 3, TPHelpers.E_GenericComparison.MoreEqual)  
        )},
        { "DIALOGUE_ENTITY-4-535", new DataConditionList(
            new DataCond_Flag("GRIM-CAVE-PLAN", false)
        )},

        { "DIALOGUE_ENTITY-7-537", new DataConditionList(
            new DataCond_Flag("GRIM-CAVE-MATERIAL")
        )},
        { "DIALOGUE_ENTITY-11-537", new DataConditionList(
            new DataCond_Flag("GRIM-CAVE-MATERIAL", true)
        )},

        { "DIALOGUE_ENTITY-8-537", new DataConditionList(
            new DataCond_Flag("GRIM-CAVE-SKULLS", false)
        )},
        { "DIALOGUE_ENTITY-17-537", new DataConditionList(
            new DataCond_Flag("GRIM-QUEST-4", true)
        )},
        { "DIALOGUE_ENTITY-14-541", new DataConditionList(
            new DataCond_Flag("INSULT-STEP-2", true),
            new DataCond_Flag("INSULT-STEP-1", true),
            new DataCond_Flag("INSULT-STEP-3", true)
        )},
        { "DIALOGUE_ENTITY-10-541", new DataConditionList(
            new DataCond_Flag("INSULT-STEP-2", false)
        )},
        { "DIALOGUE_ENTITY-11-541", new DataConditionList(
            new DataCond_Flag("INSULT-STEP-2", true)
        )},
        { "DIALOGUE_ENTITY-3-542", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 1, TPHelpers.E_GenericComparison.MoreEqual)  
        )},
        { "DIALOGUE_ENTITY-4-542", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 1, TPHelpers.E_GenericComparison.MoreEqual)  
        )},
        { "DIALOGUE_ENTITY-5-542", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual)  
        )},

        { "DIALOGUE_ENTITY-88-553", new DataConditionList(
            new DataCond_Flag("ELOF-CAVE-BONES-SEARCHED", false)  
        )},
        { "DIALOGUE_ENTITY-87-553", new DataConditionList(
            new DataCond_InventoryEntry("Red Key", 0, TPHelpers.E_GenericComparison.Equal)
        )},
        { "DIALOGUE_ENTITY-77-553", new DataConditionList(
            new DataCond_Flag("ELOF-CAVE-WATER-SEARCHED", false)  
        )},
        { "DIALOGUE_ENTITY-73-553", new DataConditionList(
            new DataCond_InventoryEntry("Green Key", 0, TPHelpers.E_GenericComparison.Equal)
        )},
        { "DIALOGUE_ENTITY-64-553", new DataConditionList(
            new DataCond_InventoryEntry("Green Key", 1, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Red Key", 1, TPHelpers.E_GenericComparison.MoreEqual),  
            new DataCond_InventoryEntry("Blue Key", 1, TPHelpers.E_GenericComparison.MoreEqual), 
            new DataCond_InventoryEntry("Strange Wheel", 0, TPHelpers.E_GenericComparison.Equal)
        )},
        { "DIALOGUE_ENTITY-37-553", new DataConditionList(
            new DataCond_InventoryEntry("Strange Wheel", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-27-553", new DataConditionList(
            new DataCond_InventoryEntry("Blue Key", 0, TPHelpers.E_GenericComparison.Equal)
        )},
        { "DIALOGUE_ENTITY-28-553", new DataConditionList(
            new DataCond_Flag("ELOF-CAVE-BAG-SEARCHED", false)  
        )},

        { "DIALOGUE_ENTITY-20-567", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-21-567", new DataConditionList(
            new DataCond_InventoryEntry("Milk", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-22-567", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-32-567", new DataConditionList(
            new DataCond_InventoryEntry("Pelts", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-33-567", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-34-567", new DataConditionList(
            new DataCond_InventoryEntry("Cheese", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-44-567", new DataConditionList(
            new DataCond_InventoryEntry("Rotten Food", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-45-567", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-46-567", new DataConditionList(
            new DataCond_InventoryEntry("Salt", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},

        { "DIALOGUE_ENTITY-19-568", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-20-568", new DataConditionList(
            new DataCond_InventoryEntry("Milk", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-21-568", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-31-568", new DataConditionList(
            new DataCond_InventoryEntry("Pelts", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-32-568", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-33-568", new DataConditionList(
            new DataCond_InventoryEntry("Cheese", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-42-568", new DataConditionList(
            new DataCond_InventoryEntry("Rotten Food", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-43-568", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ENTITY-44-568", new DataConditionList(
            new DataCond_InventoryEntry("Salt", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},


        { "DIALOGUE_ANGELICO_PROWL3-11-721", new DataConditionList(
            new DataCond_Flag("ANGELICO-BLOD-PROWL")
        )},
        { "DIALOGUE_ANGELICO_PROWL3-12-721", new DataConditionList(
            new DataCond_Flag("ANGELICO-EIRIK-PROWL ")
        )},
        { "DIALOGUE_ANGELICO_PROWL3-14-721", new DataConditionList(
            new DataCond_Flag("ANGELICO-EIRIK-PROWL ", false),
            new DataCond_Flag("ANGELICO-BLOD-PROWL", false)
        )},
        { "DIALOGUE_PARVANEH_EIRIK8-9-797", new DataConditionList(
            new DataCond_Flag("EIRIK-PARVA-RESISTED", true)
        )},
        { "DIALOGUE_PARVANEH_EIRIK8-11-797", new DataConditionList(
            new DataCond_Flag("Eirik-Parva-Sex", false)
        )},
        { "DIALOGUE_PARVANEH_EIRIK8-13-797", new DataConditionList(
            new DataCond_Flag("Eirik-Parva-Sex", true)
        )},
        { "DIALOGUE_FREYJA3-18-472", new DataConditionList(
            new DataCond_Flag("FREYJA-3-Q1", true),
            new DataCond_Flag("FREYJA-3-Q2", true),
            new DataCond_Flag("FREYJA-3-Q3", true)
        )},
        { "DIALOGUE_FREYJA3-9-472", new DataConditionList(
            new DataCond_InventoryEntry("Milk", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_FREYJA4-3-473", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 3, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_FREYJA4-16-473", new DataConditionList(
            new DataCond_Flag("FREYJA-4-Q1", true),
            new DataCond_Flag("FREYJA-4-Q2", true)
        )},
        { "DIALOGUE_FREYJA5-3-474", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 4, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_FREYJA6-3-475", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 4, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_FREYJA7-3-476", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_FREYJA8-3-477", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 8, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_GWENDOLEN4-3-502", new DataConditionList(
            new DataCond_InventoryEntry("Megingjord", 1, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Svadilfari Hair", 1, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Mjollnir", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_NJALL5-5-548", new DataConditionList(
            new DataCond_Flag("NJALL-INSULT-1", true)
        )},
        { "DIALOGUE_NJALL5-6-548", new DataConditionList(
            new DataCond_Flag("NJALL-INSULT-2", true)
        )},
        { "DIALOGUE_NJALL5-17-548", new DataConditionList(
            new DataCond_Flag("NJALL-INSULT-3", true)
        )},
        { "DIALOGUE_NJALL5-15-548", new DataConditionList(
            new DataCond_Flag("NJALL-INSULT-4", true)
        )},
        { "DIALOGUE_NJALL5-23-548", new DataConditionList(
            new DataCond_Flag("NJALL-INSULT-5", true)
        )},

        { "DIALOGUE_GRIM2-9-528", new DataConditionList(
            new DataCond_Flag("GRIM-DIAL-1", true),
            new DataCond_Flag("GRIM-DIAL-2", true),
            new DataCond_Flag("GRIM-DIAL-3", true),
            new DataCond_Flag("GRIM-DIAL-4", true)
        )},

        { "DIALOGUE_ELOF4-3-557", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ELOF7-3-560", new DataConditionList(
            new DataCond_InventoryEntry("Tasty Cooked Meal", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_CISSE_HUNGER4-4-707", new DataConditionList(
            new DataCond_Flag("CISSE-HUNGER-1", true),
            new DataCond_Flag("CISSE-HUNGER-2", true),
            new DataCond_Flag("CISSE-HUNGER-3", true)
        )},
       
        { "DIALOGUE_CISSE_HUNGER4-16-707", new DataConditionList(
            new DataCond_CharOpinionOnOther("Cisse", "Moira", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},

        { "DIALOGUE_ANIMOSITY4-13-595", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY4-18-595", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY4-23-595", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY4-31-595", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY9-68-600", new DataConditionList(
            new DataCond_InventoryEntry("Fire Crystal", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY9-69-600", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 15, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Rope", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY9-27-600", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_ANIMOSITY9-61-600", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_InventoryEntry("Rope", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE-1-29", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE-1-30", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE-1-31", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-13-585", new DataConditionList(
            new DataCond_Flag("ElofWaterTrick", false)
        )},
        { "DIALOGUE_TRIBUTE2-36-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 4, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-37-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 8, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-38-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.NonPotableWater, 12, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-32-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 4, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-33-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 8, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-34-585", new DataConditionList(
            new DataCond_WaterQuantity(E_WaterType.PotableWater, 12, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-07-517", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        
        { "DIALOGUE_TRIBUTE2-08-517", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-18-517", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-19-517", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-20-517", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-21-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 40, TPHelpers.E_GenericComparison.Less)
        )},
        { "DIALOGUE_TRIBUTE2-24-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-58-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-41-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-42-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-43-527", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-07-544", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-08-544", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-18-544", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-19-544", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-20-544", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-32-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-50-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-55-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-60-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-37-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-38-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-39-554", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-07-570", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-08-570", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-18-570", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-19-570", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE2-20-570", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE8-35-576", new DataConditionList(
            new DataCond_Flag("ELOF-KISSED", true)
        )},
        { "DIALOGUE_TRIBUTE8-61-576", new DataConditionList(
            new DataCond_Flag("ELOF-KISSED", true)
        )},        
        { "DIALOGUE_TRIBUTE8-52-576", new DataConditionList(
            new DataCond_InventoryEntry("Raw Fish", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE8-53-576", new DataConditionList(
            new DataCond_InventoryEntry("Raw Fish", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE8-54-576", new DataConditionList(
            new DataCond_InventoryEntry("Raw Fish", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE8-63-576", new DataConditionList(
            new DataCond_InventoryEntry("Raw Fish", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE9-20-586", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE9-19-586", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE9-18-586", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE9-8-586", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE9-7-586", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-22-587", new DataConditionList(
            new DataCond_Flag("ELOF-BARFED", false)
        )},
        { "DIALOGUE_TRIBUTE10-21-587", new DataConditionList(
            new DataCond_Flag("ELOF-HEALED", false)
        )},
        { "DIALOGUE_TRIBUTE10-49-587", new DataConditionList(
            new DataCond_InventoryEntry("Celandine Potion", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-48-587", new DataConditionList(
            new DataCond_InventoryEntry("Celandine Ointment", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-47-587", new DataConditionList(
            new DataCond_InventoryEntry("Celandine Powder", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-40-587", new DataConditionList(
            new DataCond_InventoryEntry("Fried Fish", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-39-587", new DataConditionList(
            new DataCond_InventoryEntry("Roasted Meat", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-38-587", new DataConditionList(
            new DataCond_InventoryEntry("Cooked Meal", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE10-31-587", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},   

        { "DIALOGUE_TRIBUTE10-30-587", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_Flag("ELOF-HEALED", true)
        )},
        { "DIALOGUE_TRIBUTE10-29-587", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_Flag("ELOF-HEALED", false)
        )},
        { "DIALOGUE_TRIBUTE10-28-587", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},

        { "DIALOGUE_TRIBUTE10-20-587", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE11-20-588", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 5, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE11-19-588", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE11-18-588", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE11-8-588", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE11-7-588", new DataConditionList(
            new DataCond_InventoryEntry("Iron", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE12-42-589", new DataConditionList(
            new DataCond_Flag("ELOF-KISSED", true)
        )},
        { "DIALOGUE_TRIBUTE12-43-589", new DataConditionList(
            new DataCond_Flag("ELOF-HEALED", true)
        )},
        { "DIALOGUE_TRIBUTE12-64-589", new DataConditionList(
            new DataCond_InventoryEntry("Dried Meal", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE12-63-589", new DataConditionList(
            new DataCond_InventoryEntry("Dried Meal", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE12-62-589", new DataConditionList(
            new DataCond_InventoryEntry("Dried Meal", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE13-20-590", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE13-19-590", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE13-18-590", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 25, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE13-8-590", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE13-7-590", new DataConditionList(
            new DataCond_InventoryEntry("Beer", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE14-20-591", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE14-19-591", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE14-18-591", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE14-8-591", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE14-7-591", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE15-20-220", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE15-19-220", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 15, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE15-18-220", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE15-8-220", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 35, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE15-7-220", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE16-21-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 60, TPHelpers.E_GenericComparison.Less)
        )},
        { "DIALOGUE_TRIBUTE16-24-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE16-58-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE16-41-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE16-42-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE16-43-228", new DataConditionList(
            new DataCond_InventoryEntry("Fresh Fruits", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE17-20-399", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE17-19-399", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE17-18-399", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE17-8-399", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE17-7-399", new DataConditionList(
            new DataCond_InventoryEntry("Raw Meat", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE18-20", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE18-19", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE18-18", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE18-8", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE18-7", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE19-20", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE19-19", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE19-18", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE19-8", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 100, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE19-7", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE20-20", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 10, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE20-19", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE20-18", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE20-8", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 50, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE20-7", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE21-20", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE21-19", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE21-18", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE21-8", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE21-7", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 70, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE22-20", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE22-19", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE22-18", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE22-8", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 120, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE22-7", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 100, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE23-20", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE23-19", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE23-18", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE23-8", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 70, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE23-7", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE24-20", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE24-19", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE24-18", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE24-8", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE24-7", new DataConditionList(
            new DataCond_InventoryEntry("Rope", 70, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE25-20", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE25-19", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE25-18", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 80, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE25-8", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 120, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE25-7", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 100, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE26-20", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 20, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE26-19", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 30, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE26-18", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 40, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE26-8", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 70, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_TRIBUTE26-7", new DataConditionList(
            new DataCond_InventoryEntry("Stone", 60, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_DLC-1-5", new DataConditionList(
            new DataCond_InventoryEntry("Bones", 1, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_Flag("DogTrainingRun", false)
        )},
        { "DIALOGUE_DLC-1-17", new DataConditionList(
            new DataCond_InventoryEntry("Wood", 1, TPHelpers.E_GenericComparison.MoreEqual),
            new DataCond_Flag("DogTrainingFetch", false)
        )},
        { "DIALOGUE_DLC-1-31", new DataConditionList(
            new DataCond_Flag("DogTrainingAttack", false)
        )},
        { "DIALOGUE_DLC-1-45", new DataConditionList(
            DataCondition.Or(new DataCondition[]
                {
                    new DataCond_Flag("DogTrainingAttack", true),
                    new DataCond_Flag("DogTrainingFetch", true),
                    new DataCond_Flag("DogTrainingRun", true)
                })
        )},
        //Some dialogue scene conditions
        { "DIALOGUE_D0815_028", new DataConditionList(
            new DataCond_TributeQuantity(1.0f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_039", new DataConditionList(
            new DataCond_TributeQuantity(0.25f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_040", new DataConditionList(
            new DataCond_TributeQuantity(0.5f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_041", new DataConditionList(
            new DataCond_TributeQuantity(0.75f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_045", new DataConditionList(
            new DataCond_TributeQuantity(1.25f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_046", new DataConditionList(
            new DataCond_TributeQuantity(1.5f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0815_047", new DataConditionList(
            new DataCond_TributeQuantity(1.75f, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_032", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_050", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_051", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_052", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_053", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_054", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_055", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_056", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0816_057", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_032", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_050", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_051", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_052", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_053", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0817_054", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_032", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_050", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_051", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_052", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_053", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_054", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_055", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_056", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0818_057", new DataConditionList(
            new DataCond_InventoryEntry("Orichalcum Bead", 1, TPHelpers.E_GenericComparison.MoreEqual)
        )},
        { "DIALOGUE_D0838_006", new DataConditionList(
            new DataCond_Flag("DIALOGUE_EustacheAccused", true)
        )},
    };


}
