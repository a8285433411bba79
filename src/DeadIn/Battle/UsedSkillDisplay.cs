/*
 * Shows a skill name label, plays an appear animation, holds for a duration and plays the
 * disappear animation. All of this runs as one coroutine that the caller can wait on. The
 * animation speed and the hold time follow the battle's overall speed multiplier.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

namespace DeadIn.Battle
{
    //Affiche le nom de la compétence utilisée, avec une animation d'apparition / disparition
    public class UsedSkillDisplay : TPBehavior
    {
        [SerializeField] protected UILabel _skillNameLbl = null;
        [SerializeField] protected TPAnimatedDisplay _animatedDisplay = null;

        [SerializeField] protected float _displayedDuration = 1.0f;

        protected WaitForSeconds _displayedWait = null;
        [Serializable]
        public class UsedSkillDisplayDebug
        {

        }
        [Space(10)]
        public UsedSkillDisplayDebug DbgDataUsedSkillDisplay = new UsedSkillDisplayDebug();

        #region Init
        protected override void Awake()
        {
            base.Awake();
            BattleManager.Get()._OnOverallSpeedMultChanged.AddListener(InitBattleFeedbacksSpeedDependantStuff);
            InitBattleFeedbacksSpeedDependantStuff(BattleManager.Get()._OverallSpeedMult);
        }
        protected void OnDestroy()
        {
            if (BattleManager.Get(true) != null)
            {
                BattleManager.Get()._OnOverallSpeedMultChanged.RemoveListener(InitBattleFeedbacksSpeedDependantStuff);
            }
        }
        protected void InitBattleFeedbacksSpeedDependantStuff(float feedbacksSpeedMult)
        {
            _animatedDisplay.SetSpeed(feedbacksSpeedMult);
            // The hold time shrinks as speed grows: 1 second at multiplier 2 waits 0.5 seconds.
            // The WaitForSeconds is rebuilt on each change and reused by Display.
            _displayedWait = new WaitForSeconds(_displayedDuration / feedbacksSpeedMult);
        }
        #endregion

        public IEnumerator Display(string name)
        {
            if (_skillNameLbl != null)
            {
                _skillNameLbl.text = name;
            }

            // Each phase is yielded in turn, so a caller yielding on Display waits for the whole
            // sequence.
            yield return _animatedDisplay.Display(true);

            yield return _displayedWait;

            yield return _animatedDisplay.Display(false);
        }
        #region Debug
        protected override void DebugInputs()
        {
            base.DebugInputs();
        }
        #endregion
    }
}
