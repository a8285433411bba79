/*
 * Supplies character ids for a text command argument. Any string converts unchanged, and
 * completion filters a fixed id list by prefix.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class StringToCharacterIDConverter : StringConverter
{
	public override bool TryConvert(string value, out object result)
	{
		result = value;
		
		return true;
	}
	
	    public override List<string> GetAutoCompleteTexts(string argument)
    {
        List<string> characterIds = new List<string>
        {
	        "Angelico",
	        "Blodeuwedd",
	        "Cisse",
	        "Eirik",
	        "Eustache",
	        "Gudrun",
	        "Kari",
	        "Knut",
	        "LadyTomoe",
	        "Moira",
	        "Parvaneh",
	        "Shanaw", 
	        "Solveig", 
	        "Yaghoub"
        };

        // Walks backwards so RemoveAt does not skip items. Matching ignores case, and an empty
        // argument keeps every id.
        for (int i = characterIds.Count - 1; i >= 0; i--)
        {
            if (characterIds[i].StartsWith(argument, StringComparison.OrdinalIgnoreCase) == false)
            {
                characterIds.RemoveAt(i);
            }
        }

        return characterIds;
    }
}
