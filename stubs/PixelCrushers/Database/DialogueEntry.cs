// Stand-in for the Dialogue System's DialogueEntry: one node of a conversation. Its fields hold the
// text ("Dialogue Text"), the speaker and listener actor ids ("Actor", "Conversant"; the
// conversation's own when absent), the "Sequence" of sequencer commands, the Lua "Conditions" that
// must hold for a link to reach it and the Lua "Script" run when it is reached, beside the game's
// own fields. Its outgoing links are the ids of the entries of the same conversation it leads to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class DialogueEntry
    {
        public int id;
        /// <summary>The id of the conversation holding the entry (set when the database loads).</summary>
        public int conversationID;
        public List<Field> fields;
        [SerializeField] internal List<int> outgoingLinks;

        public string DialogueText
        {
            get { return Field.LookupValue(fields, "Dialogue Text"); }
        }

        internal string Sequence
        {
            get { return Field.LookupValue(fields, "Sequence"); }
        }

        internal string Conditions
        {
            get { return Field.LookupValue(fields, "Conditions"); }
        }

        internal string Script
        {
            get { return Field.LookupValue(fields, "Script"); }
        }
    }
}
