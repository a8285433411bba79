/*
 * Shows one named state of a character as a tweening gauge with an icon, value-dependent colours
 * and foreground sprite, a skull at the last colour step, an impact arrow and an attenuated look.
 * A state id and character come either through Init or, with auto-refresh, through
 * TargetCharacter. TargetCharacter subscribes to the character's state-change event, so each
 * change of the matching state tweens or sets the gauge. Visuals are pushed from setters: Impact
 * drives the arrow and attenuation, and Attenuated drives either an animator or a set of manual
 * objects. When a tween ends at the maximum value, the character's death finalization is requested
 * before the base end step runs.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateGauge : GenericTweeningGauge
{
    #region Exposed variables
    
    [Header("Main data")]
    public string                       StateId;

    [SerializeField] protected CharacterEntity                _character;
    [SerializeField] protected AutoRefreshInfo_CharState      _autoRefreshInfo;


    [Header("Gauge display")]
    [SerializeField] protected bool               _useBigStateIcons;

    [SerializeField] protected DataFloatToStringTable _gaugeFgSpritesForValues;

    [SerializeField] protected UISprite           SkullSprt;
    [SerializeField] protected UISprite           _stateIconSprt;

    [SerializeField] protected CharacterPortrait  _characterPortrait;


    [Header("Attenuation display")]
    [SerializeField] private bool                 _attenuated;

    [SerializeField] protected AttenuationRefs    _attenuationRefs;


    [Header("Pos/Neg arrows display")]
    [SerializeField] protected DataFloatToColorTable _colorsForArrows;

    [SerializeField] protected GameObject         _arrowContainerGo;
    [SerializeField] protected UISprite           _arrowSprt;

    [System.Serializable]
    protected class AttenuationRefs
    {
        /// <summary>
        /// If AttenuationAnim is assigned, the Attenuated setter ignores the three manual
        /// references below.
        /// </summary>
        [Header("Animated")]
        [Tooltip("Anim that will handle the whole attenuation/not process. Be aware that if you disable the gameobject, the animator is reset, so better use this when it remains active over its whole use.\n\nNB: if this is set, the following parameters won't be used.")]
        public TPAnimatedDisplay    AttenuationAnim;

        [Header("Manual")]
        public Transform            AttenuationContainerTr;
        public UIWidget             AttenuationMaskWidget;
        public UISprite             HighlightSprt;
    }

    #endregion


    #region Private variables

    [SerializeField][Tooltip("control if the gauge will finalize the character death (show the the death popup) if needed at the end of tweening")]
    protected bool              _canFinalizeDeath = true;

    protected E_StateImpact     _impact;

    /// <summary>
    /// The gauge's foreground widget cast to a sprite, cached in Awake; it stays null if that
    /// widget is not a UISprite.
    /// </summary>
    protected UISprite          _gaugeFgSprt;

    #endregion


    #region Main Methods

    protected override void Awake()
    {
        base.Awake();

        if (Gauge != null)
        {
            _gaugeFgSprt = Gauge.foregroundWidget as UISprite;
        }
    }

    protected void Start()
    {
        // Routes the serialized character through the TargetCharacter setter so the state-change
        // listener is added and the gauge is refreshed.
        if (_autoRefreshInfo.AutoRefresh && _character != null && StateId != null)
        {
            TargetCharacter = _character;
        }
    }

    /// <summary>
    /// The name is set first, which also updates the icon from StateId. A tween needs a running
    /// coroutine, so it is only used when the object is active in the hierarchy; otherwise the
    /// value is set at once.
    /// </summary>
    public override void Init(string name, float value, float valueMax, float valueMin = 0)
    {
        _valueMin = valueMin;
        _valueMax = valueMax;
        SetNameContent(name);
        if(_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
        {
            StartCoroutine(TweenTo(value));
        }
        else
        {
            Value = value;
        }

        Attenuated = _attenuated;
    }

    /// <summary>
    /// Floors the value and fixes the range to 0..100, so for example 37.8 becomes 37.
    /// </summary>
    public void Init(float val, string stateId)
    {
        StateId = stateId;
        
        Init(DataLookup.GetStateName(StateId), Mathf.FloorToInt(val), Mathf.FloorToInt(100f));
    }

    public E_StateImpact Impact
    {
        get
        {
            return _impact;
        }

        set
        {
            _impact = value;
            SetImpactContent();
        }
    }


    public CharacterEntity TargetCharacter
    {
        get
        {
            return _character;
        }

        set
        {
            // The listener is only added under AutoRefresh, so it is only removed under the same
            // condition; without this, the previous character would keep calling this gauge.
            if (_character != null && _autoRefreshInfo.AutoRefresh)
            {
                _character._OnStateValueChanged.RemoveListener(OnTargetCharacterStateChanged);
            }
            
            _character = value;

            if (_character != null)
            {
                if (_characterPortrait != null)
                {
                    _characterPortrait.SetContent(_character);
                }

                if (_autoRefreshInfo.AutoRefresh)
                {
                    // Here value is the same object as _character, so the new character gets the
                    // listener and the gauge immediately reads its current state.
                    value._OnStateValueChanged.AddListener(OnTargetCharacterStateChanged);

                    Refresh();
                }
            }
        }
    }

    public void Refresh()
    {
        // Both a character and a non-empty StateId are required; otherwise nothing changes.
        if (_character != null && !string.IsNullOrEmpty(StateId))
        {
            if(_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy)
            {
                // The flag is set just before Init, which is the call that starts the tween in
                // this case.
                _dontPlayNextTweenSfx = true;
            }

            Init(DataLookup.GetStateName(StateId), Mathf.FloorToInt(_character.GetStateValueFromId(StateId)), Mathf.FloorToInt(100f));
        }
    }

    protected override void SetNameContent(string name)
    {
        base.SetNameContent(name);

        SetIconContent();
    }

    protected void SetIconContent()
    {
        if (_stateIconSprt != null)
        {
            _stateIconSprt.spriteName = CharacterEntity.GetStateIconSpritename(StateId, _useBigStateIcons ? E_Size.Big : E_Size.Normal);
        }
    }

    protected override void SetGaugeContent()
    {
        if (Gauge != null)
        {
            Gauge.value = ValueAsPercentage01;
        }

        if (_colorForValues != null)
        {
            if (ValueLbl != null)
            {
                // Colour and skull come from the same table: the skull shows only while the value
                // lies in the table's last entry.
                ValueLbl.color = _colorForValues.GetColorForValue(_value);
            }

            if (SkullSprt != null)
            {
                SkullSprt.gameObject.SetActive(_colorForValues.IsLastOfTable(_value));
            }
        }

        if (_gaugeFgSpritesForValues != null && _gaugeFgSprt != null)
        {
            string spriteName = _gaugeFgSpritesForValues.GetStringForValue(_value);

            // The sprite name is only reassigned when it differs from the current one.
            if (spriteName != _gaugeFgSprt.spriteName)
            {
                _gaugeFgSprt.spriteName = spriteName;
            }
        }
    }
    
    protected void SetImpactContent()
    {
        if (_arrowSprt != null)
        {
            SetupImpactArrow(_impact);
        }
        
        // No impact attenuates the gauge; any other impact un-attenuates it.
        Attenuated = _impact == E_StateImpact.None;
    }

    protected void SetupImpactArrow(E_StateImpact impact)
    {
        // A missing or dead character hides the arrow, whatever impact was given.
        if (_character == null || _character._IsDead)
        {
            impact = E_StateImpact.None;
        }

        if (impact == E_StateImpact.None)
        {
            _arrowSprt.gameObject.SetActive(false);
        }
        else
        {
            if (impact == E_StateImpact.Positive)
            {
                // A positive impact turns the arrow container 180 degrees around Z, while a
                // negative one resets it to no rotation.
                _arrowContainerGo.transform.localRotation = Quaternion.Euler(0, 0, 180);

                if (_colorsForArrows != null)
                {
                    Color? finalColor = _colorsForArrows.GetColorForStrictValue(0);
                    if (finalColor != null)
                    {
                        _arrowSprt.color = finalColor.Value;
                    }
                }
            }
            else
            {
                _arrowContainerGo.transform.localRotation = Quaternion.identity;

                if (_colorsForArrows != null)
                {
                    Color? finalColor = _colorsForArrows.GetColorForStrictValue(0);
                    if (finalColor != null)
                    {
                        _arrowSprt.color = finalColor.Value;
                    }
                }
            }

            _arrowSprt.gameObject.SetActive(true);
        }
    }

    public bool Attenuated
    {
        get
        {
            return _attenuated;
        }

        set
        {
            _attenuated = value;

            // With an animator, the change only plays when the object is active, since it runs as
            // a coroutine; the field is still updated, and Init re-applies it later.
            if (_attenuationRefs.AttenuationAnim != null)
            {
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(_attenuationRefs.AttenuationAnim.Display(!_attenuated));
                }
            }
            else
            {
                if (_attenuationRefs.HighlightSprt != null)
                {
                    _attenuationRefs.HighlightSprt.gameObject.SetActive(!_attenuated);
                }

                if (_attenuationRefs.AttenuationMaskWidget != null)
                {
                    _attenuationRefs.AttenuationMaskWidget.gameObject.SetActive(_attenuated);
                }

                if (_attenuationRefs.AttenuationContainerTr != null)
                {
                    // When not attenuated, the container is lowered by 10 units; when attenuated,
                    // it goes back to its origin.
                    _attenuationRefs.AttenuationContainerTr.localPosition = _attenuated ? Vector3.zero : new Vector3(0f, -10f, 0f);
                }
            }
        }
    }

    protected override IEnumerator OnTweenIsCompletelyFinished()
    {
        // With the 0..100 range set by the state Init overloads, this fires when a state reaches
        // 100. The coroutine runs on the manager rather than on this gauge's object.
        if (Value == _valueMax && _canFinalizeDeath)
        {
            yield return TPSingleton<CharactersManager>.Get().StartCoroutine(TPSingleton<CharactersManager>.Get().TryFinalizeCharacterDeath(TargetCharacter));
        }
        yield return base.OnTweenIsCompletelyFinished();
    }

    #endregion


    #region activation

    public bool UnAttenuateOnRefresh
    {
        get
        {
            return _autoRefreshInfo.UnAttenuateOnRefresh;
        }

        set
        {
            _autoRefreshInfo.UnAttenuateOnRefresh = value;
        }
    }

    public void OnTargetCharacterStateChanged(string state)
    {
        if (state == StateId)
        {
            float value = TargetCharacter.GetStateValueFromId(StateId);

            // The tween is skipped when the new value equals the current one, and
            // UnAttenuateOnRefresh only applies on the tween path.
            if (_autoRefreshInfo.TweenOnRefresh && gameObject.activeInHierarchy && value != Value)
            {
                if (_autoRefreshInfo.UnAttenuateOnRefresh)
                {
                    Attenuated = false;
                }

                StartCoroutine(TweenTo(value));
            }
            else
            {
                Value = value;
            }
        }
    }

    /// <summary>
    /// On show with a character, displays that character's tooltip text for this state; in every
    /// other case, hides the tooltip.
    /// </summary>
    private void OnTooltip(bool show)
    {
        if (show && _character != null)
        {
            UITooltip.Show(_character.GetStateTooltipText(StateId));
        }
        else
        {
            UITooltip.Hide();
        }
    }
    /// <summary>
    /// Only auto-refreshing gauges rebuild their name from the state id.
    /// </summary>
    private void OnLocalize()
    {
        if (_autoRefreshInfo.AutoRefresh)
        {
            SetNameContent(DataLookup.GetStateName(StateId));
        }
    }

    #endregion
}
