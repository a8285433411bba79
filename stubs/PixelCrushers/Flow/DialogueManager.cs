// Stand-in for the Dialogue System's DialogueManager: the static access to the scene's dialogue
// manager (the DialogueSystemController, made on first use when the scene has none), its master
// database, and the conversations and alerts started through it.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        private static DialogueSystemController s_Instance;

        public static DialogueSystemController Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = Object.FindObjectOfType<DialogueSystemController>();
                }
                if (s_Instance == null)
                {
                    s_Instance = new GameObject("Dialogue Manager").AddComponent<DialogueSystemController>();
                }
                return s_Instance;
            }
        }

        public static DialogueDatabase MasterDatabase
        {
            get { return Instance.MasterDatabase; }
        }

        public static void StartConversation(string title)
        {
            Instance.StartConversation(title);
        }

        public static void ShowAlert(string message)
        {
            Instance.ShowAlert(message);
        }
    }
}
