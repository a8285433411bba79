// Stand-in for UnityEngine.GUILayoutUtility: GetLastRect gives the size of the last control or
// group laid out. The stand-in's layout only measures: a control is as big as its style's CalcSize
// of its text; a horizontal group is as wide as the sum and as high as the tallest of its content,
// a vertical group the other way round, plus the group style's padding. Positions are not computed
// (nothing is drawn), so the rect starts at 0, 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayoutUtility
    {
        private sealed class Group
        {
            public bool Horizontal;
            public GUIStyle Style;
            public float Width;
            public float Height;
        }

        private static readonly Stack<Group> s_Groups = new Stack<Group>();
        private static Rect s_LastRect = new Rect(0f, 0f, 1f, 1f);

        public static Rect GetLastRect()
        {
            return s_LastRect;
        }

        internal static void BeginGroup(bool horizontal, GUIStyle style)
        {
            s_Groups.Push(new Group { Horizontal = horizontal, Style = style ?? GUIStyle.none });
        }

        internal static void EndGroup()
        {
            if (s_Groups.Count == 0)
            {
                Debug.LogError("GUILayout: an End call has no matching Begin call");
                return;
            }
            Group g = s_Groups.Pop();
            RectOffset padding = g.Style.padding;
            Add(new Vector2(g.Width + padding.left + padding.right, g.Height + padding.top + padding.bottom));
        }

        // Lays out a control of this size in the current group.
        internal static void Add(Vector2 size)
        {
            s_LastRect = new Rect(0f, 0f, size.x, size.y);
            if (s_Groups.Count == 0)
            {
                return;
            }
            Group g = s_Groups.Peek();
            if (g.Horizontal)
            {
                g.Width += size.x;
                g.Height = Mathf.Max(g.Height, size.y);
            }
            else
            {
                g.Height += size.y;
                g.Width = Mathf.Max(g.Width, size.x);
            }
        }

        // Empty space along the current group's direction.
        internal static void AddSpace(float pixels)
        {
            if (s_Groups.Count == 0)
            {
                return;
            }
            Group g = s_Groups.Peek();
            if (g.Horizontal)
            {
                g.Width += pixels;
            }
            else
            {
                g.Height += pixels;
            }
        }

        internal static void Reset()
        {
            s_Groups.Clear();
            s_LastRect = new Rect(0f, 0f, 1f, 1f);
        }
    }
}
