using UnityEngine;

/// <summary>
/// Base for animations that swing back and forth; subclasses use _elapsedTime01 in OnUpdate and set
/// themselves up in OnStart.
/// </summary>
public abstract class TPTimedRangedAnim : TPBehavior
{
    public bool IsInitiallyPlaying = true;

    public bool IsSmooth = false;
    public float Duration = 1f;
    public float TimeOffset = 0f;

    /// <summary>
    /// Getter stating if the animation is currently going to position B, or backward to position A.
    /// </summary>
    protected bool _isGoingToB { get; private set; }

    /// <summary>
    /// Getter, in seconds, when the current animation started.
    /// </summary>
    protected float _startTime { get; private set; }

    /// <summary>
    /// Getter stating the current animation progress in the range [0; 1], were 0 is position A, and 1 is position B.
    /// </summary>
    protected float _elapsedTime01 { get; private set; }
    
    protected override void Awake()
    {
        base.Awake();

        // A TimeOffset of -1 asks for a random starting phase, so several objects do not move in
        // step.
        if( TimeOffset == -1f )
        {
            TimeOffset = UnityEngine.Random.value;
        }
        // The offset is a fraction of the first leg, e.g. 0.25 starts a 2 s leg half a second in.
        TimeOffset = Mathf.Clamp01(TimeOffset);

        // If specified, starts the animation right away.
        if (IsInitiallyPlaying)
        {
            StartAnim(true);
        }
    }

    protected override void Update()
    {
        base.Update();

        // Updates animation depending on time spent since it started. 
        _elapsedTime01 = Mathf.Clamp01((Time.time - _startTime) / Duration + TimeOffset);
        
        OnUpdate();

        // When the animation for the current direction is over, resets it in the opposite direction.
        if (_elapsedTime01 == 1f)
        {
            StartAnim();
        }
    }

    protected abstract void OnUpdate();

    /// <summary>
    /// Starts/restarts the animation from the beginning, either automatically/initially, either when the current animation is finished. 
    /// </summary>
    /// <param name="init"></param>
    public void StartAnim(bool init = false)
    {
        _startTime = Time.time;

        // Inverses the animation to be able to play the backward.
        if (init == true)
        {
            _isGoingToB = true;
        }
        else
        {
            // The offset only applies to the first leg; it is reset here so later legs take the
            // full Duration.
            _isGoingToB = _isGoingToB == false;

            // If calculated from a particular offset, once the animation restarts, go onto the full animation by resetting this offset.
            if (TimeOffset != 0f)
            {
                TimeOffset = 0f;
            }
        }

        OnStart(init);
    }

    protected abstract void OnStart(bool init);
}
