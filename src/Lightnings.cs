using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Set the delays between lightnings.
/// Randomly activates a lightning within the provided list
/// </summary>
public class Lightnings : TPBehavior
{
    [Tooltip("Will randomly activate one within the given list (isn't performance expensive)")]
    [SerializeField]
    protected List<GameObject> _lightnings;

    [SerializeField]
    protected Vector2 _delayRange = new Vector2(10, 20);

    protected float _nextLightningTime = -1;

    #region implementation

    protected override void Update()
    {
        base.Update();

        if (Time.time >= _nextLightningTime)
        {
            ThorBePraised();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The first strike is scheduled from the moment of enabling, 10 to 20 seconds later by
        // default.
        RandomDelay();
    }
    #endregion
    
    [ContextMenu("Thor Be Praised!")]
    private void ThorBePraised()
    {
        GameObject lightning = TPHelpers.RandomElement(_lightnings);

        if (lightning != null)
        {
            // Turning it off and on again makes an already active lightning rerun OnEnable, which
            // gives a new position, flip and sound.
            lightning.SetActive(false);
            lightning.SetActive(true);
        }

        // The next strike is scheduled even when the picked entry was null.
        RandomDelay();
    }

    private void RandomDelay()
    {
        _nextLightningTime = Time.time + TPHelpers.RandomFloatInRange(_delayRange);
    }

    [System.Serializable]
    public class LightningsDebug
    {
    }

    [Space(10)]
    public LightningsDebug DbgDataLightnings;

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
