// Stand-in for UnityEngine.GUILayout: immediate-mode controls laid out in areas and groups.
// Nothing is drawn. Labels and text fields are measured (see GUILayoutUtility) and recorded for the
// host (see StandIn.GuiHost). Button is true on the mouse release of a click the host queued on
// its text. A text field with keyboard focus keeps its text in its TextEditor and applies the
// current key event to it (a field just given focus first selects all its text, so typing replaces
// it, as in Unity); TextField returns the field's text (its argument when it has no focus).
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
            GUILayoutUtility.BeginGroup(false, GUIStyle.none);
        }

        public static void EndArea()
        {
            GUILayoutUtility.EndGroup();
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            GUILayoutUtility.BeginGroup(true, GUIStyle.none);
        }

        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
        {
            GUILayoutUtility.BeginGroup(true, style);
        }

        public static void EndHorizontal()
        {
            GUILayoutUtility.EndGroup();
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
            GUILayoutUtility.BeginGroup(false, style);
        }

        public static void EndVertical()
        {
            GUILayoutUtility.EndGroup();
        }

        // The scroll position does not change: there is no mouse wheel or scroll bar to move it.
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            GUILayoutUtility.BeginGroup(false, GUI.skin.scrollView);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            GUILayoutUtility.EndGroup();
        }

        public static void Space(float pixels)
        {
            GUILayoutUtility.AddSpace(pixels);
        }

        public static void FlexibleSpace()
        {
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption(GUILayoutOption.Kind.StretchWidth, expand);
        }

        public static GUILayoutOption ExpandHeight(bool expand)
        {
            return new GUILayoutOption(GUILayoutOption.Kind.StretchHeight, expand);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(text, GUI.skin.label, options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.TakeNextControlName();
            Measure(text, style);
            StandIn.GuiHost.Record("label", text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.TakeNextControlName();
            Measure(text, GUI.skin.button);
            StandIn.GuiHost.Record("button", text);
            return Event.current.type == EventType.MouseUp && StandIn.GuiHost.TakeClick(text);
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            string name = GUI.TakeNextControlName();
            string result = text ?? string.Empty;
            if (name != null && name == GUI.GetNameOfFocusedControl())
            {
                TextEditor editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUI.ControlId(name));
                if (editor.text != result)
                {
                    editor.text = result;
                }
                if (editor.m_FocusCount != GUI.FocusCount)
                {
                    editor.m_FocusCount = GUI.FocusCount;
                    editor.OnFocus();
                }
                Event e = Event.current;
                if (editor.HandleKey(e))
                {
                    e.Use();
                }
                result = editor.text;
            }
            Measure(result, GUI.skin.textField);
            StandIn.GuiHost.Record(name == null ? "textfield" : "textfield " + name, result);
            return result;
        }

        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.TakeNextControlName();
            Measure(text, style);
            StandIn.GuiHost.Record("textarea", text);
            return text;
        }

        private static void Measure(string text, GUIStyle style)
        {
            GUILayoutUtility.Add((style ?? GUIStyle.none).CalcSize(new GUIContent(text)));
        }
    }
}
