/*
 * Adds debugging to the dialogue popup: an inspector settings object (conversation and actor to
 * start, effects list, ignoring the loc file, dev-console logs), keyboard shortcuts handled in
 * DebugInputs, a context-menu command that runs an effects list, and a dev-console toggle for
 * dialogue logs.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

public partial class DialoguePopup : FadingPopup
{
    [System.Serializable]
    public class DialoguePopupDebug
    {
        public string DialogueToStartTitle;
        public int DialogueToStartId;
        public string CurrentActorId = "Eirik";
        public string EffectListId;

        [Tooltip("When true, the loc file will be completely ignored (i.e. only the text input directly in the Dialogue System will be used.)\n" +
        "Use this when editing an existing dialogue, to be able to try it out before finalizing by editing the loc file istelf.")]
        public bool IgnoreLocFile = false;

        /// <summary>
        /// Reports true only when the flag is set and Get(true) yields a dev console; the setter
        /// stores only the flag.
        /// </summary>
        public bool DevConsoleLogs
        {
            get
            {
                return TPSingleton<DevConsoleHolder>.Get(true) && _debugConsoleLogs;
            }
            set
            {
                _debugConsoleLogs = value;
            }
        }

        public bool DebugConsoleLogsChoices = true; // inverted when triggered

        public bool HideSubtitle
        {
            get
            {
                return _hideSubtitle;
            }
            set
            {
                _hideSubtitle = value;
            }
        }
        private bool _hideSubtitle = false;
        protected bool _debugConsoleLogs = false;
    }

    /// <summary>Variables meant to be used to debug features</summary>
    public DialoguePopupDebug CustomDebug;

    /// <summary>
    /// D without left shift starts the debug dialogue when the popup is hidden, by title if one is
    /// set and otherwise by id lookup. When the popup is visible, it stops the running conversation
    /// instead.
    /// </summary>
    protected override void DebugInputs()
    {
        base.DebugInputs();

        // Displays Dialogue from IDs fields (dial title under condition of dial id if the right id is specified)
        if (!Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.D))
        {
            if (!_Visible)
            {
                if (!string.IsNullOrEmpty(CustomDebug.DialogueToStartTitle))
                {
                    var actor = TPSingleton<CharactersManager>.Get().GetCharacter(CustomDebug.CurrentActorId, false);
                    StartDialogue(CustomDebug.DialogueToStartTitle, actor);
                }
                else
                {
                    var dialTitleFromId = DialogueHelpers.GetConversationTitleFromId(CustomDebug.DialogueToStartId);
                    if (!string.IsNullOrEmpty(dialTitleFromId))
                    {
                        var actor = TPSingleton<CharactersManager>.Get().GetCharacter(CustomDebug.CurrentActorId, false);
                        StartDialogue(dialTitleFromId, actor);
                    }
                    else
                    {
                        TPDebug.LogError("Couldn't find a conversation for id " + CustomDebug.DialogueToStartId, this);
                    }
                }
            }
            else
            {
                DialogueManager.Instance.StopConversation();
            }
        }

        // Left shift+T toggles the subtitle box. Every other child of the text container is
        // deactivated, while the text and prompt labels are only disabled.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.T))
        {
            CustomDebug.HideSubtitle = !CustomDebug.HideSubtitle;
            foreach (var o in _textContainerAnim.transform)
            {
                var transform = (Transform)o;
                if (transform != _textLbl.transform && transform != _clickToContinueLbl.transform)
                {
                    transform.gameObject.SetActive(!CustomDebug.HideSubtitle);
                }
            }
            _clickToContinueLbl.enabled = !CustomDebug.HideSubtitle;
            _textLbl.enabled = !CustomDebug.HideSubtitle;
        }
    }

    /// <summary>
    /// Runs the effects list named in the debug settings on the debug actor, logging an error and
    /// returning if no list has that id.
    /// </summary>
    [ContextMenu("StartDialogueWithEffectList")]
    private void StartDialDebug()
    {
        var list = DataLookup.GetEffectsList(CustomDebug.EffectListId);
        if (list == null)
        {
            TPDebug.LogError("Dialogue effect list " + CustomDebug.EffectListId + " doesn't exists");
            return;
        }

        var actor = TPSingleton<CharactersManager>.Get().GetCharacter(CustomDebug.CurrentActorId, false);

        list.Execute(new List<CharacterEntity> { actor });
        TPDebug.Log("--Debug Command-- Start Dialogue", this);
    }

    /// <summary>
    /// Exposed as the static, readable and writable dev-console command "DialogueLogs".
    /// </summary>
    [DevConsoleCommand(Name = "DialogueLogs", Options = DevConsoleCommandOptions.ForceStatic | DevConsoleCommandOptions.CanRead | DevConsoleCommandOptions.CanWrite)]
    private bool DevConsoleLogs
    {
        get
        {
            return CustomDebug.DevConsoleLogs;
        }
        set
        {
            CustomDebug.DevConsoleLogs = value;
        }
    }
}
