// Stand-in for UnityEngine.GUISkin: a set of GUI styles, the built-in ones (box, button, label,
// textField, textArea, scrollView) and the skin's custom styles; GetStyle finds one by name, case
// ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// GetStyle finds only the six built-in styles and the custom ones. Unity's skin also has
    /// window, toggle, slider and scrollbar styles, which give GUIStyle.none here, and unlike Unity
    /// there are no public box or textArea properties.
    /// </summary>
    public class GUISkin : ScriptableObject
    {
        [SerializeField] private GUIStyle m_box = new GUIStyle("box", new RectOffset(4, 4, 4, 4), new RectOffset(4, 4, 4, 4));
        [SerializeField] private GUIStyle m_button = new GUIStyle("button", new RectOffset(4, 4, 4, 4), new RectOffset(6, 6, 3, 3));
        [SerializeField] private GUIStyle m_label = new GUIStyle("label", new RectOffset(4, 4, 2, 2), new RectOffset(2, 2, 1, 2));
        [SerializeField] private GUIStyle m_textField = new GUIStyle("textfield", new RectOffset(4, 4, 2, 2), new RectOffset(3, 3, 1, 2));
        [SerializeField] private GUIStyle m_textArea = new GUIStyle("textarea", new RectOffset(4, 4, 2, 2), new RectOffset(3, 3, 1, 2));
        [SerializeField] private GUIStyle m_ScrollView = new GUIStyle("scrollview", new RectOffset(), new RectOffset(1, 1, 1, 1));
        [SerializeField] private GUIStyle[] m_CustomStyles = new GUIStyle[0];

        private readonly HashSet<string> m_ReportedMissing = new HashSet<string>();

        public GUIStyle button { get { return m_button; } set { m_button = value; } }
        public GUIStyle label { get { return m_label; } set { m_label = value; } }
        public GUIStyle textField { get { return m_textField; } set { m_textField = value; } }
        public GUIStyle scrollView { get { return m_ScrollView; } set { m_ScrollView = value; } }

        public GUIStyle[] customStyles
        {
            get { return m_CustomStyles; }
            set { m_CustomStyles = value; }
        }

        // The style of that name; GUIStyle.none with an error (logged once per name) if the skin
        // has none.
        public GUIStyle GetStyle(string styleName)
        {
            foreach (GUIStyle style in AllStyles())
            {
                if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            if (m_ReportedMissing.Add(styleName ?? string.Empty))
            {
                Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
            }
            return GUIStyle.none;
        }

        private IEnumerable<GUIStyle> AllStyles()
        {
            yield return m_box;
            yield return m_button;
            yield return m_label;
            yield return m_textField;
            yield return m_textArea;
            yield return m_ScrollView;
            if (m_CustomStyles != null)
            {
                foreach (GUIStyle style in m_CustomStyles)
                {
                    yield return style;
                }
            }
        }
    }
}
