// Stand-in for UnityEngine.GUIUtility: the id of the control with keyboard focus, and the state
// object a control keeps between OnGUI calls (a text field's TextEditor).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUIUtility
    {
        private static readonly Dictionary<int, object> s_StateObjects = new Dictionary<int, object>();

        // The focused control's id, 0 when none has focus.
        public static int keyboardControl
        {
            get { return GUI.FocusedControlId; }
        }

        // The control's state object of that type, created the first time.
        public static object GetStateObject(Type t, int controlID)
        {
            object state;
            if (!s_StateObjects.TryGetValue(controlID, out state) || state == null || state.GetType() != t)
            {
                state = Activator.CreateInstance(t);
                s_StateObjects[controlID] = state;
            }
            return state;
        }

        internal static void Reset()
        {
            s_StateObjects.Clear();
        }
    }
}
