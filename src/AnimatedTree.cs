using UnityEngine;
using System.Collections;

/// <summary>
/// Animates a single tree
/// The setup is called by the TreeAnimManager owner, using values that this script's user can define
/// </summary>
public class AnimatedTree : TPBehavior
{
    // Setup params
    private Vector3 _maxAngles = Vector3.zero;
    private Vector3 _cyclesDurations = Vector3.one;
    private Vector3 _cyclesPhases = Vector3.one;
    private bool _isSetup = false;
    private Vector3 _initialRotation = Vector3.zero;
    private TreeAnimManager _myAnimManager = null;
    private YieldInstruction _countdownToDeactivate;

    [SerializeField]
    private Vector3 _localInfluence = new Vector3(1, 1, 1);
    
    [System.Serializable]
    public class AnimatedTreeDebug
    {
    }

    public AnimatedTreeDebug CustomDebug;

    protected override void Awake()
    {
        base.Awake();
        // Captured once so the sway is always added to the authored pose. Rotation changes made
        // after Awake are overwritten each frame.
        _initialRotation = transform.localRotation.eulerAngles;
    }

    protected override void Update()
    {
        base.Update();

        // Before SetupAnim and after Stop the rotation is left as it is. This also keeps the curve
        // lookup from running while _myAnimManager is still null.
        if (!_IsPlaying)
        {
            return;
        }
      
        transform.localRotation = Quaternion.Euler(_initialRotation + ComputeAnglesOffset());
    }

    /// <summary>
    /// This function is called by the manager
    /// </summary>
    /// <param name="angles"> Max angle offset </param>
    /// <param name="cyclesDurations"> X, Y & Z axes have potentially different cycle durations</param>
    /// <param name="syncPhaseX"> X, Y & Z axes might start with offset if not sync'd </param>
    public void SetupAnim(Vector3 angles, Vector3 cyclesDurations, bool syncPhaseX, bool syncPhaseY, bool syncPhaseZ, TreeAnimManager manager)
    {
        _maxAngles = angles;
        _cyclesDurations = cyclesDurations;

        // An unsynced axis gets a random start in [0, duration), so trees with similar settings do
        // not sway in step.
        float cyclePhaseX = syncPhaseX ? 0 : Random.value * _cyclesDurations.x;
        float cyclePhaseY = syncPhaseY ? 0 : Random.value * _cyclesDurations.y;
        float cyclePhaseZ = syncPhaseZ ? 0 : Random.value * _cyclesDurations.z;

        _cyclesPhases = new Vector3(cyclePhaseX, cyclePhaseY, cyclePhaseZ);

        _myAnimManager = manager;

        _isSetup = true;
    }

    public void Stop()
    {
        _isSetup = false;
    }

    public bool _IsPlaying
    {
        get { return _isSetup; }
    }

    protected float ComputeAngleOffset(int index = 0)
    {
        index = Mathf.Clamp(index, 0, 2);

        float cycleDuration = _cyclesDurations[index];

        // A zero duration is how the manager marks an axis as not animated. Returning here also
        // avoids dividing by zero.
        if (cycleDuration == 0)
        {
            return 0;
        }

        // Example: duration 4, phase 1, Time.time 10 gives (11 % 4) / 4 = 0.75 as the curve
        // position. The result is that curve value times max angle times local influence.
        return _localInfluence[index] * _maxAngles[index]
            * _myAnimManager.GetCurveMult(((Time.time + _cyclesPhases[index]) % cycleDuration) / cycleDuration, index);
    }

    protected Vector3 ComputeAnglesOffset()
    {
        return new Vector3(ComputeAngleOffset(0), ComputeAngleOffset(1), ComputeAngleOffset(2));
    }

    // Optimizations

    /// <summary>
    /// Disables itself until rendered by camera, if can't
    /// </summary>
    protected void OnBecameInvisible()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("OnBecameInvisible_Coroutine");
        }
        else
        {
            enabled = false;
        }
    }

    protected IEnumerator OnBecameInvisible_Coroutine()
    {
        // A non-null value marks a pending countdown that OnBecameVisible can cancel.
        _countdownToDeactivate = new WaitForSeconds(3);
        // The 3 second wait keeps short trips off screen from stopping the sway.
        yield return _countdownToDeactivate;
        _countdownToDeactivate = null;
        enabled = false;
    }

    protected void OnBecameVisible()
    {
        if (!enabled)
        {
            enabled = true;
            return;
        }

        if (_countdownToDeactivate != null)
        {
            // The coroutine was started by name, so it has to be stopped by the same name.
            StopCoroutine("OnBecameInvisible_Coroutine");
            _countdownToDeactivate = null;
        }
    }
    
    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
