// The host's side of the immediate-mode GUI stand-in (not a Unity type). Unity's GUI gets clicks
// and keys from the window system and draws on screen; here the host queues a button click by the
// button's text, delivers keys by setting Event.current (see Event) and reads back the controls
// drawn in the last frame's Repaint pass: the renderer's stand-in.
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class GuiHost
    {
        private static readonly List<string> s_Clicks = new List<string>();
        private static readonly List<KeyValuePair<string, string>> s_Controls = new List<KeyValuePair<string, string>>();
        private static int s_ControlsFrame = -1;

        // Queues a click on the button showing this text: the next frame's input events hold a mouse
        // press and release, and the Button call with this text returns true on the release.
        public static void Click(string buttonText)
        {
            s_Clicks.Add(buttonText);
        }

        // The controls drawn in the last frame's Repaint pass, in order: the kind ("label", "button",
        // "textarea", "textfield" or "textfield <name>") and the text shown; none if that pass drew
        // nothing.
        public static IList<KeyValuePair<string, string>> Controls
        {
            get { return s_ControlsFrame == Time.frameCount ? s_Controls.AsReadOnly() : new List<KeyValuePair<string, string>>().AsReadOnly(); }
        }

        // Forgets clicks, drawn controls, focus, text field states, skin and the current event (between tests).
        public static void Reset()
        {
            s_Clicks.Clear();
            s_Controls.Clear();
            s_ControlsFrame = -1;
            GUI.Reset();
            GUIUtility.Reset();
            GUILayoutUtility.Reset();
            Event.current = null;
        }

        internal static bool TakeClick(string buttonText)
        {
            return s_Clicks.Remove(buttonText);
        }

        internal static bool ClickQueued
        {
            get { return s_Clicks.Count > 0; }
        }

        // A click that no button of the frame took falls where no button is.
        internal static void ForgetClicks()
        {
            s_Clicks.Clear();
        }

        internal static void Record(string kind, string text)
        {
            if (Event.current.type != EventType.Repaint)
            {
                return;
            }
            if (s_ControlsFrame != Time.frameCount)
            {
                s_Controls.Clear();
                s_ControlsFrame = Time.frameCount;
            }
            s_Controls.Add(new KeyValuePair<string, string>(kind, text));
        }
    }
}
