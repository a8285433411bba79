using UnityEngine;
using System.Collections.Generic;
using SpriterDotNetUnity;

public class FlickerAnim : TPBehavior
{
    [SerializeField]
    protected float _unlitColorValueOffset = -0.05f;
    [SerializeField]
    protected float _unlitColorValueOffsetAsPercentage = 0.95f;
    [SerializeField]
    protected bool _UseOffsetPercentage = false;
    [SerializeField]
    protected Vector2 _flickerDelayRange;
    [SerializeField]
    protected Vector2 _flickerDurationRange;
    protected List<Color> _colorsBackup = new List<Color>();
    protected List<Color> _colorsUnlit = new List<Color>();

    [System.Serializable]
    public class FlickerLayerDebug
    {
    }

    public FlickerLayerDebug CustomDebug;

    private bool _isUnlit;
    private float _delay;
    private float _lastFlickerTime;
    public List<SpriterDotNetBehaviour> _targetRenderers = new List<SpriterDotNetBehaviour>();

    #region implementation

    protected override void Awake()
    {
        base.Awake();

        // Swapped so Random.Range gets the minimum first.
        if (_flickerDelayRange.x > _flickerDelayRange.y)
        {
            _flickerDelayRange = new Vector2(_flickerDelayRange.y, _flickerDelayRange.x);
        }

        if (_flickerDurationRange.x > _flickerDurationRange.y)
        {
            _flickerDurationRange = new Vector2(_flickerDurationRange.y, _flickerDurationRange.x);
        }

        RandomDelay();
        _lastFlickerTime = Time.time;
        // The flicker starts lit, so the first wait is a delay rather than a dim duration.
        _isUnlit = false;
    }

    protected override void Update()
    {
        base.Update();

        if (Time.time >= _lastFlickerTime + _delay)
        {
            Flicker();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (_targetRenderers == null)
        {
            // With no list there is nothing to flicker.
            enabled = false;

            return;
        }

        // Colors are read again on every enable. OnDisable restores the lit colors first, so the
        // backup never captures a dimmed color.
        InitColors();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Disabling while dimmed would otherwise leave the renderers dark.
        RestoreTargetRenderersColor();
    }

    protected void OnApplicationQuit()
    {
        enabled = false;
        // OnDisable runs after this on quit, and with the list emptied there is nothing left to
        // restore.
        _targetRenderers.Clear();
    }
    #endregion

    private void RandomDelay()
    {
        _delay = _isUnlit ?
            Random.Range(_flickerDurationRange.x, _flickerDurationRange.y)
            : Random.Range(_flickerDelayRange.x, _flickerDelayRange.y);
    }

    private void Flicker()
    {
        // The state is toggled before RandomDelay, so an unlit state gets a dim duration and a lit
        // state gets the gap to the next flicker.
        _isUnlit = !_isUnlit;
        _lastFlickerTime = Time.time;
        RandomDelay();

        SetTargetRenderersColor();
    }

    private void SetTargetRenderersColor()
    {
        for (int i = 0; i < _targetRenderers.Count; i++)
        {
            if(_targetRenderers[i] == null)
            {
                continue;
            }

            // Index i is valid because InitColors adds exactly one entry per renderer, null ones
            // included.
            _targetRenderers[i].Color = _isUnlit ? _colorsUnlit[i] : _colorsBackup[i];
        }
    }

    private void InitColors()
    {
        _colorsBackup.Clear();
        _colorsUnlit.Clear();

        Color color;
        float h;
        float s;
        float v;
        float alpha;

        for (int i = 0; i < _targetRenderers.Count; i++)
        {
            if (_targetRenderers[i] == null)
            {
                // Keeps the color lists aligned with the renderers list
                _colorsBackup.Add(Color.white);
                _colorsUnlit.Add(Color.white);
                continue;
            }

            color = _targetRenderers[i].Color;
            _colorsBackup.Add(color);

            // Only the HSV value is changed, so hue and saturation stay the same. Example: v 0.8
            // becomes 0.75 with the -0.05 offset, or 0.76 with the 0.95 percentage.
            TPHelpers.RGBToHSV(color, out h, out s, out v);
            alpha = color.a;

            if (_UseOffsetPercentage)
            {
                color = TPHelpers.HSVToRGB(h, s, v * _unlitColorValueOffsetAsPercentage);
            }
            else
            {
                color = TPHelpers.HSVToRGB(h, s, v + _unlitColorValueOffset);
            }

            // The original alpha is put back so only brightness changes.
            color.a = alpha;

            _colorsUnlit.Add(color);
        }
    }

    private void RestoreTargetRenderersColor()
    {
        for (int i = 0; i < _targetRenderers.Count; i++)
        {
            if (_targetRenderers[i] == null)
            {
                continue;
            }

            _targetRenderers[i].Color = _colorsBackup[i];
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
