/*
 * Groups DataQuest objects under an id and derives the category's display state from them. The
 * category is shown if any quest can be displayed. It is validated only when at least one quest is
 * displayable and every displayable quest is validated. The localized name and both sprite names
 * are built from the id by fixed patterns.
 */
using System.Collections.Generic;

namespace DeadIn
{
    /// <summary>
    /// A group of quests in the quest log (the quests of one story line or character). It is shown
    /// once one of its quests is given, and validated when every given quest is.
    /// </summary>
    public class DataQuestCategory
    {
        #region Fields

        private readonly string _id;
        private readonly List<DataQuest> _quests = new List<DataQuest>();

        #endregion

        #region Constructor

        /// <summary>
        /// params lets callers list quests inline; passing a null array explicitly makes AddRange
        /// throw.
        /// </summary>
        public DataQuestCategory(string id, params DataQuest[] quests)
        {
            _id = id;
            _quests.AddRange(quests);
        }

        #endregion

        #region Accessors

        public string _Id
        {
            get { return _id; }
        }

        public string _Name
        {
            // With id "Main", the key looked up is "QuestCategory_Main_Name".
            get { return Localization.Get(string.Format("QuestCategory_{0}_Name", _id)); }
        }

        public string _Spritename
        {
            get { return string.Format("UI_Quests_Category_{0}", _id); }
        }

        public string _BgSpritename
        {
            get { return string.Format("UI_Quests_Category_{0}_Bg", _id); }
        }

        public List<DataQuest> _Quests
        {
            // Returns the live list, so callers that change it change the category.
            get { return _quests; }
        }

        public bool _CanBeDisplayed
        {
            get
            {
                for (int i = 0; i < _quests.Count; i++)
                {
                    if (_quests[i]._CanBeDisplayed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool _Validated
        {
            get
            {
                // Quests that are not yet displayable are ignored. With two displayable, validated
                // quests and one hidden quest, the result is true. With no displayable quest the
                // result is false, so an empty or unstarted category is never validated.
                bool anyGiven = false;
                for (int i = 0; i < _quests.Count; i++)
                {
                    if (!_quests[i]._CanBeDisplayed)
                    {
                        continue;
                    }
                    anyGiven = true;
                    if (!_quests[i]._Validated)
                    {
                        return false;
                    }
                }
                return anyGiven;
            }
        }

        #endregion
    }
}
