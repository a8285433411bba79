// Stand-in for the Dialogue System's Response: one choice of a response menu, the text it shows and
// the player's dialogue entry it leads to.
namespace PixelCrushers.DialogueSystem
{
    public class Response
    {
        public FormattedText formattedText;
        public DialogueEntry destinationEntry;

        internal Response(FormattedText formattedText, DialogueEntry destinationEntry)
        {
            this.formattedText = formattedText;
            this.destinationEntry = destinationEntry;
        }
    }
}
