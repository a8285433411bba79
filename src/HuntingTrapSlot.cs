/*
 * Shows one hunting trap as a clickable UI slot whose visuals all follow its state. Assigning
 * State refreshes everything in one pass: the button's enabled flag, a good or bad effect object
 * chosen from an int table, the collectable animation, and an icon sprite looked up by the state's
 * integer value. Awake caches the button and then assigns Empty through the property, so the slot
 * starts with matching visuals. A click hands the slot to the hunting popup. Tooltips come from
 * localization keys built from the state's name.
 */
using UnityEngine;



public class HuntingTrapSlot : TPBehavior
{
        [SerializeField]
        protected DataFloatToStringTable _spritesTable;

        [SerializeField]
        protected DataFloatToIntTable _fxSpritesTable;

        [SerializeField]
        protected UISprite _iconSprt;

        [SerializeField]
        protected TPAnimatedDisplay _collectableAnim;

        [SerializeField]
        protected GameObject _goodFxGo;

        [SerializeField]
        protected GameObject _badFxGo;

        protected E_HuntingTrapState _state;

        public HuntingTrapSlotDebug DbgDataHuntingTrapSlot;

        protected UIButton _btn;



        protected override void Awake()
        {
                base.Awake();
                _btn = GetComponent<UIButton>();

                // Assigned through the property rather than the field so the Empty visuals are
                // applied at startup.
                State = E_HuntingTrapState.Empty;
        }
        protected override void OnEnable()
        {
                base.OnEnable();

                if (_collectableAnim != null)
                {
                        // The State setter skips the animation while the object is inactive, so it
                        // is replayed here once the object is enabled.
                        StartCoroutine(_collectableAnim.Display(_IsCollectable));
                }
        }



        public E_HuntingTrapState State
        {
                get { return _state; }
                set
                {
                        _state = value;

                        if (_btn != null)
                        {
                                // Only the collectable states make the button clickable; Waiting
                                // or Empty leave it disabled.
                                _btn.isEnabled = _IsCollectable;
                        }

                        if (_fxSpritesTable != null)
                        {
                                // The table maps the state to an effect flag: 1 shows the good
                                // effect, -1 shows the bad one, and any other value hides both.
                                var fxValue = _fxSpritesTable.GetIntForValue((int)_state);
                                if (_goodFxGo != null)
                                {
                                        _goodFxGo.SetActive(fxValue == 1);
                                }
                                if (_badFxGo != null)
                                {
                                        _badFxGo.SetActive(fxValue == -1);
                                }
                        }

                        // Unity cannot start a coroutine on an inactive object, so the animation
                        // waits for OnEnable in that case.
                        if (_collectableAnim != null && gameObject.activeSelf)
                        {
                                StartCoroutine(_collectableAnim.Display(_IsCollectable));
                        }

                        if (_iconSprt != null && _spritesTable != null)
                        {
                                _iconSprt.spriteName = _spritesTable.GetStringForValue((int)_state);
                        }
                }
        }



        public bool _IsWaiting
        {
                get { return gameObject.activeSelf && State == E_HuntingTrapState.Waiting; }
        }

        public bool _IsCollectable
        {
                // This is false whenever the object is inactive, even if the state is one of the
                // four collectable ones.
                get { return gameObject.activeSelf && (_state == E_HuntingTrapState.Food || _state == E_HuntingTrapState.Destroyed || _state == E_HuntingTrapState.Reusable || _state == E_HuntingTrapState.Stolen); }
        }



        public void OnBtnClicked()
        {
                // The popup receives this slot so it can apply the trap's result and reset it.
                TPSingleton<Logic>.Get(false).PopupsRef.HuntingPopup.ApplyEffectsAndResetTrap(this);
        }

        public void OnTooltip(bool show)
        {
                if (show)
                {
                        var state = State;
                        // Destroyed and Reusable reuse the Stolen text; for example, Reusable
                        // looks up "HuntingTrapTooltip_Stolen".
                        if (state == E_HuntingTrapState.Destroyed || state == E_HuntingTrapState.Reusable)
                        {
                                state = E_HuntingTrapState.Stolen;
                        }
                        var locKey = string.Format("HuntingTrapTooltip_{0}", state);
                        // States with no localized entry show no tooltip.
                        if (Localization.Exists(locKey))
                        {
                                UITooltip.Show(Localization.Get(locKey));
                        }
                }
                else
                {
                        UITooltip.Hide();
                }
        }



        protected override void DebugInputs()
        {
                base.DebugInputs();
        }

        [ContextMenu("Dbg Set State")]
        protected void DbgSetState()
        {
                // Goes through the setter so the debug state also refreshes the visuals.
                State = DbgDataHuntingTrapSlot.NewState;
        }



        [System.Serializable]
        public class HuntingTrapSlotDebug
        {
                public E_HuntingTrapState NewState;
        }
}
