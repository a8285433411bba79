// Stand-in for the Dialogue System's DialogueDatabase: the asset holding the actors and the
// conversations, found by id or by title. The master database is the data file
// Resources/Dialogues/MasterDatabase.asset.json (see DialogueSystemController).
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class DialogueDatabase : ScriptableObject
    {
        [SerializeField] internal List<Actor> actors;
        public List<Conversation> conversations;

        private void OnEnable()
        {
            // Each entry knows the conversation that holds it.
            if (conversations == null)
            {
                return;
            }
            foreach (Conversation conversation in conversations)
            {
                if (conversation == null || conversation.dialogueEntries == null)
                {
                    continue;
                }
                foreach (DialogueEntry entry in conversation.dialogueEntries)
                {
                    if (entry != null)
                    {
                        entry.conversationID = conversation.id;
                    }
                }
            }
        }

        /// <summary>The conversation with this id, or null.</summary>
        public Conversation GetConversation(int conversationID)
        {
            if (conversations == null)
            {
                return null;
            }
            foreach (Conversation conversation in conversations)
            {
                if (conversation != null && conversation.id == conversationID)
                {
                    return conversation;
                }
            }
            return null;
        }

        /// <summary>The conversation with this title, or null.</summary>
        public Conversation GetConversation(string conversationTitle)
        {
            if (conversations == null || conversationTitle == null)
            {
                return null;
            }
            foreach (Conversation conversation in conversations)
            {
                if (conversation != null && conversation.Title == conversationTitle)
                {
                    return conversation;
                }
            }
            return null;
        }

        internal Actor GetActor(int actorID)
        {
            if (actors == null)
            {
                return null;
            }
            foreach (Actor actor in actors)
            {
                if (actor != null && actor.id == actorID)
                {
                    return actor;
                }
            }
            return null;
        }
    }
}
