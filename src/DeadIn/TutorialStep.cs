using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DeadIn
{
    /// <summary>
    /// This class will manage everything related to a tutorial TutorialStep (a single step of a tutorial)<br/>
    /// Please use the builder pattern to create this TutorialStep in the TutorialManager<br/>
    /// </summary>
    public class TutorialStep
    {
        protected DataCondition _inCondition = null;
        protected DataCondition _outCondition = null;
        protected bool _inside = false;

        protected Dictionary<string, bool> _inFlagChanges = new Dictionary<string, bool>();

        protected Dictionary<string, bool> _outFlagChanges = new Dictionary<string, bool>();

        #region Builder methods

        /// <summary>
        /// The in-condition may be null, in which case Init subscribes nothing for it and the step
        /// can only be entered by calling StepInside directly.
        /// </summary>
        public TutorialStep(DataCondition condition)
        {
            _inCondition = condition;
        }

        public TutorialStep SetOutCondition(DataCondition outCondition)
        {
            _outCondition = outCondition;

            return this;
        }

        public TutorialStep AddInFlagChange(string flagID, bool value = true)
        {
            if (null != flagID)
            {
                // Indexer assignment, so a repeated flag ID overwrites the earlier value instead
                // of throwing; a null ID is silently skipped.
                _inFlagChanges[flagID] = value;
            }

            return this;
        }

        public TutorialStep AddOutFlagChange(string flagID, bool value = true)
        {
            if (null != flagID)
            {
                _outFlagChanges[flagID] = value;
            }

            return this;
        }

        #endregion // Builder methods
        /// <summary>
        /// This function setup and init this step for execution
        /// </summary>
        public void Init() 
        {
            if (null != _inCondition)
            {
                // Dynamic events are set so Changed is raised on state changes that
                // OnConditionChanged relies on.
                _inCondition.EventsType = E_DataConditionEventsType.Dynamic;
                _inCondition.Changed += OnConditionChanged;
                // Marks the step as inside without applying the in flag changes, so a condition
                // already true at init never triggers StepInside.
                if (_inCondition.IsConditionMet())
                {
                    _inside = true;
                }
            }
            if (null != _outCondition)
            {
                _outCondition.EventsType = E_DataConditionEventsType.Dynamic;
                _outCondition.Changed += OnConditionChanged;
            }
        }

        /// <summary>
        /// This function will start the step and trigger any flag change contained in this._inFlagChanges
        /// </summary>
        public void StepInside()
        {
            _inside = true;
            foreach (var flagChange in _inFlagChanges)
            {
                // Flags not found in GameFlags are skipped without error.
                var flag = TPSingleton<GameFlags>.Get(false).GetFlag(flagChange.Key);
                if (null != flag)
                {
                    flag.value = flagChange.Value;
                }
            }
        }

        /// <summary>
        /// This function will exit the step and trigger any flag change contained in this._outFlagChanges
        /// </summary>
        public void StepOutside()
        {
            foreach (var flagChange in _outFlagChanges)
            {
                var flag = TPSingleton<GameFlags>.Get(false).GetFlag(flagChange.Key);
                if (null != flag)
                {
                    flag.value = flagChange.Value;
                }
            }
            // Cleared after the flag changes, so _inside is still true while the out flags are
            // being written.
            _inside = false;
        }

        /// <summary>
        /// This function remove the sub from conditions event when destroy
        /// </summary>
        public void OnDestroy() 
        {
            if (null != _inCondition)
            {
                _inCondition.Changed -= OnConditionChanged;
            }
            if (null != _outCondition)
            {
                _outCondition.Changed -= OnConditionChanged;
            }
        }

        /// <summary>
        /// This function will raise every time a condition change state (got true or false)
        /// </summary>
        protected void OnConditionChanged(DataCondition sender, bool value)
        {
            // Step in
            if (!_inside)
            {
                // Only a change of the in-condition to true can enter the step; out-condition
                // events while outside are ignored.
                if (sender == _inCondition && value) // In
                {
                    StepInside();
                    // Step out
                    if (null != _outCondition && _outCondition.IsConditionMet()) // if _inCondition and _outCondition change during the same frame, don't trigger the effects of going outside and be still inside
                    {
                        StepOutside();
                    }
                }
            }
            // Step out
            else
            {
                // With no out-condition, any condition turning false exits the step, and only the
                // in-condition is subscribed then, so the in-condition going false is the exit.
                if ((_outCondition == null && value == false)
                    || (sender == _outCondition 
                        && value))
                {
                    StepOutside();
                }
            }
        }
    }
}
