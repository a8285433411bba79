// Stand-in for UnityEngine.AnimatorOverrideController: a controller that plays another
// controller's state machine with its own clips. The clips are art and are blank here, so it runs
// its base controller's states.
using System;

namespace UnityEngine
{
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;

        public AnimatorOverrideController()
        {
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            m_Controller = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        internal override RuntimeAnimatorController StateMachine
        {
            get { return m_Controller == null ? null : m_Controller.StateMachine; }
        }
    }
}
