using System;
using System.Collections.Generic;

namespace DeadIn
{
    /// <summary>
    /// The quest log: the quest categories and their quests, kept in step with the quest flags
    /// (DataQuestsFlags). Init builds them for a game session once the flags are loaded, Clear
    /// lets them go when the session ends. Every change of a quest after Init is told through
    /// QuestChanged (the HUD queues them and plays them in turn).
    /// </summary>
    public static class DataQuests
    {
        #region Types

        public class QuestChangedEventArgs : EventArgs
        {
            public DataQuest.ChangedEventArgs ChangedEventArgs;
            public DataQuestCategory QuestCategory;
            public bool CategoryValidated;
            public DataQuest Quest;

            public QuestChangedEventArgs(DataQuestCategory category, DataQuest quest, DataQuest.ChangedEventArgs changedEventArgs)
            {
                QuestCategory = category;
                Quest = quest;
                ChangedEventArgs = changedEventArgs;
                CategoryValidated = category != null && category._Validated;
            }
        }

        #endregion

        #region Fields

        private static List<DataQuestCategory> _questCategories = new List<DataQuestCategory>();
        private static readonly Dictionary<string, GameFlag.FlagDelegateValue> _flagCallbacks = new Dictionary<string, GameFlag.FlagDelegateValue>();
        private static bool _inited;

        #endregion

        #region Accessors

        public static event Action<QuestChangedEventArgs> QuestChanged;

        public static List<DataQuestCategory> _QuestCategories
        {
            get { return _questCategories; }
        }

        #endregion

        #region Session

        /// <summary>
        /// Builds the quest log and reads each quest's state from the flags (without telling it),
        /// then follows the flags. Needs GameFlags inited.
        /// </summary>
        public static void Init()
        {
            if (_inited)
            {
                Clear();
            }

            GameFlags gameFlags = TPSingleton<GameFlags>.Get();
            if (gameFlags == null)
            {
                return;
            }

            _questCategories = CreateCategories();

            foreach (DataQuestCategory category in _questCategories)
            {
                foreach (DataQuest quest in category._Quests)
                {
                    GameFlag flag = gameFlags.GetFlag(quest._FlagId);
                    if (flag == null)
                    {
                        TPDebug.LogError(string.Format("DataQuests: no flag \"{0}\" for quest \"{1}\".", quest._FlagId, quest._Id));
                        continue;
                    }

                    quest.SetCanBeDisplayed(flag.value, false);

                    DataQuest followedQuest = quest;
                    GameFlag.FlagDelegateValue callback = value => OnQuestFlagChanged(followedQuest, value);
                    _flagCallbacks[quest._FlagId] = callback;
                    flag.ValueChanged += callback;

                    quest.Changed += OnQuestChanged;
                }
            }

            RefreshValidations(false);
            _inited = true;
        }

        /// <summary>
        /// Stops following the flags and empties the quest log.
        /// </summary>
        public static void Clear()
        {
            GameFlags gameFlags = TPSingleton<GameFlags>.Get(true);
            foreach (KeyValuePair<string, GameFlag.FlagDelegateValue> pair in _flagCallbacks)
            {
                GameFlag flag = gameFlags != null ? gameFlags.GetFlag(pair.Key) : null;
                if (flag != null)
                {
                    flag.ValueChanged -= pair.Value;
                }
            }
            _flagCallbacks.Clear();

            foreach (DataQuestCategory category in _questCategories)
            {
                foreach (DataQuest quest in category._Quests)
                {
                    quest.Changed -= OnQuestChanged;
                }
            }

            _questCategories = new List<DataQuestCategory>();
            _inited = false;
        }

        #endregion

        #region Internal

        /// <summary>
        /// The quests the game names, grouped by their line's owner (the part of the id before the
        /// first dash).
        /// </summary>
        private static List<DataQuestCategory> CreateCategories()
        {
            return new List<DataQuestCategory>()
            {
                new DataQuestCategory("GENERAL", new DataQuest("GENERAL-STEP-1"), new DataQuest("GENERAL-CAMP-1")),
                new DataQuestCategory("ELOF", new DataQuest("ELOF-STEP-3")),
                new DataQuestCategory("FREYJA", new DataQuest("FREYJA-STEP-2")),
            };
        }

        private static void OnQuestFlagChanged(DataQuest quest, bool value)
        {
            quest.SetCanBeDisplayed(value, true);
            RefreshValidations(true);
        }

        /// <summary>
        /// A quest is validated when a later step of its line is given.
        /// </summary>
        private static void RefreshValidations(bool notify)
        {
            foreach (DataQuestCategory category in _questCategories)
            {
                foreach (DataQuest quest in category._Quests)
                {
                    bool validated = false;
                    foreach (DataQuestCategory otherCategory in _questCategories)
                    {
                        foreach (DataQuest other in otherCategory._Quests)
                        {
                            if (other != quest && other._Line == quest._Line && other._Step > quest._Step && other._CanBeDisplayed)
                            {
                                validated = true;
                            }
                        }
                    }
                    quest.SetValidated(validated, notify);
                }
            }
        }

        private static void OnQuestChanged(DataQuest quest, DataQuest.ChangedEventArgs args)
        {
            if (QuestChanged == null)
            {
                return;
            }

            DataQuestCategory category = null;
            foreach (DataQuestCategory c in _questCategories)
            {
                if (c._Quests.Contains(quest))
                {
                    category = c;
                    break;
                }
            }

            QuestChanged(new QuestChangedEventArgs(category, quest, args));
        }

        #endregion
    }
}
