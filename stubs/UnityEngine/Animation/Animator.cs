// Stand-in for UnityEngine.Animator: runs its controller's state machine (see
// RuntimeAnimatorController) on the engine's clock. SetTrigger/SetBool/SetFloat store parameters;
// a set trigger or true bool starts the transitions that name it; a state that has played through
// moves to its next state; Play and CrossFade go to a state by name or hash. The state advances
// when it is read, by the game time elapsed since, times speed, while the Animator is active and
// enabled; disabling it forgets its state and parameters, as Unity does. Without a controller it is
// not initialized and stays in no state.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal const string BaseLayerPrefix = "Base Layer.";

        [SerializeField] private RuntimeAnimatorController m_Controller;

        private float m_Speed = 1f;
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        private RuntimeAnimatorController.State m_State;
        private float m_StateTime;
        private RuntimeAnimatorController.State m_NextState;
        private float m_TransitionLeft;
        private bool m_InTransition;
        private float m_LastUpdate;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                ResetState();
            }
        }

        public bool isInitialized
        {
            get { return StateMachine != null && isActiveAndEnabled; }
        }

        public float speed
        {
            get { return m_Speed; }
            set
            {
                Advance();
                m_Speed = value;
            }
        }

        public static int StringToHash(string name)
        {
            return (int)Crc32(name ?? string.Empty);
        }

        public void SetTrigger(string name)
        {
            // Names are not checked against the controller, so an unknown parameter, or any
            // parameter without a controller, is stored silently, where Unity logs a warning.
            Advance();
            m_Triggers.Add(StringToHash(name));
        }

        public void ResetTrigger(string name)
        {
            Advance();
            m_Triggers.Remove(StringToHash(name));
        }

        public void SetBool(string name, bool value)
        {
            Advance();
            m_Bools[StringToHash(name)] = value;
        }

        public void SetFloat(string name, float value)
        {
            Advance();
            m_Floats[StringToHash(name)] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored: there is one layer, so every index reads the base layer,
            // where Unity reports the given layer and logs an error for an index it lacks.
            Advance();
            if (m_State == null)
            {
                return new AnimatorStateInfo(0, 0);
            }
            return new AnimatorStateInfo(StringToHash(m_State.name), StringToHash(BaseLayerPrefix + m_State.name));
        }

        public bool IsInTransition(int layerIndex)
        {
            // As in GetCurrentAnimatorStateInfo, layerIndex is ignored and the single layer is
            // read.
            Advance();
            return m_InTransition;
        }

        // Goes to the state at once, normalizedTime (0..1) into it; from its start if not given.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // layer is ignored: the hash is looked up among the one state machine's states,
            // whatever layer is passed.
            Advance();
            RuntimeAnimatorController machine = StateMachine;
            RuntimeAnimatorController.State target = machine == null ? null : machine.FindState(stateNameHash);
            if (target == null)
            {
                Debug.LogWarning("Animator.Play: State could not be found");
                return;
            }
            float start = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Math.Max(0f, target.length);
            Enter(target, start);
        }

        // Moves to the state over a transition lasting the given fraction of the current state's length.
        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Advance();
            RuntimeAnimatorController machine = StateMachine;
            RuntimeAnimatorController.State target = machine == null ? null : machine.FindState(stateName);
            if (target == null)
            {
                Debug.LogWarning("Animator.CrossFade: State could not be found");
                return;
            }
            float length = m_State == null ? 0f : Math.Max(0f, m_State.length);
            StartTransition(target, normalizedTransitionDuration * length);
        }

        private RuntimeAnimatorController StateMachine
        {
            get { return m_Controller == null ? null : m_Controller.StateMachine; }
        }

        // Called by the engine when the Animator or its object is disabled.
        private void OnDisable()
        {
            ResetState();
        }

        private void ResetState()
        {
            m_State = null;
            m_NextState = null;
            m_InTransition = false;
            m_TransitionLeft = 0f;
            m_StateTime = 0f;
            m_Triggers.Clear();
            m_Bools.Clear();
            m_Floats.Clear();
        }

        private void Enter(RuntimeAnimatorController.State state, float time)
        {
            m_State = state;
            m_StateTime = time;
            m_InTransition = false;
            m_NextState = null;
            m_TransitionLeft = 0f;
        }

        private void StartTransition(RuntimeAnimatorController.State target, float seconds)
        {
            if (seconds <= 0f)
            {
                Enter(target, 0f);
                return;
            }
            m_InTransition = true;
            m_NextState = target;
            m_TransitionLeft = seconds;
        }

        // Plays the state machine forward to the current game time.
        private void Advance()
        {
            if (!isInitialized)
            {
                return;
            }
            RuntimeAnimatorController machine = StateMachine;
            float now = Time.time;
            if (m_State == null)
            {
                m_LastUpdate = now;
                RuntimeAnimatorController.State first = machine.DefaultState;
                if (first == null)
                {
                    return;
                }
                Enter(first, 0f);
            }
            float dt = Math.Max(0f, (now - m_LastUpdate) * m_Speed);
            m_LastUpdate = now;
            // Each step uses up part of dt; the bound stops a loop of zero-length states.
            for (int step = 0; step < 64; step++)
            {
                if (m_InTransition)
                {
                    if (dt < m_TransitionLeft)
                    {
                        m_TransitionLeft -= dt;
                        m_StateTime += dt;
                        return;
                    }
                    dt -= m_TransitionLeft;
                    Enter(m_NextState, 0f);
                    continue;
                }
                RuntimeAnimatorController.Transition fired = FindFiringTransition(machine);
                if (fired != null)
                {
                    StartTransition(machine.FindState(fired.to), fired.duration);
                    continue;
                }
                RuntimeAnimatorController.State next = string.IsNullOrEmpty(m_State.next) ? null : machine.FindState(m_State.next);
                if (next != null && m_State.length >= 0f && m_StateTime + dt >= m_State.length)
                {
                    dt -= Math.Max(0f, m_State.length - m_StateTime);
                    Enter(next, 0f);
                    continue;
                }
                m_StateTime += dt;
                return;
            }
        }

        private RuntimeAnimatorController.Transition FindFiringTransition(RuntimeAnimatorController machine)
        {
            if (machine.transitions == null)
            {
                return null;
            }
            foreach (RuntimeAnimatorController.Transition t in machine.transitions)
            {
                if (t == null || (!string.IsNullOrEmpty(t.from) && t.from != m_State.name) || machine.FindState(t.to) == null)
                {
                    continue;
                }
                int hash = StringToHash(t.parameter);
                if (m_Triggers.Remove(hash))
                {
                    return t;
                }
                bool on;
                if (m_Bools.TryGetValue(hash, out on) && on && t.to != m_State.name)
                {
                    return t;
                }
            }
            return null;
        }

        private static uint Crc32(string text)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(text))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
