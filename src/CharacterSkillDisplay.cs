/*
 * A UI widget that shows one skill of one character: a name label, an original-value label with a
 * 0–100 gauge, a modified-value label colored from a table, and an optional portrait and arrow.
 * Setting TargetCharacter subscribes to the character's skill, state and trait events when
 * auto-refresh is on, and each of those events leads to Refresh for the assigned skill. Refresh
 * and SetOriginalValue either write the value straight to the labels or start the TweenTo
 * coroutine. TweenTo builds one DOTween sequence that floats an offset label, pulses the labels
 * and drives the gauge, then waits, may play a disappear tween and may destroy the object. _value
 * is the shared, currently displayed original value that both paths and the gauge tween update.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CharacterSkillDisplay : TPBehavior
{
    //==========================
    // MAIN DATA
    //==========================
    [Header("Main data")]
    public DataSkill Skill;
    /// <summary>
    /// AutoRefresh decides whether TargetCharacter subscribes to character events and whether
    /// setting AssociatedSkill calls Refresh; TweenOnRefresh is the default used when a caller
    /// passes a null tween argument.
    /// </summary>
    [SerializeField] protected AutoRefreshInfo _autoRefreshInfo;

    //=========================
    // SKILL DISPLAY
    //=========================
    [Header("Skill Display")]
    [SerializeField] protected CharacterPortrait _characterPortrait; 
    [SerializeField] protected UILabel _skillNameLbl;
    [SerializeField] protected UILabel _skillOriginalValueLbl;
    [SerializeField] protected UIProgressBar _skillOriginalValueGauge;
    [SerializeField] protected UILabel _skillModifiedValueLbl;
    /// <summary>
    /// Maps the modified skill value to the color of the modified-value label in
    /// RefreshOriginaValueDisplay.
    /// </summary>
    [SerializeField] protected DataFloatToColorTable _colorsForValues;

    //=================
    // ANIMATION
    //=================
    [Header("Animation")]
    [SerializeField] protected TweenParams _tweenParams;
    [SerializeField] protected UILabel _skillNameAnimLbl;
    [Tooltip("Skill offset value label")] 
    [SerializeField] protected UILabel _skillValueAnimLbl;
    [Tooltip("Container for bot skill Value label and skill Name label")]
    [SerializeField] protected GameObject _lblsContainer;
    [Tooltip("The amount we will add to the position in Y (with a tween) to the Container")]
    [SerializeField] protected float _posYOffsetAnim; 
    [SerializeField] protected DataAnimationCurve _animationCurveLblMove;

    //======================
    // SOUND
    //======================
    [Header("Sound")]
    [Tooltip("If true, this display will not play its SFX sound when being updated")]
    [SerializeField] protected bool _dontPlayUpdateSfx;
    [SerializeField] protected AudioSource _tweenSfx;

    //====================
    // APPEAR ANIM TYPE
    //====================
    [Header("Appear Anim")]
    [Tooltip("Animation type when this DLE appears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField] protected TweenType _appearAnimType;
    [Tooltip("Animation type when this DLE disappears : \nError will use the default type defined by the EffectsLog and None will set the animation to none")]
    [SerializeField] protected TweenType _disappearAnimType;

    //=================================
    // POSITIVE AND NEGATIVE ARROWS
    //=================================
    [Header("Pos/Neg arrows display")]
    [SerializeField] protected UISprite _arrowSprt;
    [SerializeField] protected GameObject _arrowContainerGo;
    /// <summary>
    /// Index 0 colors the arrow for a positive impact and index 1 for a negative one, as SetArrow
    /// reads them.
    /// </summary>
    [SerializeField] protected Color[] _colorsForArrows = new Color[2];

    //===============================
    // PRIVATE VARIABLES
    //===============================
    //----------------------------------
    // DATA
    protected CharacterEntity _character;
    /// <summary>
    /// Last original value shown; TweenTo computes its offset from it, so it must be current before
    /// each tween starts.
    /// </summary>
    protected float _value;
    //----------------------------------

    //----------------------------------
    // VALUES STORAGE
    protected Tween _tween;
    /// <summary>
    /// Refresh and SetOriginalValue set this before StartCoroutine; TweenTo reads it before its
    /// first yield and then clears it, so tweens started through those two methods skip the SFX.
    /// </summary>
    protected bool _dontPlayNextTweenSfx;
    /// <summary>
    /// Set by FinishInstantly and cleared at the start of each TweenTo; while set, the post-tween
    /// wait is divided by the settings' speed multiplier.
    /// </summary>
    protected bool _finishInstantly;
    #region MonoBehaviour
    /// <summary>
    /// Runs the serialized Skill and any preset character through their property setters, so the
    /// labels, gauge color, subscriptions and portrait are set up just as for a runtime assignment.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (_arrowSprt != null && _arrowContainerGo == null)
        {
            // SetArrow rotates this container rather than the sprite, so without an assigned
            // container the sprite's parent is used.
            _arrowContainerGo = _arrowSprt.transform.parent.gameObject;
        }
        if (Skill != null)
        {
            AssociatedSkill = Skill;
        }
        if (_character != null)
        {
            TargetCharacter = _character;
        }
    }
    #endregion
    #region Properties
    public CharacterEntity TargetCharacter 
    {
        get
        {
            return _character;
        }
        set
        {
            // Listeners are removed only under the same AutoRefresh flag that added them, so the
            // two stay paired as long as the flag is not changed between assignments.
            if (_character != null && _autoRefreshInfo.AutoRefresh)
            {
                _character._OnSkillValueChanged.RemoveListener(OnTargetCharacterSkillChanged);
                _character._OnStateValueChanged.RemoveListener(OnTargetCharacterStateChanged);
                _character.TraitAdded -= OnAssignedCharacterTraitsChange;
                _character.TraitRemoved -= OnAssignedCharacterTraitsChange;
            }

            _character = value;

            if (_character != null)
            {
                if (_autoRefreshInfo.AutoRefresh) 
                {
                    _character._OnSkillValueChanged.AddListener(OnTargetCharacterSkillChanged);
                    _character._OnStateValueChanged.AddListener(OnTargetCharacterStateChanged);
                    _character.TraitAdded += OnAssignedCharacterTraitsChange;
                    _character.TraitRemoved += OnAssignedCharacterTraitsChange;
                    // Without AutoRefresh nothing is displayed for the new character until the
                    // caller invokes Refresh or SetOriginalValue.
                    Refresh();
                }
                if (_characterPortrait != null)
                {
                    _characterPortrait.SetContent(_character);
                }
            }
        }
    }

    public DataSkill AssociatedSkill
    {
        get
        {
            return Skill;
        }
        set
        {
            this.Skill = value;
            // The name label and gauge color update even when AutoRefresh is off; only the value
            // refresh depends on it.
            RefreshContentSkill();
            if (_autoRefreshInfo.AutoRefresh)
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// True only while the current sequence plays; a completed or killed sequence reports false.
    /// </summary>
    public bool _IsTweening
    {
        get
        {
            return _tween != null && _tween.IsPlaying();
        }
    }
    #endregion

    #region Methods
    public void SetOriginalValue(float value,bool? tween = null)
    {
        bool shouldTween = (tween == null) ? _autoRefreshInfo.TweenOnRefresh : (bool)tween;
        // A coroutine cannot be started on an inactive object, so in that case the value is
        // applied instantly instead.
        if (shouldTween && gameObject.activeInHierarchy)
        {
            _dontPlayNextTweenSfx = true;
            StartCoroutine(TweenTo(value));
        }
        else
        {
            _value = value;
            RefreshOriginaValueDisplay(_value);
        }
    }

    public void Refresh(bool? tween = null)
    {
        // Both a skill and a character are needed to query a value; without either, the display is
        // left unchanged.
        if (AssociatedSkill == null || TargetCharacter == null)
        {
            return;
        }

        bool shouldTween = (tween == null) ? _autoRefreshInfo.TweenOnRefresh : (bool)tween;
        if (shouldTween && gameObject.activeInHierarchy)
        {
            _dontPlayNextTweenSfx = true;
            StartCoroutine(TweenTo(TargetCharacter.GetSkillOriginalValue(AssociatedSkill.name,true,true)));
        }
        else
        {
            _value = TargetCharacter.GetSkillOriginalValue(AssociatedSkill.name, true, true);
            RefreshOriginaValueDisplay(_value);
        }
    }

    /// <summary>
    /// Passing -1 for either duration falls back to the matching value in _tweenParams.
    /// </summary>
    public System.Collections.IEnumerator TweenTo(float newValue,float duration = -1,float waitDuration = -1)
    {
        if (duration == -1)
        {
            duration = _tweenParams.Duration;
        }
        if (waitDuration == -1)
        {
            waitDuration = _tweenParams.PostTweenWaitDuration;
        }

        _finishInstantly = false;

        Sequence seqContainer = DOTween.Sequence();
        if (_tween != null && _tween.IsPlaying())
        {
            // Kill(true) completes the running sequence before killing it, so its gauge tween
            // writes its final value into _value before the new offset is computed.
            _tween.Kill(true);
        }
        _tween = seqContainer;
        // Example: _value 40 and newValue 55 give an offset of 15, so the label text is
        // "[119000]+15[-]"; an offset of -7.6 gives "[FF0000]-8[-]". A zero offset counts as not
        // positive, so it takes the second color and the downward move.
        float originalValueOffset = newValue - _value;
        bool isPositive = originalValueOffset > 0;

        //-------------------------------
        // BUILD ANIMATIONS
        //-------------------------------

        float tweenDurationInSequence = 0;
        float startTweenTime = 0;
        float halfDuration = 0;

        // LABELS
        if (_skillNameAnimLbl)
        {
            _skillNameAnimLbl.text = AssociatedSkill._Name;
        }
        if (_skillValueAnimLbl)
        {
            _skillValueAnimLbl.text = string.Format("{0}{1}{2}[-]", (isPositive ? "[119000]" : "[FF0000]"), (isPositive ? "+" : string.Empty), Mathf.Round(originalValueOffset));
            if (_lblsContainer == null)
            {
                // With no container assigned, the offset label itself is moved and scaled.
                _lblsContainer = _skillValueAnimLbl.gameObject;
            }
        }

        // CONTAINER MOVE UP
        if (_lblsContainer)
        {
            // The container starts at zero scale and pops to full size with OutBack during the
            // first quarter of the move.
            _lblsContainer.transform.localScale = Vector3.zero;

            seqContainer.Insert(0, _lblsContainer.transform.DOLocalMoveY(isPositive ? _posYOffsetAnim : -_posYOffsetAnim, duration)
                                                                .SetRelative().SetEase(_animationCurveLblMove.Curve));

            seqContainer.Insert(0, _lblsContainer.transform.DOScale(1, duration * 0.25f).SetEase(Ease.OutBack));

            // Example with duration 1: the original-value pulse starts at 0.7, and halfDuration
            // becomes (1 - 0.8) / 2 = 0.1, so the pulse grows until 0.8 and returns by 0.9.
            // Without a container both values stay 0, and halfDuration is half the duration.
            tweenDurationInSequence = duration * 0.8f;
            startTweenTime = duration * 0.7f;
        }

        // ORIGINAL VALUE TWEEN
        if (_skillOriginalValueLbl != null && originalValueOffset != 0)
        {
            halfDuration = (duration - tweenDurationInSequence) / 2;

            // Until the mid-sequence callback, the label shows the pre-tween value rounded and
            // limited to 0–100.
            _skillOriginalValueLbl.text = Mathf.Abs(Mathf.Round(Mathf.Clamp(_value, 0f, 100f))).ToString();

            seqContainer.Insert(startTweenTime, _skillOriginalValueLbl.cachedTransform.DOScale(isPositive ? 1.2f : 0.8f, halfDuration)
                                                                                    .SetEase(_tweenParams.Easing)
                                                                                    .SetLoops(2, LoopType.Yoyo));
        }

        // MODIFIED VALUE TWEEN
        if (_skillModifiedValueLbl != null && _character != null)
        {
            // The previous modified value is read back from the label text, so that text must be a
            // number, as RefreshOriginaValueDisplay writes it.
            float modifiedValueOffset = _character.GetSkillModifiedValue(Skill.name, true, true) - float.Parse(_skillModifiedValueLbl.text);
            if (modifiedValueOffset != 0)
            {
                // Grows to 1.2 for a rise or shrinks to 0.8 for a drop, and returns over the yoyo
                // loop, so the pulse lasts the full duration.
                seqContainer.Insert(0, _skillModifiedValueLbl.cachedTransform.DOScale(modifiedValueOffset > 0 ? 1.2f : 0.8f, duration * 0.5f)
                                                                                       .SetEase(_tweenParams.Easing)
                                                                                       .SetLoops(2, LoopType.Yoyo));
            }
        }

        // GAUGE TWEEN
        if (_skillOriginalValueGauge != null && originalValueOffset != 0)
        {
            // The gauge tween drives _value itself, so when it ends _value equals newValue; with
            // no gauge, _value is set to newValue at once.
            seqContainer.Insert(0, DOTween.To(() => _value, v => {
                _value = v;
                // The 0–100 value maps to the gauge's 0–1 range, e.g. 55 gives 0.55 and 130 is
                // clamped to 1.
                _skillOriginalValueGauge.value = Mathf.Clamp01(v / 100f);
                }, newValue, duration)
                .SetEase(_tweenParams.Easing));
        }
        else
        {
            _value = newValue;
        }

        // Refresh display when bar is fully fulled
        seqContainer.InsertCallback(startTweenTime + halfDuration, () =>
        {
            // setGauge is false so that the running gauge tween is not overwritten. The labels
            // jump to the final value, and the modified value is re-read from the character at
            // this moment.
            RefreshOriginaValueDisplay(newValue,false);
        });

        // APPEAR ANIM TYPE
        if (_appearAnimType != TweenType.None)
        {
            // Prepend pushes every tween and the callback above later by the appear tween's
            // length.
            seqContainer.Prepend(EffectsLog.Get().TweenForType(gameObject, _appearAnimType, true, 0, 1, EffectsLog.Get()._DLE_AppearDuration));
        }

        //-------------------
        // SFX
        //-------------------
        if (!_dontPlayUpdateSfx && originalValueOffset != 0 && !_dontPlayNextTweenSfx)
        {
            PlayTweenSfx();
        }
        // Cleared so that a later direct TweenTo call can play the SFX again.
        _dontPlayNextTweenSfx = false;

        //--------------
        // YIELD
        //--------------
        yield return _tween.WaitForCompletion();

        // Wait the necessary duration
        yield return new WaitForSeconds(_finishInstantly ? waitDuration / SettingsManager.Get()._DLE_SpeedMultMax : waitDuration);
        
        // A null tween from EffectsLog is skipped, so the coroutine goes straight to the finishing
        // step.
        if (_disappearAnimType != TweenType.None)
        {
            Tween tween = EffectsLog.Get().TweenForType(gameObject, _disappearAnimType, false, 1, 0, EffectsLog.Get()._DLE_DisappearDuration);
            if (tween != null)
            {
                yield return tween.WaitForCompletion();
            }
        }

        // Depending on _tweenParams, this ends by destroying the widget's GameObject.
        yield return OnTweenIsCompletelyFinished();
    }

    public void FinishInstantly()
    {
        // Complete(true) jumps the sequence to its end and fires its callbacks, so the labels and
        // gauge show final values; the flag is set afterwards but before the coroutine resumes, so
        // the following wait is shortened.
        _tween.Complete(true);
        _finishInstantly = true;
    }

    //------------------------------
    // PRIVATE CORE METHODS
    //------------------------------   
    private void RefreshContentSkill()
    {
        if (AssociatedSkill == null)
            return;

        if (_skillNameLbl != null)
        {
            _skillNameLbl.text = AssociatedSkill._Name;
        }

        if (_skillOriginalValueGauge != null)
        {
            // The gauge's foreground takes the color of the skill's category.
            _skillOriginalValueGauge.foregroundWidget.color = AssociatedSkill._Category._Color;
        }
    }

    /// <summary>
    /// Only the original value comes from the argument; the modified value is always re-read from
    /// the character.
    /// </summary>
    private void RefreshOriginaValueDisplay(float value, bool setGauge = true)
    {
        if (_skillModifiedValueLbl != null && AssociatedSkill != null && TargetCharacter != null)
        {
            float modifiedValue = TargetCharacter.GetSkillModifiedValue(AssociatedSkill.name,true,true);

            // The value is rounded and printed without decimals, e.g. 72.6 becomes "73", which is
            // the form that TweenTo later parses back.
            _skillModifiedValueLbl.text = string.Format("{0:f0}", Mathf.Round(modifiedValue));
            _skillModifiedValueLbl.color = _colorsForValues.GetColorForValue(modifiedValue);
        }

        if (_skillOriginalValueLbl != null)
        {
            _skillOriginalValueLbl.text = string.Format("{0:f0}",Mathf.Round(value));
        }

        if (_skillOriginalValueGauge != null && setGauge)
        {
            _skillOriginalValueGauge.value = Mathf.Clamp01(value / 100f);
        }
    }

    private void SetArrow(E_StateImpact impact)
    {
        // Neutral hides the arrow. A positive impact shows it upright in the first color, and a
        // negative impact rotates the container 180 degrees and uses the second color.
        if (impact == E_StateImpact.Neutral)
        {
            _arrowSprt.gameObject.SetActive(false);
        }
        else
        {
            if (impact == E_StateImpact.Positive)
            {
                _arrowContainerGo.transform.localRotation = Quaternion.identity;
                _arrowSprt.color = _colorsForArrows[0];
            }
            else
            {
                _arrowContainerGo.transform.localRotation = Quaternion.Euler(0, 0, 180);
                _arrowSprt.color = _colorsForArrows[1];
            }
            _arrowSprt.gameObject.SetActive(true);
        }
    }

    protected void PlayTweenSfx()
    {
        if (_tweenSfx != null)
        {
            _tweenSfx.Play();
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// A coroutine so that TweenTo can yield it as its final step.
    /// </summary>
    protected System.Collections.IEnumerator OnTweenIsCompletelyFinished()
    {
        if (_tweenParams.DestroyOnTweenEnd)
        {
            Destroy(gameObject);
        }

        yield break;
    }
    #endregion

    #region Callbacks
    public void OnTargetCharacterSkillChanged(DataSkill skill)
    {
        // Events for other skills are ignored; the comparison is by reference.
        if (AssociatedSkill == skill)
        {
            Refresh();
        }
    }

    public void OnTargetCharacterStateChanged(string state)
    {
        // Any state change is treated as a possible change to this skill, so it triggers a
        // refresh.
        OnTargetCharacterSkillChanged(Skill);
    }

    public void OnAssignedCharacterTraitsChange(CharacterTrait trait)
    {
        OnTargetCharacterSkillChanged(Skill);
    }

    /// <summary>
    /// Shows the character's tooltip text for the assigned skill when show is true and a character
    /// is set; any other call hides the tooltip.
    /// </summary>
    private void OnTooltip(bool show)
    {
        if (show && _character != null)
        {
            UITooltip.Show(_character.GetSkillTooltipText(Skill.name));
        }
        else
        {
            UITooltip.Hide();
        }
    }

    /// <summary>
    /// Re-applies the skill name, so the name label picks up the current localized text.
    /// </summary>
    private void OnLocalize()
    {
        this.RefreshContentSkill();
    }
    #endregion
}
