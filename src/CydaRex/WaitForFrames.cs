using UnityEngine;

namespace CydaRex
{
    /// <summary>
    /// Yield instruction that suspends a coroutine for a number of frames, counted with
    /// Time.frameCount. The count starts at the first poll of each wait, so one instance can be
    /// kept in a field and yielded again.
    /// </summary>
    public class WaitForFrames : CustomYieldInstruction
    {
        #region Fields

        protected int _frames;
        /// <summary>
        /// Frame at which the current wait ends; -1 while no wait is running.
        /// </summary>
        protected int _endFrame = -1;

        #endregion

        public WaitForFrames(int frames)
        {
            _frames = frames;
        }

        #region Properties

        public override bool keepWaiting
        {
            get
            {
                if (_endFrame < 0)
                {
                    _endFrame = Time.frameCount + _frames;
                }

                if (Time.frameCount < _endFrame)
                {
                    return true;
                }

                // Ready for the next yield of this same instance.
                _endFrame = -1;
                return false;
            }
        }

        #endregion
    }
}
