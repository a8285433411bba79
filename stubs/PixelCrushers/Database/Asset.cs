// Stand-in for the Dialogue System's Asset: the common base of the database's records (here
// conversations and actors): an id and a list of fields read by title.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class Asset
    {
        public int id;
        [SerializeField] internal List<Field> fields;

        /// <summary>The value of the field with this title, or null when the asset has none.</summary>
        public string LookupValue(string title)
        {
            return Field.LookupValue(fields, title);
        }

        /// <summary>True when the field with this title holds "true" (in any case).</summary>
        public bool LookupBool(string title)
        {
            bool result;
            return bool.TryParse(LookupValue(title), out result) && result;
        }
    }
}
