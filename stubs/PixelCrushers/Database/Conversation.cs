// Stand-in for the Dialogue System's Conversation: an asset with a "Title" field (and optional
// "Actor" and "Conversant" fields, the actor ids its entries default to) holding its dialogue
// entries; entry 0 is its START entry.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class Conversation : Asset
    {
        [SerializeField] internal List<DialogueEntry> dialogueEntries;

        public string Title
        {
            get { return LookupValue("Title"); }
        }

        internal DialogueEntry GetDialogueEntry(int entryId)
        {
            if (dialogueEntries == null)
            {
                return null;
            }
            foreach (DialogueEntry entry in dialogueEntries)
            {
                if (entry != null && entry.id == entryId)
                {
                    return entry;
                }
            }
            return null;
        }
    }
}
