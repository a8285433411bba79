// Stand-in for UnityEngine.RuntimeAnimatorController: the state machine an Animator runs. Unity
// builds it in the editor; here it is data (its serialized fields, or set by the host through the
// public fields below, which are the stand-in's own): the states with their length and the state
// that follows when it has played through, the default state, and the transitions a trigger or a
// true bool parameter starts. A blank controller has no states.
using System;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        [Serializable]
        public class State
        {
            public string name;
            // Seconds the state plays at speed 1; 0 or less plays forever.
            public float length;
            // The state entered when this one has played through; empty for none.
            public string next;
        }

        [Serializable]
        public class Transition
        {
            // The state it leaves; empty for any state.
            public string from;
            // The trigger (consumed when it fires) or bool parameter that must be set.
            public string parameter;
            public string to;
            // Seconds the transition takes at speed 1.
            public float duration;
        }

        public string defaultState;
        public State[] states = new State[0];
        public Transition[] transitions = new Transition[0];

        // The controller whose states an Animator uses (an override controller uses its base's).
        internal virtual RuntimeAnimatorController StateMachine
        {
            get { return this; }
        }

        internal State FindState(string stateName)
        {
            if (states == null || stateName == null)
            {
                return null;
            }
            foreach (State s in states)
            {
                if (s != null && s.name == stateName)
                {
                    return s;
                }
            }
            return null;
        }

        // The state whose short name or "Base Layer." full path hashes to the given value.
        internal State FindState(int hash)
        {
            if (states == null)
            {
                return null;
            }
            foreach (State s in states)
            {
                if (s != null && (Animator.StringToHash(s.name) == hash || Animator.StringToHash(Animator.BaseLayerPrefix + s.name) == hash))
                {
                    return s;
                }
            }
            return null;
        }

        internal State DefaultState
        {
            get
            {
                State s = FindState(defaultState);
                if (s == null && states != null && states.Length > 0)
                {
                    s = states[0];
                }
                return s;
            }
        }
    }
}
