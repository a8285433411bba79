// Stand-in for the Dialogue System's FormattedText: the text of a line or a response as shown.
namespace PixelCrushers.DialogueSystem
{
    public class FormattedText
    {
        public string text;

        internal FormattedText(string text)
        {
            this.text = text;
        }
    }
}
