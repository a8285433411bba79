// Stand-in for the Dialogue System's SequencerCommand: the base of a command of an entry's Sequence
// ("Name(param, ...)" runs the component SequencerCommandName). The engine starts it as any
// component (Start before its first Update); it reads its parameters with GetParameter and ends with
// Stop, which removes it and lets the line go on once every command of the sequence has ended.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class SequencerCommand : MonoBehaviour
    {
        private Sequencer m_Sequencer;
        private string[] m_Parameters;
        private bool m_Stopped;

        internal bool IsStopped
        {
            get { return m_Stopped; }
        }

        internal void Initialize(Sequencer sequencer, string[] parameters)
        {
            m_Sequencer = sequencer;
            m_Parameters = parameters;
        }

        /// <summary>The parameter at this position (trimmed), or null when there are fewer.</summary>
        protected string GetParameter(int i)
        {
            return (m_Parameters != null && i >= 0 && i < m_Parameters.Length) ? m_Parameters[i] : null;
        }

        /// <summary>Ends the command: it is removed and the sequence no longer waits for it.</summary>
        protected void Stop()
        {
            if (m_Stopped)
            {
                return;
            }
            m_Stopped = true;
            Destroy(this);
            if (m_Sequencer != null)
            {
                m_Sequencer.CommandStopped(this);
            }
        }

        /// <summary>Ends the command from outside, when its conversation stops.</summary>
        internal void Cancel()
        {
            if (m_Stopped)
            {
                return;
            }
            m_Stopped = true;
            Destroy(this);
        }
    }
}
