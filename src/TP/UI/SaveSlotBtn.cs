/*
 * Displays one save checkpoint of a profile and links it to MenuLogic.SelectedSaveFile.
 * SetContent(checkpoint, profile) loads the slot data from MenuSaveManager and fills the day,
 * time-of-day and survivor label plus the timestamp. It enables the button only when the data
 * loaded and checks the toggle for the selected save. The value -2 marks both indices as not yet
 * set.
 */
namespace TP.UI
{
    using System;
    using UnityEngine;

    [RequireComponent(typeof(UIButton))]
    [RequireComponent(typeof(UIToggle))]
    public class SaveSlotBtn : TPBehavior
    {
        public SaveSlotBtnDebug CustomDebug;

        [SerializeField] protected int _checkpointIndex = -2;
        protected int _profileIndex = -2;
        [SerializeField] protected bool _notAButton = false;

        [Header("Refs")]
        [SerializeField] protected UILabel _infoLbl;
        [SerializeField] protected UILabel _timeStampLbl;
        private UIButton _btn;
        private UIToggle _toggle;

        //-------------------------------------Unity FUNCTIONS---------------------------------------------
        protected override void Awake()
        {
            base.Awake();
            _btn = this.GetComponent<UIButton>();
            _toggle = this.GetComponent<UIToggle>();
        }

        protected void Start()
        {
            if (_notAButton)
            {
                // Must be done in start because EventDelegate is setup in btn component Start().
                this.SetAsNotAButton();
            }
        }
        //-------------------------------------------------------------------------------------------------
        public void SetContent(int checkpointId, int profileIndex)
        {
            _checkpointIndex = checkpointId;
            _profileIndex = profileIndex;

            SaveSlotData saveSlotData = TPSingleton<MenuSaveManager>.Get().LoadSaveSlotData(this._checkpointIndex, _profileIndex);

            if (saveSlotData != null)
            {
                // Uses the checkpoint index stored in the loaded data; this is the value written
                // to SelectedSaveFile and compared with it below.
                this._checkpointIndex = saveSlotData.CheckpointIndex;
                // The time of day is localized through the key DayTime_ followed by its value.
                _infoLbl.text = Localization.Format("Day#AndSurvivors#", saveSlotData._Days, Localization.Get(string.Format("DayTime_{0}", saveSlotData._TimeOfDay)), saveSlotData._Survivors);
                _timeStampLbl.text = saveSlotData._Timestamp;
            }
            else
            {
                // When the data cannot be read, the message shows the requested checkpointId and
                // the button stays disabled.
                _infoLbl.text = Localization.Format("CorruptedSaveInfos", checkpointId);
            }

            this._btn.isEnabled =
                !_notAButton && (saveSlotData != null);
            
            this._toggle.Set(TPSingleton<MenuLogic>.Get().SelectedSaveFile == this._checkpointIndex, false);
        }

        private void SetContent()
        {
            // Before the first SetContent call both indices are still -2, so localization updates
            // are skipped.
            if (this._checkpointIndex == -2 || _profileIndex == -2) return;

            this.SetContent(_checkpointIndex, _profileIndex);
        }

        public void SetAsNotAButton()
        {
            // Copying defaultColor into disabledColor keeps the disabled slot looking normal;
            // group 0 detaches the toggle from its radio group.
            UIButton[] buttons = this.GetComponents<UIButton>();
            for (int btnIdx = 0; btnIdx < buttons.Length; ++btnIdx)
            {
                buttons[btnIdx].disabledColor = buttons[btnIdx].defaultColor;
            }
            this._toggle.group = 0;
            this._notAButton = true;
            this._btn.isEnabled = false;
        }

        //--------------------------------------Callback FUNCTIONS-------------------------------------------
        public void OnValueChanged()
        {
            // Only checking the toggle selects this save; unchecking it leaves SelectedSaveFile as
            // it was.
            if (this._toggle.value)
            {
                TPSingleton<MenuLogic>.Get().SelectedSaveFile = this._checkpointIndex;
            }
        }

        private void OnLocalize()
        {
            this.SetContent();
        }

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        [Serializable]
        public class SaveSlotBtnDebug
        { }
	}
}
