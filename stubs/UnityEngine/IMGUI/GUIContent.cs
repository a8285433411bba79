// Stand-in for UnityEngine.GUIContent: the text a GUI control shows (here, what a style measures).
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }
}
