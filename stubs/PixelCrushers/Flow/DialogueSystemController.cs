// Stand-in for the Dialogue System's DialogueSystemController, the dialogue manager's component.
//
// Master database: the data file Resources/Dialogues/MasterDatabase.asset.json, a DialogueDatabase
// asset ({ "$type": "PixelCrushers.DialogueSystem.DialogueDatabase", "actors": [...],
// "conversations": [...] }, each record with its "id" and its "fields" [{ "title", "value" }], each
// conversation with its "dialogueEntries", each entry with its "id", "fields" and "outgoingLinks"),
// loaded on first use.
//
// A conversation plays on the scene's dialogue UI (the active component that implements
// IDialogueUI), from its START entry (id 0). Each entry reached is a line: its Lua Script runs, it
// is sent as the message OnConversationLine(Subtitle) to this object and the UI's and shown with
// ShowSubtitle, and its Sequence plays. A line ends once the UI has sent the message
// OnConversationContinue (START needs none) and its sequence has ended. Then its links are followed
// to the entries whose Lua Conditions hold: the first non-player entry is the next line; else the
// player's entries make a response menu (OnConversationResponseMenu and ShowResponses; a response
// shows the entry's "Menu Text", or its "Dialogue Text"), and the entry of the response the UI
// raises through SelectedResponseHandler is the next line; with no entry left the conversation ends
// (OnConversationEnd, then Close). OnConversationStart and OnConversationEnd carry the dialogue
// manager's transform, as no participant's is given.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class DialogueSystemController : MonoBehaviour
    {
        private const string MasterDatabasePath = "Dialogues/MasterDatabase";
        private const float AlertDuration = 2f;

        private DialogueDatabase m_MasterDatabase;
        private Sequencer m_Sequencer;
        private IDialogueUI m_DialogueUI;

        private bool m_IsConversationActive;
        private Conversation m_Conversation;
        private DialogueEntry m_Entry;
        private Subtitle m_Subtitle;
        private bool m_EntryPlaying;
        private bool m_WaitingForContinue;
        private bool m_WaitingForResponse;
        private Response m_SelectedResponse;

        public bool IsConversationActive
        {
            get { return m_IsConversationActive; }
        }

        internal DialogueDatabase MasterDatabase
        {
            get
            {
                if (m_MasterDatabase == null)
                {
                    m_MasterDatabase = Resources.Load<DialogueDatabase>(MasterDatabasePath);
                    if (m_MasterDatabase == null)
                    {
                        Debug.LogError("Dialogue System: no master database at Resources/" + MasterDatabasePath);
                        m_MasterDatabase = ScriptableObject.CreateInstance<DialogueDatabase>();
                    }
                }
                return m_MasterDatabase;
            }
        }

        private Sequencer Sequencer
        {
            get
            {
                if (m_Sequencer == null)
                {
                    m_Sequencer = new Sequencer(gameObject);
                }
                return m_Sequencer;
            }
        }

        #region Start / stop

        public void StartConversation(string title)
        {
            Conversation conversation = MasterDatabase.GetConversation(title);
            if (conversation == null)
            {
                Debug.LogWarning(string.Format("Dialogue System: Conversation '{0}' not found in database.", title));
                return;
            }
            DialogueEntry start = conversation.GetDialogueEntry(0);
            if (start == null)
            {
                Debug.LogError(string.Format("Dialogue System: Conversation '{0}' has no START entry.", title));
                return;
            }
            IDialogueUI dialogueUI = FindDialogueUI();
            if (dialogueUI == null)
            {
                Debug.LogError(string.Format("Dialogue System: no dialogue UI in the scene to play conversation '{0}'.", title));
                return;
            }
            if (m_IsConversationActive)
            {
                StopConversation();
            }

            m_DialogueUI = dialogueUI;
            m_Conversation = conversation;
            m_IsConversationActive = true;
            m_DialogueUI.SelectedResponseHandler += OnSelectedResponse;
            Inform("OnConversationStart", transform);
            if (m_IsConversationActive)
            {
                m_DialogueUI.Open();
                PlayEntry(start);
            }
        }

        public void StopConversation()
        {
            if (!m_IsConversationActive)
            {
                return;
            }
            m_IsConversationActive = false;
            Sequencer.Stop();
            m_EntryPlaying = false;
            m_WaitingForContinue = false;
            m_WaitingForResponse = false;
            m_SelectedResponse = null;

            IDialogueUI dialogueUI = m_DialogueUI;
            dialogueUI.SelectedResponseHandler -= OnSelectedResponse;
            Inform("OnConversationEnd", transform);
            dialogueUI.Close();
            m_DialogueUI = null;
            m_Conversation = null;
            m_Entry = null;
            m_Subtitle = null;
        }

        internal void ShowAlert(string message)
        {
            IDialogueUI dialogueUI = m_DialogueUI ?? FindDialogueUI();
            if (dialogueUI != null)
            {
                dialogueUI.ShowAlert(message, AlertDuration);
            }
            else
            {
                Debug.Log("Dialogue System alert: " + message);
            }
        }

        #endregion

        #region Flow

        /// <summary>Message from the dialogue UI: the line shown has been read.</summary>
        private void OnConversationContinue(IDialogueUI dialogueUI)
        {
            if (m_IsConversationActive && m_EntryPlaying)
            {
                m_WaitingForContinue = false;
            }
        }

        private void OnSelectedResponse(object sender, SelectedResponseEventArgs e)
        {
            if (m_IsConversationActive && m_WaitingForResponse && e != null && e.response != null)
            {
                m_SelectedResponse = e.response;
            }
        }

        private void Update()
        {
            if (!m_IsConversationActive)
            {
                return;
            }
            if (m_SelectedResponse != null)
            {
                Response response = m_SelectedResponse;
                m_SelectedResponse = null;
                m_WaitingForResponse = false;
                m_DialogueUI.HideResponses();
                PlayEntry(response.destinationEntry);
                return;
            }
            if (m_EntryPlaying && !m_WaitingForContinue && !Sequencer.IsPlaying)
            {
                FinishEntry();
            }
        }

        private void PlayEntry(DialogueEntry entry)
        {
            m_Entry = entry;
            m_EntryPlaying = true;
            m_WaitingForContinue = entry.id != 0;

            Lua.Run(entry.Script);
            if (!m_IsConversationActive)
            {
                return;
            }
            m_Subtitle = new Subtitle(GetCharacterInfo(entry, "Actor"), GetCharacterInfo(entry, "Conversant"), entry);
            Inform("OnConversationLine", m_Subtitle);
            if (!m_IsConversationActive)
            {
                return;
            }
            m_DialogueUI.ShowSubtitle(m_Subtitle);
            Sequencer.Play(entry.Sequence);
        }

        private void FinishEntry()
        {
            m_EntryPlaying = false;
            m_DialogueUI.HideSubtitle(m_Subtitle);

            List<DialogueEntry> lines = new List<DialogueEntry>();
            List<DialogueEntry> playerEntries = new List<DialogueEntry>();
            if (m_Entry.outgoingLinks != null)
            {
                foreach (int destinationID in m_Entry.outgoingLinks)
                {
                    DialogueEntry destination = m_Conversation.GetDialogueEntry(destinationID);
                    if (destination == null)
                    {
                        Debug.LogWarning(string.Format("Dialogue System: entry {0} of conversation '{1}' links to missing entry {2}", m_Entry.id, m_Conversation.Title, destinationID));
                        continue;
                    }
                    if (!Lua.IsTrue(destination.Conditions))
                    {
                        continue;
                    }
                    if (IsPlayerEntry(destination))
                    {
                        playerEntries.Add(destination);
                    }
                    else
                    {
                        lines.Add(destination);
                    }
                }
            }

            if (lines.Count > 0)
            {
                PlayEntry(lines[0]);
            }
            else if (playerEntries.Count > 0)
            {
                Response[] responses = new Response[playerEntries.Count];
                for (int i = 0; i < responses.Length; i++)
                {
                    string menuText = Field.LookupValue(playerEntries[i].fields, "Menu Text");
                    responses[i] = new Response(new FormattedText(string.IsNullOrEmpty(menuText) ? playerEntries[i].DialogueText : menuText), playerEntries[i]);
                }
                m_WaitingForResponse = true;
                Inform("OnConversationResponseMenu", responses);
                if (m_IsConversationActive)
                {
                    m_DialogueUI.ShowResponses(m_Subtitle, responses, 0f);
                }
            }
            else
            {
                StopConversation();
            }
        }

        #endregion

        #region Helpers

        /// <summary>Sends a message to the dialogue manager's object and to the dialogue UI's.</summary>
        private void Inform(string message, object argument)
        {
            GameObject uiObject = m_DialogueUI is Component ? ((Component)m_DialogueUI).gameObject : null;
            gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            if (uiObject != null && uiObject != gameObject)
            {
                uiObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }

        private IDialogueUI FindDialogueUI()
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour is IDialogueUI)
                {
                    return (IDialogueUI)behaviour;
                }
            }
            foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour is IDialogueUI)
                {
                    return (IDialogueUI)behaviour;
                }
            }
            return null;
        }

        private Actor GetActor(DialogueEntry entry, string fieldTitle)
        {
            string value = Field.LookupValue(entry.fields, fieldTitle);
            if (string.IsNullOrEmpty(value) && m_Conversation != null)
            {
                value = m_Conversation.LookupValue(fieldTitle);
            }
            int actorID;
            return int.TryParse(value, out actorID) ? MasterDatabase.GetActor(actorID) : null;
        }

        private CharacterInfo GetCharacterInfo(DialogueEntry entry, string fieldTitle)
        {
            Actor actor = GetActor(entry, fieldTitle);
            return new CharacterInfo(actor != null ? actor.Name : null);
        }

        private bool IsPlayerEntry(DialogueEntry entry)
        {
            Actor actor = GetActor(entry, "Actor");
            return actor != null && actor.IsPlayer;
        }

        #endregion
    }
}
