/*
 * Produces booleans from shuffled decks instead of independent draws, so the share of true values
 * over each deck is fixed. Each table entry pairs a key with a success probability and becomes a
 * deck of the configured size, and the decks are sorted by key. A requested probability is scaled
 * to percent and picks the first deck whose key is at least that value. That deck hands out its
 * next value and is refilled and reshuffled once used up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuffleBoolRandom : CustomBoolRandom
{
    #region Variables

    protected int _nbBoolsPerRange;
    protected List<KeyValuePair<float, float>> _probasPerRange;
    protected bool _initialized;
    protected RangeRandomData[] _randomData;

    #endregion

    #region Functions

    public ShuffleBoolRandom(int nbBoolsPerRange, List<KeyValuePair<float,float>> probasPerRange)
    {
        _nbBoolsPerRange = nbBoolsPerRange;
        _probasPerRange = probasPerRange;

        _initialized = false;
        Init();
    }

    protected bool Init()
    {
        if(_nbBoolsPerRange < 0 || _probasPerRange == null)
        {
            TPDebug.LogError("ShuffleBoolRandom Init failed!", TPSingleton<RandomManager>.Get());
            return false;
        }

        Debug.Log($"<b>---Initializing the ShuffleBoolRandom with {_nbBoolsPerRange} values for each of the {_probasPerRange.Count} defined ranges</b>", TPSingleton<RandomManager>.Get());

        _randomData = new RangeRandomData[_probasPerRange.Count];
        for (int i = 0; i < _randomData.Length; ++i)
        {
            _randomData[i] = new RangeRandomData(_probasPerRange[i].Key, _probasPerRange[i].Value, _nbBoolsPerRange);
        }

        // Ascending keys let the lookup take the first key that is not below the request.
        System.Array.Sort(_randomData, (RangeRandomData left, RangeRandomData right) =>
        {
            return left._Key.CompareTo(right._Key);
        });

        _initialized = true;
        return _initialized;
    }

    protected bool GetNextBoolForProba(float proba)
    {
        if (TPSingleton<RandomManager>.Get()._extendedDebug.Logs) TPDebug.Log($"Next bool for proba '{proba}'", TPSingleton<RandomManager>.Get());

        for (int i = 0; i < _randomData.Length; ++i)
        {
            // With keys 25, 50 and 75, a request of 35 uses key 50; above 75 the loop finds no
            // match and the last, largest key is used.
            if (_randomData[i]._Key >= proba)
                return _randomData[i]._NextBool;
        }

        return _randomData[_randomData.Length - 1]._NextBool;
    }

    public override bool RandomBool(float baseTrueProbability = 0.5f)
    {
        // While initialization keeps failing, each call retries it and returns true.
        if (!_initialized && !Init())
            return true;

        // 0.35 becomes 35, so keys are compared on a 0-100 scale; the requested value only selects
        // the deck, whose own probability sets the outcome.
        return GetNextBoolForProba(Mathf.Round(baseTrueProbability*100));
    }

    #endregion

    #region Structs

    protected class RangeRandomData
    {
        protected float _key;
        protected float _successProba;
        protected bool[] _values;
        protected int _currentIndex;

        public RangeRandomData(float rangeKey, float successProba, int nbValues)
        {
            _key = rangeKey;
            _successProba = successProba;
            _values = new bool[nbValues];
            GenerateValues();
        }

        protected void GenerateValues()
        {
            Debug.Log($"<b>GenerateValues() for key {_key} (success proba={_successProba})</b>", TPSingleton<RandomManager>.Get());

            if(_values == null || _values.Length == 0)
            {
                TPDebug.LogError("ShuffleBoolRandom>RangeRandomData>GenerateValues() failed!", TPSingleton<RandomManager>.Get());
                return;
            }

            // Whole successes are fixed and the fractional one gets a single roll: 10 values at
            // 0.35 give 3.5, so 3 trues plus a fourth with chance 0.5.
            float nbSuccessAsFloat = _values.Length * _successProba;
            int nbSuccess = (int)nbSuccessAsFloat;
            nbSuccessAsFloat -= nbSuccess;

            if(nbSuccessAsFloat > 0)
            {
                var isSuccess = Random.value <= nbSuccessAsFloat;
                if (isSuccess) ++nbSuccess;
                Debug.Log($"One value was uncertain. It turned out to be a <b>{(isSuccess ? "success" : "fail")}</b> (success proba={nbSuccessAsFloat})", TPSingleton<RandomManager>.Get());
            }

            Debug.Log($"Total amount of successes = {nbSuccess}", TPSingleton<RandomManager>.Get());

            for (int i = 0; i < _values.Length; ++i)
            {
                // Successes fill the front of the deck; without shuffling they are drawn first.
                _values[i] = i < nbSuccess;
            }

            if (!TPSingleton<RandomManager>.Get().DbgDataRandomManager.DontShuffle)
                _values.Shuffle();

            _currentIndex = 0;
        }

        public float _Key { get { return _key; } }
        public bool _NextBool {
            get
            {
                // A deck is regenerated only once every value has been handed out.
                if (_currentIndex >= _values.Length)
                    GenerateValues();
                var val = _values[_currentIndex++];
                TPDebug.Log($"<color={(val ? "lime" : "red")}>{val}</color> (Fetched from Range with key = {_key})", TPSingleton<RandomManager>.Get());
                return val;
            }
        }
    }

    #endregion
}
