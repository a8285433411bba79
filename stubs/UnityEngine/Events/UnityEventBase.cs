// Stand-in for UnityEngine.Events.UnityEventBase: the ordered list of runtime listeners that
// UnityEvent and its generic forms add to, remove from and call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> m_Listeners;

        private List<Delegate> Listeners
        {
            get
            {
                if (m_Listeners == null)
                {
                    m_Listeners = new List<Delegate>();
                }
                return m_Listeners;
            }
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        internal void AddDelegate(Delegate listener)
        {
            if (listener != null)
            {
                Listeners.Add(listener);
            }
        }

        // Removes every registration of this listener (same target and method).
        internal void RemoveDelegate(Delegate listener)
        {
            if (listener != null)
            {
                Listeners.RemoveAll(d => d.Equals(listener));
            }
        }

        // The listeners at the time of the call, in the order they were added: a listener added or
        // removed while the event runs takes effect from the next Invoke.
        internal Delegate[] Snapshot()
        {
            return m_Listeners == null ? new Delegate[0] : m_Listeners.ToArray();
        }
    }
}
