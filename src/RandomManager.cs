/*
 * Routes float, int and bool random calls through static methods. Each call uses either Unity's
 * generator or, when the matching alternative flag is set, the first custom generator in a list.
 * Init builds the lists from inspector settings, each with one entry: a GaussianRandom, and a
 * ShuffleBoolRandom fed from a probability table. Static calls build the generators on first
 * alternative use. Without an instance the flags read false, so calls fall back to Unity's
 * generator. Context-menu actions sample the Gaussian generator and store percentage histograms as
 * curves for inspection.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomManager : TPSingleton<RandomManager>
{
    #region Variables

    [System.Serializable]
    public class RandomManagerDebug
    {
        /// <summary>
        /// When set, the shuffle decks keep their successes first, which makes draws deterministic
        /// for testing.
        /// </summary>
        public bool DontShuffle;

        [Header("Shuffle BoolRandom")]
        public float BaseProbaForNextBool = 0.5f;

        [Header("Gaussian Random")]
        public int RollCount = 1000000;
        public int PlotSubdivisions = 100;
        /// <summary>
        /// Inclusive bounds for the int histogram test; the default (0,1) yields two buckets.
        /// </summary>
        public Vector2 RandomIntRange = Vector2.up;
        public AnimationCurve TestResultGaussianRandom;
        public AnimationCurve TestResultGaussianRandomRounded;
        public AnimationCurve TestResultGaussianRandomInt;
    }

    [Header("ShuffleBoolRandom")]
    [SerializeField] private DataShuffleBoolRandom _shuffleBoolRandomSetup;

    [Header("GaussianRandom")]
    [SerializeField] protected float _gaussianRandomMean = 0.5f;
    /// <summary>
    /// These four values are read only in Init, so edits take effect after Init runs again, for
    /// example through Reinit Random.
    /// </summary>
    [SerializeField] protected float _gaussianRandomStandardDivergence = 1/6f;
    [SerializeField] protected float _gaussianRandomIntMean = 0.5f;
    [SerializeField] protected float _gaussianRandomIntStandardDivergence = 1 / 6f;

    /// <summary>
    /// Set by Init; the static methods check it to build the generators on demand.
    /// </summary>
    protected bool _inited = false;
    protected bool _useAlternativeRandom = false;
    protected bool _useAlternativeBoolRandom = false;
    protected List<CustomRandom> _randoms; 
    protected List<CustomBoolRandom> _boolRandoms;

    [Space(10)]
    public RandomManagerDebug DbgDataRandomManager;

    #endregion

    #region Functions

    public override void Init()
    {
        base.Init();

        // Each list holds a single generator, and the static methods always use index 0.
        _randoms = new List<CustomRandom>()
        {
            new GaussianRandom(_gaussianRandomMean, _gaussianRandomStandardDivergence, _gaussianRandomIntMean, _gaussianRandomIntStandardDivergence)
        };

        _boolRandoms = new List<CustomBoolRandom>
        {
            new ShuffleBoolRandom(_shuffleBoolRandomSetup._NbBoolPerRange, _shuffleBoolRandomSetup._ProbabilityTable._Content)
        };

        _inited = true;
    }

    public static bool UseAlternativeRandom
    {
        // Reads false when no instance exists, so the static methods then use Unity's generator.
        get { return TPSingleton<RandomManager>.Get(true) != null ? TPSingleton<RandomManager>.Get()._useAlternativeRandom : false; }
        set { if (TPSingleton<RandomManager>.Get(true) != null) TPSingleton<RandomManager>.Get()._useAlternativeRandom = value; }
    }

    public static bool UseAlternativeBoolRandom
    {
        get { return TPSingleton<RandomManager>.Get(true) != null? TPSingleton<RandomManager>.Get()._useAlternativeBoolRandom : false; }
        set { if (TPSingleton<RandomManager>.Get(true) != null) TPSingleton<RandomManager>.Get()._useAlternativeBoolRandom = value; }
    }

    public static float Random(float x=0, float y=1, bool forceDefault = false)
    {
        if (!forceDefault && UseAlternativeRandom)
        {
            // Builds the generators if Init has not run yet.
            if (!TPSingleton<RandomManager>.Get()._inited)
                TPSingleton<RandomManager>.Get().Init();

            return TPSingleton<RandomManager>.Get()._randoms[0].Random(x, y);
        }
        else
            return UnityEngine.Random.Range(x, y);
    }

    public static int RandomInt(int x, int y, bool forceDefault = false)
    {
        if (!forceDefault && UseAlternativeRandom)
        {
            if (!TPSingleton<RandomManager>.Get()._inited)
                TPSingleton<RandomManager>.Get().Init();

            return TPSingleton<RandomManager>.Get()._randoms[0].RandomInt(x, y);
        }
        else
            return UnityEngine.Random.Range(x, y + 1);
    }

    public static bool RandomBool(float baseTrueProbability=0.5f, bool forceDefault = false)
    {
        if (!forceDefault && UseAlternativeBoolRandom)
        {
            if (!TPSingleton<RandomManager>.Get()._inited)
                TPSingleton<RandomManager>.Get().Init();

            return TPSingleton<RandomManager>.Get()._boolRandoms[0].RandomBool(baseTrueProbability);
        }
        else
            return (baseTrueProbability == 1f || UnityEngine.Random.value < baseTrueProbability);
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }

    #region Debug

    [ContextMenu("Reinit Random")]
    void DBG_ReinitRandom()
    {
        // Rebuilds both generators, discarding the Gaussian state and regenerating every shuffle
        // deck.
        Init();
    }

    [ContextMenu("Next Bool For Proba")]
    void DBG_NextBool()
    {
        var val = TPSingleton<RandomManager>.Get()._boolRandoms[0].RandomBool(DbgDataRandomManager.BaseProbaForNextBool);
        TPDebug.Log($"Next bool for proba {DbgDataRandomManager.BaseProbaForNextBool} = <color={(val ? "lime" : "red")}>{val}</color>");
    }

    [ContextMenu("Test Gaussian Random")]
    void DBG_RollGaussianRandom()
    {
        var keyframes = new Keyframe[DbgDataRandomManager.PlotSubdivisions];
        for (int i = 0; i < DbgDataRandomManager.RollCount; ++i)
        {
            var roll = TPSingleton<RandomManager>.Get()._randoms[0].Random();
            // Buckets the [0,1] roll; a roll of exactly 1 gives index PlotSubdivisions and is
            // redirected to the last bucket.
            var index = Mathf.FloorToInt(DbgDataRandomManager.PlotSubdivisions * roll);
            keyframes[index < DbgDataRandomManager.PlotSubdivisions ? index : (DbgDataRandomManager.PlotSubdivisions - 1)].value++;
        }
        for (int j = 0; j < keyframes.Length; ++j)
        {
            // Converts counts to percentages; with 1,000,000 rolls, a bucket holding 20,000
            // becomes 2.
            keyframes[j].value *= 100f / DbgDataRandomManager.RollCount;
            keyframes[j].time = j;
        }
        DbgDataRandomManager.TestResultGaussianRandom = new AnimationCurve(keyframes);
    }

    [ContextMenu("Test Gaussian RandomInt")]
    void DBG_RollGaussianRandomInt()
    {
        //Roll round to int
        var keyframes = new Keyframe[(int)(DbgDataRandomManager.RandomIntRange.y - DbgDataRandomManager.RandomIntRange.x) + 1];
        for (int i = 0; i < DbgDataRandomManager.RollCount; ++i)
        {
            var roll = TPSingleton<RandomManager>.Get()._randoms[0].Random(DbgDataRandomManager.RandomIntRange.x, DbgDataRandomManager.RandomIntRange.y);
            // Rounding gives the end values half-width slices: for range 0..2, 0 comes only from
            // rolls below 0.5, a quarter of the span, while RandomInt floors over 0..3 and gives
            // each value a third.
            var index = Mathf.RoundToInt(roll) - (int)DbgDataRandomManager.RandomIntRange.x;
            keyframes[index < keyframes.Length ? index : (keyframes.Length - 1)].value++;
        }
        for (int j = 0; j < keyframes.Length; ++j)
        {
            keyframes[j].value *= 100f / DbgDataRandomManager.RollCount;
            // time holds the integer value itself rather than the bucket index.
            keyframes[j].time = j + DbgDataRandomManager.RandomIntRange.x;
        }
        DbgDataRandomManager.TestResultGaussianRandomRounded = new AnimationCurve(keyframes);

        //Roll for int
        keyframes = new Keyframe[(int)(DbgDataRandomManager.RandomIntRange.y - DbgDataRandomManager.RandomIntRange.x)+1];
        for (int i = 0; i < DbgDataRandomManager.RollCount; ++i)
        {
            var roll = TPSingleton<RandomManager>.Get()._randoms[0].RandomInt((int)DbgDataRandomManager.RandomIntRange.x, (int)DbgDataRandomManager.RandomIntRange.y);
            var index = roll - (int)DbgDataRandomManager.RandomIntRange.x;
            // No clamp is needed here, since RandomInt keeps results within the inclusive range.
            keyframes[index].value++;
        }
        for (int j = 0; j < keyframes.Length; ++j)
        {
            keyframes[j].value *= 100f / DbgDataRandomManager.RollCount;
            keyframes[j].time = j + DbgDataRandomManager.RandomIntRange.x;
        }
        DbgDataRandomManager.TestResultGaussianRandomInt = new AnimationCurve(keyframes);
    }

    #endregion

    #endregion
}
