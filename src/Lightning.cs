using UnityEngine;

/// <summary>
/// Script used to spawn a lightning
/// </summary>
public class Lightning : TPBehavior
{
    [Tooltip("Will randomize its x position within this range every time")]
    [SerializeField]
    protected Vector2 _xPosRange = new Vector2(-20, 20);

    [Header("Visuals")]
    [Tooltip("Will randomize its horizontal flip every time")]
    [SerializeField]
    protected bool _randomFlipX = true;

    [Tooltip("Strength of the spacialization (lerp). 0 => no spacialization (always centered) ;" +
        " 1 => lightning pos (horizontal) according to audio listener = sound pos in speakers")]
    [Range(0f, 1f)]
    [SerializeField]
    protected float _spatializationStrength = 1f;

    [Header("Positioning")]
    [Tooltip("If not null, will spawn at this position.\n")]
    [SerializeField]
    protected Transform _spawnPos;

    [Header("Audio")]
    [Tooltip("Will randomize the sound clip played every time")]
    [SerializeField]
    protected DataAudioClipTable _audioClips;

    private SpriteRenderer _sprtRenderer;
    private AudioSource _thunderSfx;
    private AudioListener _audioListener;
    private const int __SPATIALIZATION_BASE_DISTANCE_TO_SCREENBORDER = 5;

    [System.Serializable]
    public class LightningDebug
    {
    }

    [Space(10)]
    public LightningDebug DbgDataLightning;

    #region implementation

    protected override void Awake()
    {
        base.Awake();

        // Without an AudioSource every audio step below is skipped.
        _thunderSfx = GetComponent<AudioSource>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_spawnPos == null)
        {
            // With no spawn point, x is randomized in local space; with one, it is a world offset
            // from that point. Y and z are kept in both cases.
            _transform.localPosition = new Vector3(TPHelpers.RandomFloatInRange(_xPosRange),
            _transform.localPosition.y, _transform.localPosition.z);
        }
        else
        {
            _transform.position = new Vector3(_spawnPos.position.x + TPHelpers.RandomFloatInRange(_xPosRange),
            _transform.position.y, _transform.position.z);
        }

        if (_randomFlipX)
        {
            if (_sprtRenderer == null)
            {
                _sprtRenderer = GetComponent<SpriteRenderer>();
            }

            _sprtRenderer.flipX = TPHelpers.RandomBool();
        }

        if (_thunderSfx != null)
        {
            if (_audioClips != null)
            {
                _thunderSfx.clip = _audioClips._RandomClip;
            }

            if (_spatializationStrength > 0)
            {
                // The listener is fetched again when none is cached or the cached one has become
                // inactive.
                if (_audioListener == null || !_audioListener.gameObject.activeInHierarchy)
                {
                    _audioListener = Camera.main.GetComponent<AudioListener>();
                }

                if (_audioListener != null)
                {
                    // The distance at which the pan reaches full left or right grows with z.
                    // Example: z 5 gives a border of 10. A strike 5 units right of the listener
                    // gives InverseLerp 0.75, which maps to a pan of 0.5 at full strength. Offsets
                    // beyond the border clamp to ±1.
                    float horizontalScreenBorder
                        = __SPATIALIZATION_BASE_DISTANCE_TO_SCREENBORDER + transform.localPosition.z;
                    _thunderSfx.panStereo
                       = (TPHelpers.Remap(Mathf.InverseLerp(-horizontalScreenBorder, horizontalScreenBorder,
                        (_thunderSfx.transform.position.x - _audioListener.transform.position.x)), 0f, 1f, -1f, 1f))
                       * _spatializationStrength;
                }
            }

            // This runs on every enable, so each reactivation replays the thunder.
            if (_thunderSfx.clip != null)
            {
                _thunderSfx.Play();
            }
        }
    }
    #endregion

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
