// Stand-in for the Dialogue System's Field: one named value (title and value, as text) of a database
// asset or a dialogue entry, and the lookup of a value by its title.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class Field
    {
        [SerializeField] internal string title;
        [SerializeField] internal string value;

        /// <summary>The value of the first field with this title, or null when the list has none.</summary>
        public static string LookupValue(List<Field> fields, string title)
        {
            if (fields == null)
            {
                return null;
            }
            foreach (Field field in fields)
            {
                if (field != null && field.title == title)
                {
                    return field.value;
                }
            }
            return null;
        }
    }
}
