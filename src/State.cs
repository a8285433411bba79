/*
 * Holds a float kept between 0 and 100. The setter clamps the value, then calls the OnValueChange
 * hook for subclasses to override.
 */
using UnityEngine;

/// <summary>
/// Base state class.
/// </summary>
[System.Serializable]
public class State
{
    protected float _value;

    public State(float startValue)
    {
        // The constructor clamps but does not call OnValueChange, so a start value never triggers
        // the hook.
        _value = Mathf.Clamp(startValue, 0f, 100f);
    }

    public float Value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp(value, 0f, 100f);
            OnValueChange();
        }
    }

    protected virtual void OnValueChange()
    {

    }
}
