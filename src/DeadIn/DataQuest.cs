using System;

namespace DeadIn
{
    /// <summary>
    /// One quest of the quest log. It is given (can be displayed) when its game flag
    /// ("QUEST_" + id) is set, and validated when the story moves on to a later step of the same
    /// line: "ELOF-STEP-3" is validated once "ELOF-STEP-4" is given. Changed tells which of the two
    /// states moved.
    /// </summary>
    public class DataQuest
    {
        #region Types

        public class ChangedEventArgs : EventArgs
        {
            public enum E_EventID
            {
                CanBeDisplayed,
                Validated,
            }

            public E_EventID EventID;
            public bool Value;

            public ChangedEventArgs(E_EventID eventID, bool value)
            {
                EventID = eventID;
                Value = value;
            }
        }

        #endregion

        #region Fields

        private readonly string _id;
        private readonly string _line;
        private readonly int _step;
        private bool _canBeDisplayed;
        private bool _validated;

        #endregion

        #region Constructor

        /// <summary>
        /// The id ends with the step number of its line ("GENERAL-STEP-1": line "GENERAL-STEP",
        /// step 1); an id without one is a line of a single step.
        /// </summary>
        public DataQuest(string id)
        {
            _id = id;

            int dash = id.LastIndexOf('-');
            int step;
            if (dash > 0 && int.TryParse(id.Substring(dash + 1), out step))
            {
                _line = id.Substring(0, dash);
                _step = step;
            }
            else
            {
                _line = id;
                _step = 0;
            }
        }

        #endregion

        #region Accessors

        public event Action<DataQuest, ChangedEventArgs> Changed;

        public string _Id
        {
            get { return _id; }
        }

        public string _FlagId
        {
            get { return Constants.__GAMEFLAGS_QUEST_PREFIX + _id; }
        }

        public string _Line
        {
            get { return _line; }
        }

        public int _Step
        {
            get { return _step; }
        }

        public string _Description
        {
            get { return Localization.Get(string.Format("Quest_{0}_Description", _id)); }
        }

        public bool _CanBeDisplayed
        {
            get { return _canBeDisplayed; }
        }

        public bool _Validated
        {
            get { return _validated; }
        }

        #endregion

        #region State

        /// <summary>
        /// Sets whether the quest is given; notify false sets it without raising Changed (the
        /// state read from the flags when the quests are set up).
        /// </summary>
        public void SetCanBeDisplayed(bool value, bool notify)
        {
            if (_canBeDisplayed == value)
            {
                return;
            }
            _canBeDisplayed = value;
            if (notify && Changed != null)
            {
                Changed(this, new ChangedEventArgs(ChangedEventArgs.E_EventID.CanBeDisplayed, value));
            }
        }

        public void SetValidated(bool value, bool notify)
        {
            if (_validated == value)
            {
                return;
            }
            _validated = value;
            if (notify && Changed != null)
            {
                Changed(this, new ChangedEventArgs(ChangedEventArgs.E_EventID.Validated, value));
            }
        }

        #endregion
    }
}
