// Stand-in for UnityEngine.GUIStyle: how a GUI control looks (font size, margin, padding,
// alignment, clipping). Nothing is drawn; CalcSize measures text with a plain fixed-width font
// model (each character 0.6 of the font size wide, lines 1.2 of it high) plus the padding. A string
// converts to the current skin's style of that name, as in Unity.
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyle
    {
        private const int DefaultFontSize = 13;

        [SerializeField] private string m_Name = string.Empty;
        [SerializeField] private int m_FontSize;
        [SerializeField] private RectOffset m_Margin = new RectOffset();
        [SerializeField] private RectOffset m_Padding = new RectOffset();
        [SerializeField] private TextAnchor m_Alignment;
        [SerializeField] private TextClipping m_Clipping;

        public GUIStyle()
        {
        }

        internal GUIStyle(string name, RectOffset margin, RectOffset padding)
        {
            m_Name = name;
            m_Margin = margin;
            m_Padding = padding;
        }

        internal static readonly GUIStyle none = new GUIStyle("none", new RectOffset(), new RectOffset());

        public string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // 0 means the font's default size.
        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public RectOffset margin
        {
            get { return m_Margin ?? (m_Margin = new RectOffset()); }
            set { m_Margin = value; }
        }

        public RectOffset padding
        {
            get { return m_Padding ?? (m_Padding = new RectOffset()); }
            set { m_Padding = value; }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        public TextClipping clipping
        {
            get { return m_Clipping; }
            set { m_Clipping = value; }
        }

        public Vector2 CalcSize(GUIContent content)
        {
            string text = content == null || content.text == null ? string.Empty : content.text;
            float size = m_FontSize > 0 ? m_FontSize : DefaultFontSize;
            int longest = 0;
            int lines = 1;
            int current = 0;
            foreach (char c in text)
            {
                if (c == '\n')
                {
                    lines++;
                    current = 0;
                    continue;
                }
                current++;
                if (current > longest)
                {
                    longest = current;
                }
            }
            return new Vector2(
                longest * size * 0.6f + padding.left + padding.right,
                lines * size * 1.2f + padding.top + padding.bottom);
        }

        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.GetStyle(str);
        }

        public override string ToString()
        {
            return "GUIStyle '" + m_Name + "'";
        }
    }
}
