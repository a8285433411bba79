using UnityEngine;

/// <summary>
/// I. Make request to every tree to animate (randomized values)
/// II. Then poll every tree for values to animate
/// </summary>
public class TreeAnimManager : TPBehavior
{
    [SerializeField]
    private GameObject _rootContainer;

    [SerializeField]
    private bool _stopMyTreesOnDisable = true;

    [SerializeField]
    private bool _xIsAnimated;
    [SerializeField]
    private bool _xPhaseIsSync;
    [SerializeField]
    private Vector2 _xAngleRange = new Vector2(0.5f, 3);
    [SerializeField]
    private Vector2 _xCycleDurationRange = new Vector2(1, 10);
    [SerializeField]
    private AnimationCurve _xAnimationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f,0f), new Keyframe(0.5f,1f), new Keyframe(1f,0f) });

    [SerializeField]
    private bool _yIsAnimated;
    [SerializeField]
    private bool _yPhaseIsSync;
    [SerializeField]
    private Vector2 _yAngleRange = new Vector2(0.5f,3);
    [SerializeField]
    private Vector2 _yCycleDurationRange = new Vector2(1, 10);
    [SerializeField]
    private AnimationCurve _yAnimationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f) });
    
    [SerializeField]
    private bool _zIsAnimated = true;
    [SerializeField]
    private bool _zPhaseIsSync;
    [SerializeField]
    private Vector2 _zAngleRange = new Vector2(0.5f, 3);
    [SerializeField]
    private Vector2 _zCycleDurationRange = new Vector2(1, 10);
    [SerializeField]
    private AnimationCurve _zAnimationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f) });

    private AnimatedTree[] _trees;
    
    [System.Serializable]
    public class TreeAnimDebug
    {
    }

    public TreeAnimDebug CustomDebug;

    protected override void Awake()
    {
        base.Awake();
    }

    protected void Start()
    {
        Init();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // On the first enable _trees is still null, because Start runs after OnEnable. Setup is
        // skipped here and done by Init; later enables re-randomize every tree.
        EnsureDataIntegrity();
        SetupRandomAnimForTrees();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Stopping resets each tree's setup. The trees animate again only after the next
        // SetupRandomAnimForTrees.
        if (_stopMyTreesOnDisable)
        {
            StopAllAnim();
        }
    }

    protected void EnsureDataIntegrity()
    {
        TPHelpers.EnsureVectorIsMinMax(_xCycleDurationRange);
        TPHelpers.EnsureVectorIsMinMax(_yCycleDurationRange);
        TPHelpers.EnsureVectorIsMinMax(_zCycleDurationRange);

        TPHelpers.EnsureVectorIsMinMax(_xAngleRange);
        TPHelpers.EnsureVectorIsMinMax(_yAngleRange);
        TPHelpers.EnsureVectorIsMinMax(_zAngleRange);
    }

    [ContextMenu("Reinit targets")]
    public override void Init()
    {
        base.Init();

        if (_rootContainer == null)
        {
            _rootContainer = gameObject;
        }

        // Passing true also collects trees under inactive children, so they are set up before they
        // are shown.
        _trees = _rootContainer.GetComponentsInChildren<AnimatedTree>(true);

        SetupRandomAnimForTrees();
    }

    public void SetupRandomAnimForTrees()
    {
        if (_trees == null)
        {
            return;
        }

        // A disabled axis gets a zero duration, which AnimatedTree treats as no motion. The random
        // angle drawn for that axis then has no effect.
        Vector2 xCycleDurationRange = _xIsAnimated ? _xCycleDurationRange : Vector2.zero;
        Vector2 yCycleDurationRange = _yIsAnimated ? _yCycleDurationRange : Vector2.zero;
        Vector2 zCycleDurationRange = _zIsAnimated ? _zCycleDurationRange : Vector2.zero;

        foreach (AnimatedTree tree in _trees)
        {
            // Each tree draws its own angle and duration, so neighbouring trees differ within the
            // same ranges.
            tree.SetupAnim(new Vector3(TPHelpers.RandomFloatInRange(_xAngleRange),
                TPHelpers.RandomFloatInRange(_yAngleRange),
                TPHelpers.RandomFloatInRange(_zAngleRange)),
                new Vector3(TPHelpers.RandomFloatInRange(xCycleDurationRange),
                TPHelpers.RandomFloatInRange(yCycleDurationRange),
                TPHelpers.RandomFloatInRange(zCycleDurationRange)),
                _xPhaseIsSync, _yPhaseIsSync, _zPhaseIsSync, this);
        }
    }

    #region helpers

    /// <summary>
    /// Expects Init to have filled _trees.
    /// </summary>
    public void StopAllAnim()
    {
        foreach (AnimatedTree tree in _trees)
        {
            tree.Stop();
        }
    }
    
    public void ToggleAllTrees()
    {
        // The first tree's state is taken for all of them, so this needs at least one tree.
        bool treesWerePlaying = _trees[0]._IsPlaying;

        if (treesWerePlaying)
        {
            StopAllAnim();
            return;
        }

        SetupRandomAnimForTrees();
    }

    /// <summary>
    /// t is the position within the cycle, from 0 to 1. The default curves go 0, 1, 0, so each
    /// cycle swings from rest to the max angle and back.
    /// </summary>
    public float GetCurveMult(float t, int index = 0)
    {
        index = Mathf.Clamp(index, 0, 2);

        switch (index)
        {
            case 0:
                return _xAnimationCurve.Evaluate(t);
            case 1:
                return _yAnimationCurve.Evaluate(t);
            case 2:
                return _zAnimationCurve.Evaluate(t);
            // Unreachable after the clamp; index is always 0, 1 or 2.
            default:
                return _xAnimationCurve.Evaluate(t);
        }
    }
    #endregion

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
