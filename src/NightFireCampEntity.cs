using CydaRex;
using UnityEngine;

/// <summary>
/// The fire the characters gather around at night (its slots are their seats). Its light is on
/// during the night only, and its strength follows the fire intensity (0 to 100) through whichever
/// event it is bound to: the fire intensity itself, or the tweened value of the dynamic log entry
/// showing a change of it.
/// </summary>
public class NightFireCampEntity : CampEntity
{
    #region Inspector

    [HeaderAttribute("Night light")]
    [SerializeField]
    protected GameObject _lightEffectContainer;
    [SerializeField]
    protected SpriteRenderer[] _lightRenderers;
    [SerializeField, Tooltip("Alpha of the light renderers for a fire intensity of 0 (x) and 100 (y).")]
    protected Vector2 _lightAlphaRange = new Vector2(0f, 1f);

    #endregion

    #region Fields

    protected FloatEvent _fireIntensityChangedEvent;

    #endregion

    #region Light

    /// <summary>
    /// Turns the night light on, at the current fire intensity.
    /// </summary>
    public void StartLightEffect()
    {
        if (_lightEffectContainer != null)
        {
            _lightEffectContainer.SetActive(true);
        }

        FireIntensityManager fireIntensity = FireIntensityManager.Get(true);
        if (fireIntensity != null)
        {
            OnFireIntensityChanged(fireIntensity.Value);
        }
    }

    /// <summary>
    /// Turns the night light off and stops following any event.
    /// </summary>
    public void StopLightEffect()
    {
        SetFireIntensityChangedEvent(null);

        if (_lightEffectContainer != null)
        {
            _lightEffectContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Makes the light follow this event instead of the previous one; null leaves the light as it
    /// is.
    /// </summary>
    public void SetFireIntensityChangedEvent(FloatEvent fireIntensityChangedEvent)
    {
        if (_fireIntensityChangedEvent != null)
        {
            _fireIntensityChangedEvent.RemoveListener(OnFireIntensityChanged);
        }

        _fireIntensityChangedEvent = fireIntensityChangedEvent;

        if (_fireIntensityChangedEvent != null)
        {
            _fireIntensityChangedEvent.AddListener(OnFireIntensityChanged);
        }
    }

    protected void OnFireIntensityChanged(float fireIntensity)
    {
        if (_lightRenderers == null)
        {
            return;
        }

        float alpha = Mathf.Lerp(_lightAlphaRange.x, _lightAlphaRange.y, Mathf.Clamp01(fireIntensity / 100f));
        for (int i = 0; i < _lightRenderers.Length; i++)
        {
            if (_lightRenderers[i] != null)
            {
                Color color = _lightRenderers[i].color;
                color.a = alpha;
                _lightRenderers[i].color = color;
            }
        }
    }

    #endregion

    #region TPBehavior

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #endregion
}
