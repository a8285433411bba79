// Stand-in for UnityEngine.GUI: the current skin and keyboard focus of the immediate-mode GUI.
// Controls are named with SetNextControlName; focus is held by name (FocusControl,
// GetNameOfFocusedControl) and each name has a stable control id. There is no renderer:
// DrawTexture draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static GUISkin s_Skin;
        private static GUISkin s_DefaultSkin;
        private static string s_NextControlName;
        private static string s_FocusedName;
        private static int s_FocusCount;
        private static readonly Dictionary<string, int> s_ControlIds = new Dictionary<string, int>();

        // The skin controls use; setting null goes back to the default skin.
        public static GUISkin skin
        {
            get
            {
                if (s_Skin == null)
                {
                    s_Skin = DefaultSkin;
                }
                return s_Skin;
            }
            set { s_Skin = value; }
        }

        private static GUISkin DefaultSkin
        {
            get
            {
                if (s_DefaultSkin == null)
                {
                    s_DefaultSkin = ScriptableObject.CreateInstance<GUISkin>();
                    s_DefaultSkin.name = "Default Skin";
                }
                return s_DefaultSkin;
            }
        }

        public static void SetNextControlName(string name)
        {
            s_NextControlName = name;
        }

        public static string GetNameOfFocusedControl()
        {
            return s_FocusedName ?? string.Empty;
        }

        // Gives keyboard focus to the control of that name (none for an empty name).
        public static void FocusControl(string name)
        {
            s_FocusedName = string.IsNullOrEmpty(name) ? null : name;
            s_FocusCount++;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
        }

        // Counts focus changes, so a text field knows when it has just been given focus.
        internal static int FocusCount
        {
            get { return s_FocusCount; }
        }

        internal static int FocusedControlId
        {
            get { return s_FocusedName == null ? 0 : ControlId(s_FocusedName); }
        }

        // The name given by SetNextControlName, which applies to the next control only.
        internal static string TakeNextControlName()
        {
            string name = s_NextControlName;
            s_NextControlName = null;
            return name;
        }

        internal static int ControlId(string name)
        {
            int id;
            if (!s_ControlIds.TryGetValue(name, out id))
            {
                id = s_ControlIds.Count + 1;
                s_ControlIds[name] = id;
            }
            return id;
        }

        internal static void Reset()
        {
            s_Skin = null;
            s_NextControlName = null;
            s_FocusedName = null;
            s_ControlIds.Clear();
        }
    }
}
