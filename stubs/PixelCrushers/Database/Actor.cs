// Stand-in for the Dialogue System's Actor: a participant of the database's conversations, named
// by its "Name" field; an actor whose "IsPlayer" field is true speaks the player's responses.
using System;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    internal class Actor : Asset
    {
        internal string Name
        {
            get { return LookupValue("Name"); }
        }

        internal bool IsPlayer
        {
            get { return LookupBool("IsPlayer"); }
        }
    }
}
