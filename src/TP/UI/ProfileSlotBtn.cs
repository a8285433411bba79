/*
 * Displays one player profile slot in the menu and links it to MenuLogic's profile selection.
 * SetContent asks MenuSaveManager whether the profile exists and loads it. It then writes a
 * summary label and decides, from MenuLogic's load-game mode, whether the slot is clickable. It
 * also checks the toggle when this slot is the selected one. Checking the toggle sets
 * MenuLogic.SelectedProfile through OnValueChanged, and the delete button raises an IntEvent
 * carrying the profile index.
 */
namespace TP.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using CydaRex;

    [RequireComponent(typeof(UIButton))]
    [RequireComponent(typeof(UIToggle))]
    public class ProfileSlotBtn : TPBehavior
    {
        public ProfileSlotBtnDebug CustomDebug;

        [SerializeField] protected int _profileIndex;
        /// <summary>
        /// When set, the slot only displays information: it is never clickable and is removed from
        /// the toggle group.
        /// </summary>
        [SerializeField] protected bool _notAButton = false;

        [Header("Refs")]
        [SerializeField] protected UILabel _gameInfoLbl;
        [SerializeField] protected UIButton _deleteProfileBtn = null;
        private UIButton _btn;
        private UIToggle _toggle;

        private IntEvent _onDeleteProfileBtnClicked;

        //-------------------------------------Unity FUNCTIONS---------------------------------------------
        protected override void Awake()
        {
            base.Awake();

            this._btn = this.GetComponent<UIButton>();
            this._toggle = this.GetComponent<UIToggle>();
        }

        protected void Start()
        {
            if (_notAButton)
            {
                // Must be done in start because EventDelegate is setup in btn component Start().
                this.SetAsNotAButton();
            }
        }

        public int _ProfileIndex
        {
            get
            {
                return this._profileIndex;
            }
        }

        /// <summary>
        /// Setup content base on Saved data
        /// </summary>
        public void SetContent(int profileIndex)
        {
            this._profileIndex = profileIndex;
            this.SetContent();
        }

        /// <summary>
        /// Setup content base on Saved data
        /// </summary>
        public void SetContent()
        {
            // isButton starts as whether the profile exists and is switched off below when its
            // data or its saves are unusable.
            bool isButton = TPSingleton<MenuSaveManager>.Get().ProfileExist(this._profileIndex);
            
            if (isButton)
            {
                SavedData_PlayerProfile playerProfile = TPSingleton<MenuSaveManager>.Get().LoadPlayerProfileData(this._profileIndex);

                if (playerProfile != null)
                {
                    // Label format: name, a dash and the difficulty name, then " | " and the iron
                    // man name if IronMan is set, then " | " and the localized Endless name for
                    // endless games.
                    _gameInfoLbl.text = string.Format("{0} - {1}{2}{3}"
                        , playerProfile.Name
                        , DifficultyManager.GetDifficultyDisplayName(playerProfile.Difficulty)
                        , ( playerProfile.IronMan == true ? string.Format(" | {0}", DifficultyManager.GetIronManDisplayName()) : string.Empty)
                        , ( playerProfile.GameMode == E_GameMode.Endless ? string.Format(" | {0}", Localization.Get(E_GameMode.Endless.ToString())) : string.Empty));

                    string[] saveIds = MenuSaveManager.GetProfileSaveFilesIds(this._profileIndex, true);
                    // A profile with one save id or fewer is marked NoSave and treated like an
                    // unusable slot.
                    if (saveIds == null || saveIds.Length <= 1)
                    {
                        _gameInfoLbl.text = string.Format("{0} | [c][b][FF0000]{1}[/b]", _gameInfoLbl.text, Localization.Get("NoSave"));

                        if (!_notAButton)
                        {
                            isButton = false;
                            // An unusable slot cannot stay selected, so the selection is reset to
                            // -1.
                            if (TPSingleton<MenuLogic>.Get().SelectedProfile == this._profileIndex)
                            {
                                TPSingleton<MenuLogic>.Get().SelectedProfile = -1;
                            }
                        }
                    }
                }
                else
                {
                    _gameInfoLbl.text = string.Format("[c][b][FF0000]{0}[/b]", Localization.Get("ProfileError"));
                    if (!_notAButton)
                    {
                        isButton = false;
                        if (TPSingleton<MenuLogic>.Get().SelectedProfile == this._profileIndex)
                        {
                            TPSingleton<MenuLogic>.Get().SelectedProfile = -1;
                        }
                    }
                }
            }
            else
            {
                _gameInfoLbl.text = string.Format("[i]{0} - {1}[/i]", Localization.Format("ProfileSlot", this._profileIndex), Localization.Format("Empty"));
            }

            // In load-game mode only slots with usable profiles are clickable; outside it only
            // empty or unusable slots are. Example: an existing profile with saves, outside
            // load-game mode, gives true == false, so its button is disabled.
            this._btn.isEnabled =
                !_notAButton && (isButton == TPSingleton<MenuLogic>.Get().ProfilePageIsInLoadGameMode);

            if (_deleteProfileBtn != null)
            {
                // Delete is offered only outside load-game mode and only on slots that are not
                // clickable there, such as existing usable profiles.
                this._deleteProfileBtn.isEnabled =
                    !TPSingleton<MenuLogic>.Get().ProfilePageIsInLoadGameMode && !_btn.isEnabled;
            }

            // The toggle is set without notifying listeners.
            this._toggle.Set(TPSingleton<MenuLogic>.Get().SelectedProfile == this._profileIndex, false);
        }

        public void SetAsNotAButton()
        {
            // Copying defaultColor into disabledColor keeps each disabled button looking normal.
            UIButton[] buttons = this.GetComponents<UIButton>();
            for (int btnIdx = 0; btnIdx < buttons.Length; ++btnIdx)
            {
                buttons[btnIdx].disabledColor = buttons[btnIdx].defaultColor;
            }
            // Group 0 takes the toggle out of its radio group.
            this._toggle.group = 0;
            this._notAButton = true;
            this._btn.isEnabled = false;
            if (_deleteProfileBtn != null)
            {
                this._deleteProfileBtn.isEnabled = false;
            }
        }

        public void SetDeleteProfileBtnCallback(UnityAction<int> callback)
        {
            // Replaces any earlier listeners, so only the latest callback receives the index.
            _OnDeleteProfileBtnClicked.RemoveAllListeners();
            _OnDeleteProfileBtnClicked.AddListener(callback);
        }

        public IntEvent _OnDeleteProfileBtnClicked
        {
            get
            {
                // The event is created on first access, so callers never get null.
                if(_onDeleteProfileBtnClicked == null)
                {
                    _onDeleteProfileBtnClicked = new IntEvent();
                }
                return _onDeleteProfileBtnClicked;
            }
        }
        //--------------------------------------Callback FUNCTIONS-------------------------------------------
        public void OnValueChanged()
        {
            // Only checking the toggle selects this profile; unchecking it leaves SelectedProfile
            // unchanged.
            if (this._toggle.value)
            {
                TPSingleton<MenuLogic>.Get().SelectedProfile = this._profileIndex;
            }
        }

        private void OnLocalize()
        {
            this.SetContent();
        }

        public void OnDeleteProfileBtnClicked()
        {
            _OnDeleteProfileBtnClicked.Invoke(_profileIndex);
        }

        protected override void DebugInputs()
        {
            base.DebugInputs();
        }

        [Serializable]
        public class ProfileSlotBtnDebug
        { }
    }
}
