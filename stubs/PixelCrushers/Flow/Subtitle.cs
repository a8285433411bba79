// Stand-in for the Dialogue System's Subtitle: a line of the running conversation, with its speaker,
// its listener and the dialogue entry it comes from.
namespace PixelCrushers.DialogueSystem
{
    public class Subtitle
    {
        public CharacterInfo speakerInfo;
        public CharacterInfo listenerInfo;
        public DialogueEntry dialogueEntry;

        internal Subtitle(CharacterInfo speakerInfo, CharacterInfo listenerInfo, DialogueEntry dialogueEntry)
        {
            this.speakerInfo = speakerInfo;
            this.listenerInfo = listenerInfo;
            this.dialogueEntry = dialogueEntry;
        }
    }
}
