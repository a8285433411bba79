/*
 * One portrait slot in the battle turn order display, bound to a BattleCharacter through the
 * Character property. Setting a character moves the death and init-change listeners from the
 * previous character to the new one. It also refreshes the portrait and init label, clears the
 * selection, re-enables the slot and shows it; setting null hides the slot. Death greys the
 * portrait with the disabled material and shows the death marker. Selection raises the slot's
 * depth and plays an animation whose speed follows the battle's overall speed multiplier. Hover
 * and click are forwarded only to a living character.
 */
using DeadIn;
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

namespace DeadIn.Battle
{
    public class TurnOrderDisplayEntry : TPBehavior
    {
        [Header("Refs")]
        [SerializeField] protected UISprite _portraitSprt = null;
        [SerializeField] protected UISprite _highlightSprt = null;
        [SerializeField] protected UISprite _deathSprt = null;
        [SerializeField] protected UILabel _initLbl = null;
        [FormerlySerializedAs("_highlightAnim")]
        [SerializeField] protected TPAnimatedDisplay _selectedAnim = null;
        [SerializeField] protected Material _disabledMat = null;

        TPDebug_NGUI_OffsetChildrenDepth _depthOffset = null;
        BattleCharacter _character = null;
        const int __SELECTED_DEPTH_OFFSET = 10;
        protected Color _initLblNormalColor = Color.white;

        [Serializable]
        public class TurnOrderDisplayEntryDebug
        {

        }
        [Space(10)]
        public TurnOrderDisplayEntryDebug DbgDataTurnOrderDisplayEntry = new TurnOrderDisplayEntryDebug();

        #region Init
        protected override void Awake()
        {
            base.Awake();

            // Added at runtime if absent and not run on Awake, so depth is shifted only when the
            // selected state changes.
            _depthOffset = TPHelpers.AddComponentIfMissing<TPDebug_NGUI_OffsetChildrenDepth>(gameObject);
            _depthOffset.ExecuteOnAwake = false;

            if (_deathSprt != null)
            {
                _deathSprt.gameObject.SetActive(false);
            }
            if (_highlightSprt != null)
            {
                _highlightSprt.gameObject.SetActive(false);
            }
            if(_initLbl != null)
            {
                // Remembered so that UpdateInit can restore this color when no init buff is
                // active.
                _initLblNormalColor = _initLbl.color;
            }

            BattleManager.Get()._OnOverallSpeedMultChanged.AddListener(InitBattleFeedbacksSpeedDependantStuff);
            // Applied once now and again on every speed change. OnDestroy removes the listener.
            InitBattleFeedbacksSpeedDependantStuff(BattleManager.Get()._OverallSpeedMult);

        }
        protected void OnDestroy()
        {
            // Unsubscribes only when BattleManager.Get(true) returns a manager.
            if(BattleManager.Get(true) != null)
            {
                BattleManager.Get()._OnOverallSpeedMultChanged.RemoveListener(InitBattleFeedbacksSpeedDependantStuff);
            }
        }
        protected void InitBattleFeedbacksSpeedDependantStuff(float feedbacksSpeedMult)
        {
            _selectedAnim.SetSpeed(feedbacksSpeedMult);
        }

        #endregion

        #region Getters / Setters / Accessors
        public BattleCharacter Character
        {
            get { return _character; }
            set 
            {
                // Unhooks the previous character first, so its death and init events no longer
                // update this slot.
                if (_character != null)
                {
                    _character._OnDeath.RemoveListener(OnCharacterDeath);
                    _character._OnInitValueChanged.RemoveListener(UpdateInit);
                }

                _character = value;

                if (_character == null)
                {
                    gameObject.SetActive(false);
                    return;
                }

                _portraitSprt.spriteName = _character._PortraitTurnOrderSpriteName;

                _character._OnDeath.AddListener(OnCharacterDeath);
                _character._OnInitValueChanged.AddListener(UpdateInit);
                UpdateInit();

                // StartCoroutine needs an active object, so an inactive slot skips the deselect
                // animation.
                if(gameObject.activeInHierarchy)
                {
                    StartCoroutine(Select(false));
                }
                IsEnabled = true;
                
                if (_deathSprt != null)
                {
                    _deathSprt.gameObject.SetActive(false);
                } 

                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
            }
        }
        protected void UpdateInit()
        {
            if(_initLbl != null)
            {
                _initLbl.text = Character._InitWithOffsets.ToString();

                int buffOffset = Character.GetBuffsOffsetForStat(E_BuffEffectStat.Init);
                // A zero offset restores the original color. Otherwise the color depends only on
                // the sign, using one of two buff colors.
                if(buffOffset == 0)
                {
                    _initLbl.color = _initLblNormalColor;
                }
                else
                {
                    _initLbl.color = DataLookupBattle.GetBuffColor(buffOffset < 0);
                }
                
            }
        }
        public bool IsEnabled
        {
            // Enabled unless the portrait currently uses the disabled material. With no disabled
            // material assigned, the slot always counts as enabled.
            get { return _disabledMat == null || _portraitSprt.material != _disabledMat; }
            set { _portraitSprt.material = value ? null : _disabledMat; }
        }

        public bool _Selected
        {
            get { return _selectedAnim != null && _selectedAnim._IsDisplayed; }
            protected set
            {
                // Depth is shifted only on a real change: +10 when selecting and -10 when
                // deselecting, so repeated calls do not stack.
                if (_depthOffset != null && value != _Selected)
                {
                    _depthOffset.Offset = __SELECTED_DEPTH_OFFSET * (value ? 1 : -1);
                    _depthOffset.DoOffset();
                }
            }
        }

        #endregion

        #region Public Methods

        //Fait en sorte que le perso sélectionné bondisse un peu vers l'avant pour bien montrer qui sort du lot
        public IEnumerator Select(bool enable)
        {
            // Set before the animation starts, so the setter still compares against the
            // animation's previous displayed state.
            _Selected = enable;
            yield return _selectedAnim.Display(enable);
        }

        public void Highlight(bool enable)
        {
            // A missing or dead character can be un-highlighted but never highlighted.
            if (Character == null || Character._IsDead)
            {
                if (enable)
                {
                    return;
                }
            }

            if (_highlightSprt != null)
            {
                _highlightSprt.gameObject.SetActive(enable);
            }
        }

        public bool _Highlighted
        {
            get { return _highlightSprt.gameObject.activeSelf; }
        }
        #endregion

        #region Callbacks
        protected void OnCharacterDeath()
        {
            IsEnabled = false;
            if (_deathSprt != null)
            {
                _deathSprt.gameObject.SetActive(true);
            }
            // Removes any highlight left on the dead character's slot.
            Highlight(false);
        }
        public void OnHoverOver()
        {
            OnHover(true);
        }

        public void OnHoverOut()
        {
            OnHover(false);
        }

        private void OnHover(bool isOver)
        {
            if (Character == null || Character._IsDead)
            {
                return;
            }

            Character.OnForwardedHover(isOver);
        }

        public void OnClick()
        {
            if (Character == null || Character._IsDead)
            {
                return;
            }

            // NGUI uses touch id -2 for the right mouse button, so this passes false for right
            // clicks and true otherwise.
            Character.OnForwardedClick(UICamera.currentTouchID != -2);
        }
        #endregion

        #region Debug
        protected override void DebugInputs()
        {
            base.DebugInputs();
        }
        #endregion
    }
}
