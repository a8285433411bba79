/*
 * Builds a random list of trait names for a battle character from a difficulty value. A tier table
 * maps difficulty thresholds to how many traits to draw from each of eight trait pools. GetTraits
 * picks the highest tier the difficulty reaches, then draws that many names from each pool through
 * TPHelpers.RandomElement. The tier table must stay sorted by ascending threshold, and each tier's
 * count columns line up with the pools in _traits by index.
 */
using System.Collections.Generic;

public static class DataBattleCharacterTraits
{
    /// <summary>
    /// Returns a new list on each call. A difficulty below 0 reaches no tier and yields an empty
    /// list, and a difficulty at or above 900 uses the last tier. Each pick is a separate call and
    /// nothing filters the list, so the same name can appear more than once.
    /// </summary>
    public static List<string> GetTraits(int difficulty)
    {
        var traits = new List<string>();

        // qIndex is declared outside the loop because its final value is the result of the scan:
        // the index of the first tier whose threshold is above difficulty, or the table length if
        // there is none.
        int qIndex = 0;
        for (; qIndex < _traitsQuantities.Length; qIndex++)
        {
            if (_traitsQuantities[qIndex]._Difficulty > difficulty)
                break;
        }

        // Stepping back one gives the last tier whose threshold is at most difficulty. For
        // difficulty 130 the scan stops at the 140 tier (index 7), so index 6, the 120 tier, is
        // used: 1+2+2+1+1 draws from pools 0 to 4, which is seven traits. For 900 or more the scan
        // runs to the end (25) and lands on 24.
        qIndex--;
        // Only a negative difficulty leaves qIndex at -1, because the first tier's threshold is 0.
        if (qIndex >= 0)
        {
            var tQ = _traitsQuantities[qIndex];
            // Column l of a tier is the draw count for pool _traits[l], so a tier may not have
            // more columns than there are pools.
            for (int l = 0; l < tQ._Quantities.Length; l++)
            {
                for (int i = 0; i < tQ._Quantities[l]; i++)
                {
                    traits.Add(TPHelpers.RandomElement(_traits[l]));
                }
            }
        }

        return traits;
    }

    /// <summary>
    /// One row of the tier table holds the lowest difficulty at which the row applies and the draw
    /// count for each pool.
    /// </summary>
    private struct TraitsQuantity
    {
        public readonly int _Difficulty;
        public readonly int[] _Quantities;

        public TraitsQuantity(int difficulty, params int[] quantities)
        {
            _Difficulty = difficulty;
            _Quantities = quantities;
        }
    }

    /// <summary>
    /// The scan in GetTraits stops at the first threshold above the difficulty, so a row placed out
    /// of order would hide every row after it. Each row has eight counts, one per pool. From 550
    /// on, draws come only from pools 3 and 7.
    /// </summary>
    private static TraitsQuantity[] _traitsQuantities = new TraitsQuantity[]
    {
        new TraitsQuantity(0,    2, 0, 0, 0, 0, 0, 0, 0),
        new TraitsQuantity(20,   2, 1, 0, 0, 0, 0, 0, 0),
        new TraitsQuantity(40,   2, 2, 0, 0, 0, 0, 0, 0),
        new TraitsQuantity(60,   2, 2, 1, 0, 0, 0, 0, 0),
        new TraitsQuantity(80,   2, 2, 2, 0, 0, 0, 0, 0),
        new TraitsQuantity(100,  1, 2, 1, 1, 1, 0, 0, 0),
        new TraitsQuantity(120,  1, 2, 2, 1, 1, 0, 0, 0),
        new TraitsQuantity(140,  1, 4, 2, 1, 1, 0, 0, 0),
        new TraitsQuantity(160,  1, 4, 3, 1, 1, 0, 0, 0),
        new TraitsQuantity(180,  1, 4, 4, 1, 1, 0, 0, 0),
        new TraitsQuantity(200,  0, 4, 3, 2, 0, 1, 0, 0),
        new TraitsQuantity(220,  0, 4, 4, 2, 0, 1, 0, 0),
        new TraitsQuantity(240,  0, 4, 5, 2, 0, 1, 0, 0),
        new TraitsQuantity(260,  0, 4, 4, 3, 0, 1, 0, 0),
        new TraitsQuantity(280,  0, 4, 5, 3, 0, 1, 0, 0),
        new TraitsQuantity(300,  0, 6, 5, 3, 0, 0, 1, 0),
        new TraitsQuantity(350,  0, 4, 5, 4, 0, 0, 1, 0),
        new TraitsQuantity(400,  0, 6, 5, 4, 0, 0, 1, 0),
        new TraitsQuantity(450,  0, 6, 6, 4, 0, 0, 1, 0),
        new TraitsQuantity(500,  0, 6, 5, 5, 0, 0, 1, 0),
        new TraitsQuantity(550,  0, 0, 0, 10, 0, 0, 0, 1),
        new TraitsQuantity(600,  0, 0, 0, 12, 0, 0, 0, 1),
        new TraitsQuantity(700,  0, 0, 0, 14, 0, 0, 0, 1),
        new TraitsQuantity(800,  0, 0, 0, 16, 0, 0, 0, 1),
        new TraitsQuantity(900,  0, 0, 0, 18, 0, 0, 0, 1)
    };

    /// <summary>
    /// The pools are indexed by the tier columns. Pools 4, 5 and 6 repeat "Armored" 9, 18 and 27
    /// times ahead of the same nine names as pool 0. A pick that treats entries equally therefore
    /// returns "Armored" with a chance of 1/2, 2/3 and 3/4. Pool 7 holds only "Armored".
    /// </summary>
    private static string[][] _traits = new string[][]
    {
        new string[] //typeI
        {
            "Short-sighted",
            "Feeble",
            "Easy Target",
            "Slow",
            "Hesitant",
            "Dumb",
            "Frail 1",
            "Frail 2",
            "Off guard"
        },
        new string[] //typeII
        {
            "Precise 1",
            "Mighty 1",
            "Evasive 1",
            "Quick 1",
            "Vicious 1",
            "Blessed 1",
            "Tough 1",
            "Defensive 1"

        },
        new string[] //typeIII
        {
            "Precise 2",
            "Mighty 2",
            "Evasive 2",
            "Quick 2",
            "Vicious 2",
            "Blessed 2",
            "Tough 2",
            "Defensive 2"
        },
        new string[] // typeIV
        {
            "Precise 3",
            "Mighty 3",
            "Evasive 3",
            "Quick 3",
            "Vicious 3",
            "Blessed 3",
            "Tough 3",
            "Defensive 3"
        },
        new string[] //typeI heavy
        {
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",

            "Short-sighted",
            "Feeble",
            "Easy Target",
            "Slow",
            "Hesitant",
            "Dumb",
            "Frail 1",
            "Frail 2",
            "Off guard"
        },
        new string[] //typeII heavy
        {
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",

            "Short-sighted",
            "Feeble",
            "Easy Target",
            "Slow",
            "Hesitant",
            "Dumb",
            "Frail 1",
            "Frail 2",
            "Off guard"
        },
        new string[] //typeIII heavy
        {
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",
            "Armored",

            "Short-sighted",
            "Feeble",
            "Easy Target",
            "Slow",
            "Hesitant",
            "Dumb",
            "Frail 1",
            "Frail 2",
            "Off guard"
        },
        new string[] //typeIV heavy
        {
            "Armored"
        }
    };
}
