using UnityEngine;
using System.Collections;

/// <summary>
/// Handles display of a skill check during combat
/// </summary>
[RequireComponent(typeof(Animator))]
public class SkillCheckDisplay : TPAnimatedDisplay
{
    [SerializeField]
    protected UILabel _skillCheckSkillLbl;
    [SerializeField]
    protected UILabel _skillCheckChancesLbl;
    [SerializeField]
    protected DataFloatToColorTable _successLblColorTable;

    [SerializeField]
    private GameObject _successGo;
    [SerializeField]
    private GameObject _failGo;
    
    protected bool _resultSfxAlreadyPlayed;
    protected bool _skipAnims;

    [System.Serializable]
    public class SkillCheckDisplayDebug
    {
    }
    public DataSkillCheck DataSkillCheck { get; set; }
    public CharacterEntity CurrentActor { get; set; }
    public bool SkillCheckSuccessful { get; set; }
    public SkillCheckDisplayDebug CustomDebug2;

    #region implementation

    protected override void Awake()
    {
        base.Awake();

        // Each setting is subscribed to and also applied right away, so the display starts with
        // the current values. Both listeners are removed in OnDestroy.
        TPSingleton<SettingsManager>.Get()._OnDleSpeedSettingChanged.AddListener(SetSpeed);
        SetSpeed(TPSingleton<SettingsManager>.Get()._DLE_SpeedMult);

        TPSingleton<SettingsManager>.Get()._OnDleSkipAnimsSettingChanged.AddListener(EnableSkipAnims);
        EnableSkipAnims(TPSingleton<SettingsManager>.Get().DLE_SkipAnims);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Re-applied on every enable, so the speed in effect whenever the display is shown again
        // is the current one.
        SetSpeed(TPSingleton<SettingsManager>.Get()._DLE_SpeedMult);
    }

    protected void OnDestroy()
    {
        // Unsubscribes only while the settings manager still exists.
        if (TPSingleton<SettingsManager>.Get(true) != null)
        {
            TPSingleton<SettingsManager>.Get()._OnDleSpeedSettingChanged.RemoveListener(SetSpeed);
            TPSingleton<SettingsManager>.Get()._OnDleSkipAnimsSettingChanged.RemoveListener(EnableSkipAnims);
        }
    }

    /// <summary>
    /// Needs to be called before its animations are played
    /// Fill in the display, then play setup anim (regardless of success or fail)
    /// </summary>
    public void Setup(CharacterEntity actor, DataSkillCheck skillCheck, bool success)
    {
        // Must be set before SetSuccessFailLabels, which reads it.
        SkillCheckSuccessful = success;

        if (_skillCheckSkillLbl != null)
        {
            _skillCheckSkillLbl.text = string.Format("{0} ({1})", Localization.Get("Skillcheck"),
                actor.GetSkillName(skillCheck._SkillId));
        }

        if (_skillCheckChancesLbl != null)
        {
            float odds = skillCheck.GetSuccessOdds(actor);
            // The odds are printed with no number format, so 62.5 shows as "62.5%".
            _skillCheckChancesLbl.text = string.Format("{0}%", 
                odds);

            if (_successLblColorTable != null)
            {
                _skillCheckChancesLbl.color = _successLblColorTable.GetColorForValue(odds);
            }
        }
        
        SetSuccessFailLabels();

        // Cleared per check so the result sound can play exactly once for this check.
        _resultSfxAlreadyPlayed = false;
    }

    public override IEnumerator Display(bool display)
    {
        // With skipping on, showing jumps straight to the displayed state; hiding still runs the
        // base transition.
        if (_skipAnims && display)
        {
            SkipDisplaying();
        }
        else
        {
            yield return base.Display(display);
        }
    }
    #endregion

    /// <summary>
    /// Call from skillcheck display animators
    /// </summary>
    public void SetSuccessFailLabels()
    {
        _successGo.SetActive(SkillCheckSuccessful);
        _failGo.SetActive(!SkillCheckSuccessful);
    }

    /// <summary>
    /// Call from skillcheck display animators
    /// </summary>
    public void PlaySkillcheckResultSound()
    {
        // Both an animator event and SkipDisplaying can call this, and the flag keeps the sound
        // from playing twice.
        if (_resultSfxAlreadyPlayed)
        {
            return;
        }

        _resultSfxAlreadyPlayed = true;

        if (SkillCheckSuccessful)
        {
            TPSingleton<SoundManager>.Get().PlaySkillcheckSuccessSound();
        }
        else
        {
            TPSingleton<SoundManager>.Get().PlaySkillcheckFailSound();
        }
    }

    /// <summary>
    /// Call from skillcheck display animators
    /// </summary>
    public void PlaySkillcheckClickSound()
    {
        TPSingleton<SoundManager>.Get().PlaySkillcheckClickSound();
    }

    /// <summary>
    /// Call from skillcheck display animators
    /// </summary>
    public void PlaySkillcheckSwipeSound()
    {
        TPSingleton<SoundManager>.Get().PlaySkillcheckSwipeSound();
    }

    public void SkipDisplaying()
    {
        // There is nothing to skip when inactive or already fully displayed without a transition
        // running.
        if (!gameObject.activeInHierarchy
            || (_IsDisplayed && !_IsTransitionning))
        {
            return;
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Forced to end prematurely", this);
        }

        // The skipped animation will not fire its sound event, so the result sound is played here.
        PlaySkillcheckResultSound();
        SetState(true);
    }

    private void EnableSkipAnims(bool skipAnims)
    {
        _skipAnims = skipAnims;

        // Turning skipping on while a display is running finishes it at once.
        if (_skipAnims)
        {
            SkipDisplaying();
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
