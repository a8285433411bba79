using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-character list of ending conditions, checked in order. The first one met picks the ending.
/// </summary>
public static class DataCharactersEndingConditions
{
    /// <summary>
    /// Each array position maps to a 1-based ending index: entry 0 gives 1, entry 1 gives 2, and so
    /// on. Inserting or reordering entries shifts every later index.
    /// </summary>
    private static Dictionary<string, DataCondition[]> _charactersEndingConditions;

    /// <summary>
    /// Returned when no entry matches, or the character is unknown, null or empty. 0 never collides
    /// with a matched index, which starts at 1.
    /// </summary>
    public const int __DEFAULT_INDEX = 0;

    /// <summary>
    /// Earlier entries win. Eirik with both ROMANCE-BLOD-EUSTACHE and ROMANCE-EIRIK-PARVANEH set,
    /// Eustache and Parvaneh present, and EIRIK-BLOD-BRIGHT-FUTURE unset gets 2, not 3, even though
    /// entry 3 is also met.
    /// </summary>
    public static int GetCharacterEndingIndex(string characterID)
    {
        if (_charactersEndingConditions != null && !string.IsNullOrEmpty(characterID) && _charactersEndingConditions.ContainsKey(characterID))
        {
            var endingConditions = _charactersEndingConditions[characterID];
            if (endingConditions != null)
            {
                for (int i = 0; i < endingConditions.Length; i++)
                {
                    // A null element in the array would throw here. Only the whole array is
                    // checked for null.
                    if (endingConditions[i].IsConditionMet())
                        return i + 1;
                }
            }
        }

        return __DEFAULT_INDEX;
    }

    /// <summary>
    /// Every Add here throws on a repeated character id, which would leave the type unusable.
    /// </summary>
    static DataCharactersEndingConditions()
    {
        Dictionary<string, DataCondition[]> endingsConditions = new Dictionary<string, DataCondition[]>();

        // EIRIK 

        endingsConditions.Add("Eirik", new[] {
            DataCondition.Flag("EIRIK-BLOD-BRIGHT-FUTURE"), // ending 01 bad ending when don't choose Blod nor marry one girl
            DataCondition.And(
                DataCondition.Flag("ROMANCE-BLOD-EUSTACHE"), // ending 02 bad ending when marry Blod, but Eustache alive
                DataCondition.Flag("ROMANCE-EIRIK-PARVANEH"),
                DataCondition.CharExist("Eustache"),
                DataCondition.CharExist("Parvaneh")
            ),
            DataCondition.And(
                DataCondition.Flag("ROMANCE-BLOD-EUSTACHE"), // ending 03 (bad /neutral) ending when marry Blod
                DataCondition.CharExist("Eustache")
            ),
            DataCondition.And(// ending 04 neutral Ending if marry Yaghoub
                DataCondition.Flag("ROMANCE-EIRIK-YAGHOUB"),
                DataCondition.CharExist("Yaghoub")
            )
        });

        // BLODEUWEDD 

        endingsConditions.Add("Blodeuwedd", new[] {
            DataCondition.Flag("EIRIK-BLOD-BRIGHT-FUTURE"), // ending 01 bad ending when marry Eirik, but Eustache alive
            DataCondition.And(
                DataCondition.Flag("ROMANCE-BLOD-EUSTACHE"), // ending 02 good ending
                DataCondition.CharExist("Eustache")
            )
        });

        // MOIRA

        endingsConditions.Add("Moira", new[] {
            DataCondition.Or(
                DataCondition.Flag("ROMANCE-MOIRA-YAGHOUB"),// ending 01 bad ending when marry Yaghoub or Cisse
                DataCondition.Flag("ROMANCE-MOIRA-CISSE")
            ),
            DataCondition.Flag("MOIRA-VOLVA"), // ending 02 normal ending becoming Volva
            DataCondition.And(
                DataCondition.Flag("ROMANCE-MOIRA-TOMOE"),// ending 03 good ending
                DataCondition.CharExist("LadyTomoe")
            )
        });

        // KARI

        endingsConditions.Add("Kari", new[] {
            DataCondition.And( // ending 01 bad ending
                DataCondition.Flag("ROMANCE-KARI-SHANAW"),
                DataCondition.CharExist("Shanaw")
            ),
            DataCondition.And( // ending 02 good ending
                DataCondition.Flag("ROMANCE-KARI-ANGELICO"),
                DataCondition.CharExist("Angelico")
            )
        });

        // YAGHOUB 

        endingsConditions.Add("Yaghoub", new[] {
            DataCondition.Flag("ROMANCE-MOIRA-YAGHOUB"), // ending 01 good ending
            DataCondition.Flag("DIALOGUE_YAGHOUB-EIRIK-CONFESSION"), // ending 03 bad ending
            DataCondition.Flag("ROMANCE-EIRIK-YAGHOUB"), // ending 04 neutral ending
            DataCondition.And( // ending 05 neutral ending
                DataCondition.Flag("ROMANCE-TOMOE-YAGHOUB"),
                DataCondition.CharExist("LadyTomoe")
            )
        });

        // PARVANEH 

        endingsConditions.Add("Parvaneh", new[] {
             DataCondition.Flag("ROMANCE-EIRIK-PARVANEH-FAILED"), // ending 01 bad ending
             DataCondition.And( // ending 02 (standard) ending
                DataCondition.Flag("NO-ROMANCE-BLOD-EUSTACHE"),
                DataCondition.Flag("ROMANCE-EIRIK-PARVANEH")
             ),
             DataCondition.And(// ending 03 bad ending when marry and Eustache still alive
                 DataCondition.Flag("ROMANCE-BLOD-EUSTACHE"),
                 DataCondition.Flag("ROMANCE-EIRIK-PARVANEH"),
                 DataCondition.CharExist("Eustache")
             ),
            DataCondition.And( // ending 02 bad ending when marry Eustache
                 DataCondition.Flag("ROMANCE-PARVA-EUSTACHE"),
                 DataCondition.CharExist("Eustache")
             )
        });

        // TOMOE

        endingsConditions.Add("LadyTomoe", new[] {
            DataCondition.Flag("KARI-TOMOE-TRAINING"), // ending 01 bad ending
            DataCondition.And( // ending 02 good ending
                DataCondition.Flag("ROMANCE-MOIRA-TOMOE"),
                DataCondition.CharExist("Moira")
             ),
             DataCondition.And( // ending 03 neutral ending
                DataCondition.Flag("ROMANCE-TOMOE-YAGHOUB"),
                DataCondition.CharExist("Yaghoub")
             )
        });

        // EUSTACHE 

        endingsConditions.Add("Eustache", new[] {
            DataCondition.Flag("ROMANCE-BLOD-EUSTACHE"), // ending 01 good ending
            DataCondition.Flag("EUSTACHE-FORGIVEN"), // ending 03 neutral ending
            DataCondition.And( // ending 05 bad ending Eustache explained to Parvaneh, still alive
                 DataCondition.Flag("ROMANCE-PARVA-EUSTACHE"),
                 DataCondition.CharExist("Parvaneh")
            )
        });

        // ANGELICO 

        endingsConditions.Add("Angelico", new[] {
            DataCondition.Flag("ROMANCE-KARI-ANGELICO-FAILED"), // ending 01 bad ending
            DataCondition.Flag("ROMANCE-KARI-ANGELICO"), // ending 02 good ending
        });

        // SHANAW 

        endingsConditions.Add("Shanaw", new[] {
            DataCondition.Flag("ROMANCE-KARI-SHANAW-FAILED"), // ending 01 bad ending
            DataCondition.Flag("ROMANCE-KARI-SHANAW"), // ending 02 good ending
        });

        // CISSE 

        endingsConditions.Add("Cisse", new[] {
            DataCondition.Flag("ROMANCE-MOIRA-CISSE"), // ending 01 bad ending
            DataCondition.Flag("ROMANCE-MOIRA-CISSE-FAILED"), // ending 02 neutral ending
            DataCondition.And(
                 DataCondition.Flag("ROMANCE-CISSE-SOLVEIG"),
                 DataCondition.CharExist("Solveig"))
        });

        // GUDRUN

        endingsConditions.Add("Gudrun", new[] {
            DataCondition.Flag("GUDRUN-SACRIFIED"), // ending 01 bad ending
            DataCondition.Flag("GUDRUN-SPARED") // ending 02 neutral ending
        });

        // SOLVEIG 

        endingsConditions.Add("Solveig", new[] {
            DataCondition.Or(// ending 01 bad ending
                 DataCondition.Flag("SOLVEIG-FREED"),
                 DataCondition.Not(DataCondition.CharExist("Knut"))
                ),
            DataCondition.And( // ending 02 bad ending
                DataCondition.Flag("KNUT-FORGIVED"),
                DataCondition.CharExist("Knut")),
            DataCondition.And( // ending 03 good ending
                DataCondition.Flag("ROMANCE-CISSE-SOLVEIG"),
                DataCondition.CharExist("Cisse"))
        });

        // KNUT 

        endingsConditions.Add("Knut", new[] {
            DataCondition.Flag("SOLVEIG-FREED"), // ending 01 good ending
            DataCondition.And( // ending 02 bad ending
                DataCondition.Flag("KNUT-FORGIVED"),
                DataCondition.CharExist("Solveig"))
        });

        // Assigned last, so lookups never see a partly filled table.
        _charactersEndingConditions = endingsConditions;
    }

}
