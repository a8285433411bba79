/*
 * Drives a singleton camera whose base position is a scroll offset, written by tweened
 * auto-scrolls and by direct jumps, plus a per-frame parallax driven by the mouse. Each Update
 * first copies the scroll offset into the local position and then layers the parallax move or
 * rotation on top. The settings manager can switch parallax off; the active motion type is then
 * stored aside and restored when it is switched back on. When an auto-scroll finishes, the camera
 * snaps to the target and the camp room recomputes its current screen.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class ParallaxScrollingCam : TPSingleton<ParallaxScrollingCam>
{
    #region Variables

    #region Parallax

    [Header("Parallax")] [SerializeField] protected ParallaxDataHolder _parallaxData;

    public enum E_ParallaxMotionType
    {
        None,
        Move,
        Rotate,
        /// <summary>
        /// MoveRotate shifts the camera against the mouse direction, unlike Move, and rotates it
        /// the same way as Rotate.
        /// </summary>
        MoveRotate
    }

    [System.Serializable]
    public class ParallaxDataHolder
    {
        public E_ParallaxMotionType ParallaxMotionType;

        [Tooltip("Max distance (units) the camera can translate in Move/MoveRotate modes, resp. horizontally and vertically.")]
        public Vector2 MoveMaxValue = new Vector2(0.25f, 0.25f);

        [Tooltip("Max angle (degrees) the camera can rotate in Rotate/MoveRotate modes." +
            "\nRemember that the final value is x2 because range is [-value;value]")]
        public float RotateMaxValue = 1f;

        [Range(0.01f, 1f)]
        [Tooltip("Defines at what % of the screen (starting from the center) the max move and max rotate are reached.\n" +
            "i.e. 0.01 = always at max (quite ugly!), 1 = max is reached at the borders of the screen.")]
        public float MaxValueMousePos = 1f;
    }

    [SerializeField] private AudioSource _scrollSfxSource;

    #endregion

    #region Scrolling

    [Header("Scrolling")] [SerializeField] private float _scrollDefaultDuration = 0.3f;

    [SerializeField] protected Animator _animator;

    /// <summary>
    /// Motion type kept while parallax is disabled; None here means nothing is stored.
    /// </summary>
    protected E_ParallaxMotionType _parallaxMotionTypeBckup;
    protected Tweener _translationTweener;
    protected float _autoScrollTargetPosX;

    #endregion

    #region DEBUG

    [System.Serializable]
    public class LimitedCamDebug { }

    /// <summary>
    /// Scroll position that UpdateScrolling copies to the local position every frame; parallax
    /// offsets are added afterward and are never stored here.
    /// </summary>
    public Vector3 _posScrollOffset { get; set; }

    public LimitedCamDebug CustomDebug;

    #endregion

    #endregion

    #region Functions

    #region Necessary

    protected override void Awake()
    {
        base.Awake();

        // Clamped here because this value divides the mouse offset in UpdateParallax.
        _parallaxData.MaxValueMousePos = Mathf.Clamp01(_parallaxData.MaxValueMousePos);

        // Enable / Disable parallax effect depending on saved value or forced disable by player
        TPSingleton<SettingsManager>.Get()._OnCamParallaxSettingChanged.AddListener(EnableParallax);
        EnableParallax(TPSingleton<SettingsManager>.Get()._CamParallax);
    }

    // Use this for initialization
    protected void Start()
    {
        Reinit();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // Order matters: UpdateScrolling resets the position before UpdateParallax adds its
        // offset, otherwise Move offsets would pile up frame after frame.
        UpdateScrolling();
        UpdateParallax();
    }

    protected void OnDestroy()
    {
        if (TPSingleton<SettingsManager>.Get(true))
        {
            TPSingleton<SettingsManager>.Get()._OnCamParallaxSettingChanged.RemoveListener(EnableParallax);
        }
    }

    #endregion

    #region ParallaxScrollingCam

    // Set the camera axes to their default position (w/o anim)
    public void Reinit()
    {
        // Zeroes x and y while keeping depth, then rebases the scroll offset on that position so
        // the next Update does not move the camera back.
        transform.position = new Vector3(0, 0, transform.position.z);
        _posScrollOffset = new Vector3(transform.position.x, transform.position.y, _transform.localPosition.z);
        if (TPSingleton<Logic>.Get().CurrentRoom != null)
            TPSingleton<Logic>.Get().CurrentRoom.SetCurrentScreenFromCamPos();

        // Stops any running auto-scroll; its OnComplete never fires, so the snap in
        // OnAutoScrollComplete is skipped.
        if (_translationTweener != null)
            _translationTweener.Kill();

        if (_extendedDebug.Logs)
        {
            TPDebug.Log("Cam reinit done", this);
        }
    }

    /// <summary>
    /// The default duration shrinks as the speed multiplier grows; 0.3 s with a multiplier of 2
    /// gives 0.15 s.
    /// </summary>
    private float _scrollDefaultDurationMultiplied => _scrollDefaultDuration / TPSingleton<SettingsManager>.Get()._ScrollSpeedMult;

    public IEnumerator AutoScrollTo(float posX, float duration = -1f)
    {
        _autoScrollTargetPosX = posX;

        if (duration == -1f)
        {
            duration = _scrollDefaultDurationMultiplied;
        }

        if (_scrollSfxSource != null)
            _scrollSfxSource.PlayOneShot(_scrollSfxSource.clip);

        bool completed = false;
        // Only x changes; y and z keep the values they had at the start, and each step writes the
        // whole vector.
        _translationTweener = DOTween.To(
                () => _posScrollOffset,
                v => _posScrollOffset = v,
                new Vector3(_autoScrollTargetPosX, _posScrollOffset.y, _posScrollOffset.z),
                duration).SetEase(Ease.InOutQuad).SetId("CamAutoScroll").OnComplete(() => completed = true);

        yield return _translationTweener.WaitForCompletion();

        // completed is set only by OnComplete, so a tween killed early skips the final snap; hover
        // re-enable is the inverse of the day manager's time-advance flag.
        if (completed)
            OnAutoScrollComplete(!TPSingleton<DayManager>.Get()._AdvancingTime);
    }

    public bool _IsScrolling => _translationTweener != null && _translationTweener.IsPlaying();

    public void GoToPosition(Vector3 newPos)
    {
        _posScrollOffset = new Vector3(newPos.x, newPos.y, _transform.localPosition.z);
    }

    public void UpdateScrolling()
    {
        _transform.localPosition = _posScrollOffset;
    }

    public void EnableParallax(bool enable)
    {
        PlayerPrefs.SetInt("ParallaxEnabled", enable ? 1 : 0);

        // The preference is written even when the state does not change, so the saved value always
        // reflects the latest call.
        if (_IsParallaxEnabled == enable)
            return;

        if (!enable)
        {
            // Applies a zero offset first, so the rotating modes reset pitch and yaw before the
            // mode is switched off.
            UpdateParallax(Vector2.zero);
            if (_parallaxMotionTypeBckup == E_ParallaxMotionType.None)
                _parallaxMotionTypeBckup = _parallaxData.ParallaxMotionType;
            _parallaxData.ParallaxMotionType = E_ParallaxMotionType.None;
        }
        else
        {
            // Restores only a stored mode; if the inspector mode was None, enabling leaves
            // parallax off.
            if (_parallaxMotionTypeBckup != E_ParallaxMotionType.None)
                _parallaxData.ParallaxMotionType = _parallaxMotionTypeBckup;
            _parallaxMotionTypeBckup = E_ParallaxMotionType.None;
        }
    }

    public bool _IsParallaxEnabled => _parallaxData.ParallaxMotionType != E_ParallaxMotionType.None;

    public void UpdateParallax()
    {
        UpdateParallax(TPHelpers.__VECTOR2_ERROR);
    }

    public void UpdateParallax(Vector2 forceMousePos)
    {
        if (_parallaxData.ParallaxMotionType != E_ParallaxMotionType.None)
        {
            Vector2 posRelToCenter;
            // Maps the mouse to [-1,1] from the screen center, divides by MaxValueMousePos and
            // clamps; with 0.5 and the cursor at 75% of the width, (0.75-0.5)*2/0.5 = 1, the full
            // effect.
            if (forceMousePos == TPHelpers.__VECTOR2_ERROR)
                posRelToCenter = new Vector2(Mathf.Clamp(((Mathf.Clamp01(Input.mousePosition.x / Screen.width) - 0.5f) * 2) / _parallaxData.MaxValueMousePos, -1, 1),
                    Mathf.Clamp(((Mathf.Clamp01(Input.mousePosition.y / Screen.height) - 0.5f) * 2) / _parallaxData.MaxValueMousePos, -1, 1));
            else
                posRelToCenter = forceMousePos;

            if (_parallaxData.ParallaxMotionType == E_ParallaxMotionType.Move)
            {
                // Adds onto the position UpdateScrolling set this frame, shifting toward the mouse
                // side.
                _transform.localPosition += new Vector3(posRelToCenter.x * _parallaxData.MoveMaxValue.x,
                    posRelToCenter.y * _parallaxData.MoveMaxValue.y, 0);
            }
            else if (_parallaxData.ParallaxMotionType == E_ParallaxMotionType.Rotate)
            {
                // Mouse height pitches the camera (negated) and mouse x yaws it; rotation is
                // assigned, not accumulated.
                _transform.localRotation = Quaternion.Euler(new Vector3(-posRelToCenter.y * _parallaxData.RotateMaxValue,
                    posRelToCenter.x * _parallaxData.RotateMaxValue,
                    _transform.localRotation.z));
            }
            else if (_parallaxData.ParallaxMotionType == E_ParallaxMotionType.MoveRotate)
            {
                _transform.localPosition += new Vector3(-posRelToCenter.x * _parallaxData.MoveMaxValue.x,
                    -posRelToCenter.y * _parallaxData.MoveMaxValue.y, 0);

                _transform.localRotation = Quaternion.Euler(new Vector3(-posRelToCenter.y * _parallaxData.RotateMaxValue,
                    posRelToCenter.x * _parallaxData.RotateMaxValue,
                    _transform.localRotation.z));
            }
        }
    }

    public void OnAutoScrollComplete(bool reEnableHover)
    {
        // Writes the exact target x, then has the camp room derive its current screen from the
        // camera position.
        _posScrollOffset = new Vector3(_autoScrollTargetPosX, _posScrollOffset.y, _posScrollOffset.z);

        TPSingleton<Logic>.Get().CampRoom.SetCurrentScreenFromCamPos();
    }

    #endregion

    #region DEBUG

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion

    #endregion
}
