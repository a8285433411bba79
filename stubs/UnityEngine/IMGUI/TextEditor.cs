// Stand-in for UnityEngine.TextEditor: the editing state of a GUI text field (its text, cursor and
// selection), kept by GUIUtility.GetStateObject for the focused field; GUILayout.TextField edits it
// with the key events it receives.
namespace UnityEngine
{
    /// <summary>
    /// Only typed characters, Backspace, Delete, the left and right arrows, Home and End are
    /// handled. Unity's editor also has Shift selection, word movement, undo and the clipboard;
    /// this stub has none of these. Here, an arrow key just collapses the selection onto the moved
    /// cursor.
    /// </summary>
    public class TextEditor
    {
        private string m_Text = string.Empty;
        private int m_CursorIndex;
        private int m_SelectIndex;
        internal int m_FocusCount = -1;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                m_CursorIndex = Clamp(m_CursorIndex);
                m_SelectIndex = Clamp(m_SelectIndex);
            }
        }

        public int cursorIndex
        {
            get { return m_CursorIndex; }
            set { m_CursorIndex = Clamp(value); }
        }

        public int selectIndex
        {
            get { return m_SelectIndex; }
            set { m_SelectIndex = Clamp(value); }
        }

        public void MoveTextEnd()
        {
            m_CursorIndex = m_Text.Length;
            m_SelectIndex = m_Text.Length;
        }

        // A single-line field given keyboard focus selects all its text, so typing replaces it.
        internal void OnFocus()
        {
            m_SelectIndex = 0;
            m_CursorIndex = m_Text.Length;
        }

        // Handles one key event for a single-line field; true if it changed or moved something.
        internal bool HandleKey(Event e)
        {
            if (e.type != EventType.KeyDown)
            {
                return false;
            }
            // Any printable character except DEL replaces the selection, so typing 'a' right after
            // OnFocus turns the whole text into "a".
            if (e.character >= ' ' && e.character != (char)127)
            {
                ReplaceSelection(e.character.ToString());
                return true;
            }
            switch (e.keyCode)
            {
                case KeyCode.Backspace:
                    if (!DeleteSelection() && m_CursorIndex > 0)
                    {
                        m_Text = m_Text.Remove(m_CursorIndex - 1, 1);
                        m_CursorIndex--;
                        m_SelectIndex = m_CursorIndex;
                    }
                    return true;
                case KeyCode.Delete:
                    if (!DeleteSelection() && m_CursorIndex < m_Text.Length)
                    {
                        m_Text = m_Text.Remove(m_CursorIndex, 1);
                    }
                    return true;
                case KeyCode.LeftArrow:
                    m_CursorIndex = Clamp(m_CursorIndex - 1);
                    m_SelectIndex = m_CursorIndex;
                    return true;
                case KeyCode.RightArrow:
                    m_CursorIndex = Clamp(m_CursorIndex + 1);
                    m_SelectIndex = m_CursorIndex;
                    return true;
                case KeyCode.Home:
                    m_CursorIndex = 0;
                    m_SelectIndex = 0;
                    return true;
                case KeyCode.End:
                    MoveTextEnd();
                    return true;
                default:
                    return false;
            }
        }

        private void ReplaceSelection(string inserted)
        {
            DeleteSelection();
            m_Text = m_Text.Insert(m_CursorIndex, inserted);
            m_CursorIndex += inserted.Length;
            m_SelectIndex = m_CursorIndex;
        }

        private bool DeleteSelection()
        {
            if (m_CursorIndex == m_SelectIndex)
            {
                return false;
            }
            int start = m_CursorIndex < m_SelectIndex ? m_CursorIndex : m_SelectIndex;
            int length = m_CursorIndex < m_SelectIndex ? m_SelectIndex - m_CursorIndex : m_CursorIndex - m_SelectIndex;
            m_Text = m_Text.Remove(start, length);
            m_CursorIndex = start;
            m_SelectIndex = start;
            return true;
        }

        private int Clamp(int index)
        {
            if (index < 0)
            {
                return 0;
            }
            return index > m_Text.Length ? m_Text.Length : index;
        }
    }
}
