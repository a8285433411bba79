using UnityEngine;

/// <summary>
/// Toggles the specified sprite according to specified timers, to create eye blink animation
/// </summary>
[RequireComponent(typeof(UI2DSprite))]
public class EyesBlink : TPBehavior
{
    [SerializeField]
    protected Vector2 _blinksDelayRange;
    [SerializeField]
    protected Vector2 _blinksDurationRange;
    [SerializeField]
    protected Sprite[] _sprites = new Sprite[2];

    private float _delay;
    private float _lastBlinkTime;

    private UI2DSprite _2Dsprt;
    
    [System.Serializable]
    public class EyesBlinkDebug
    {
    }

    public EyesBlinkDebug CustomDebug;

    #region implementation

    protected override void Awake()
    {
        base.Awake();

        _2Dsprt = GetComponent<UI2DSprite>();

        // Swapped so Random.Range gets the minimum first.
        if (_blinksDelayRange.x > _blinksDelayRange.y)
        {
            _blinksDelayRange = new Vector2(_blinksDelayRange.y, _blinksDelayRange.x);
        }

        if (_blinksDurationRange.x > _blinksDurationRange.y)
        {
            _blinksDurationRange = new Vector2(_blinksDurationRange.y, _blinksDurationRange.x);
        }

        // The first wait depends on the sprite shown at start: closed gives a blink length, open
        // gives a gap.
        RandomDelay();
        _lastBlinkTime = Time.time;
    }

    protected override void Update()
    {
        base.Update();

        if (Time.time >= _lastBlinkTime + _delay)
        {
            Blink();
        }
    }

    private bool _areEyesClosed
    {
        // _sprites[1] is the closed-eyes sprite and _sprites[0] the open one.
        get { return _2Dsprt.sprite2D == _sprites[1]; }
    }

    #endregion
    
    private void RandomDelay()
    {
        _delay = _areEyesClosed ?
            Random.Range(_blinksDurationRange.x, _blinksDurationRange.y)
            : Random.Range(_blinksDelayRange.x, _blinksDelayRange.y);
    }

    private void Blink()
    {
        _lastBlinkTime = Time.time;

        // The sprite is swapped before RandomDelay, so the new wait matches the state just
        // entered.
        _2Dsprt.sprite2D = _areEyesClosed ? _sprites[0] : _sprites[1];

        RandomDelay();
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
