/*
 * Offers random level-up traits from a configured pool. SetUsedLevelUpTraits or UseLevelUpTrait
 * builds _currentTraitsPool from _traitsPool minus the traits already taken.
 * GenerateLevelUpTraitsSelection must come after one of them, since it reads that pool. Generation
 * draws fight traits, then other traits, then traits of either kind up to a difficulty-adjusted
 * minimum. The result is stored in _selection, which RegenerateLevelUpTraitInSelection later edits
 * in place.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New DataCharacterTraits", menuName = "CalraBex/Character Traits (old)", order = 1000)]
public class DataCharacterLevelUpTraitsRandom : DataCharacterLevelUpTraits
{
    [SerializeField]
    [Tooltip("Set to 0 if you don't want a specific number")]
    protected int _fightTraitsSelectionSize;
    
    [SerializeField]
    [Tooltip("Set to 0 if you don't want a specific number")]
    protected int _notFightTraitsSelectionSize;

    [SerializeField]
    [Tooltip("The minimal number of traits that will be selected by GenerateLevelUpTraitsSelection\nOveridden by the corresponding difficulty setting")]
    protected int _minimumSelectionSize = 5;

    [SerializeField]
    protected List<string> _traitsPool;

    protected List<string> _selection;
    protected List<string> _currentTraitsPool;

    /// <summary>
    /// Floors the difficulty-modified minimum, so a modified value of 4.8 gives 4.
    /// </summary>
    private int _MinimumSelectionSize
    {
        get
        {
            float modifiedSize = _minimumSelectionSize;
            TPSingleton<Logic>.Get()._DifficultyManager.GetDifficultyModifier(E_DifficultyModifierID.LevelUpTraitsSelectionCount, ref modifiedSize);
            return Mathf.FloorToInt(modifiedSize);
        }
    }

    public override List<string> LevelUpTraitsSelection
    {
        get { return _selection; }
        set { _selection = value; }
    }

    public override void SetUsedLevelUpTraits(List<string> traitsIDs)
    {
        // List.Remove drops one occurrence per used ID, so an ID listed twice in the pool survives
        // one use.
        _currentTraitsPool = new List<string>(_traitsPool);
        for (int i = 0; i < traitsIDs.Count; ++i)
            _currentTraitsPool.Remove(traitsIDs[i]);
    }

    public override void UseLevelUpTrait(string traitID)
    {
        // Builds the pool on first use when SetUsedLevelUpTraits has not run.
        if (_currentTraitsPool == null)
            _currentTraitsPool = new List<string>(_traitsPool);
        _currentTraitsPool.Remove(traitID);
    }

    public override List<string> GenerateLevelUpTraitsSelection(CharacterEntity character)
    {
        List<string> traitPool = new List<string>();

        List<string> notFight = new List<string>();
        List<string> fight = new List<string>();

        // Candidate filter: IDs with no trait data and owned traits that aren't stackable are
        // skipped. Repeated IDs are kept once, and the rest are split by whether their type is
        // Fight.
        for (int i = 0; i < _currentTraitsPool.Count; ++i)
        {
            DataTrait tr = DataLookup.GetTrait(_currentTraitsPool[i]); 
            if (tr != null)
            {
                CharacterTrait owned = character._TraitsManager.GetTrait(_currentTraitsPool[i]);
                if (owned == null || owned._Data._Stackable)
                {
                    if (!fight.Contains(_currentTraitsPool[i]) && !notFight.Contains(_currentTraitsPool[i]))
                        if (tr._Type == E_TraitType.Fight)
                            fight.Add(_currentTraitsPool[i]);
                        else
                            notFight.Add(_currentTraitsPool[i]);
                }
            }
        }

        // traitPool holds fight IDs first, then the others. In all three loops, unpicked IDs stay
        // below index traitPool.Count - _selection.Count and each pick is swapped past that bound,
        // so no ID is drawn twice.
        traitPool.AddRange(fight);
        int fightSize = fight.Count;
        traitPool.AddRange(notFight);
        int notFightSize = notFight.Count;

        _selection = new List<string>();
        // A size of 0 skips this loop. Each pick is swapped to the end of the fight block, then to
        // the tail. Example: in [F0,F1,F2,N0,N1], picking F0 gives [F2,F1,N1,N0,F0], leaving fight
        // block [F2,F1] and other block [N1,N0].
        for (int i = 0; i < _fightTraitsSelectionSize && fightSize > 0; ++i)
        {
            int rnd = UnityEngine.Random.Range(0, fightSize);
            _selection.Add(traitPool[rnd]);
            fightSize--;
            TPHelpers.Swap(traitPool, rnd, fightSize);
            TPHelpers.Swap(traitPool, fightSize, traitPool.Count - _selection.Count);
        }

        for (int i = 0; i < _notFightTraitsSelectionSize && notFightSize > 0; ++i)
        {
            // Draws only from the non-fight block, which now starts at fightSize, and swaps the
            // pick to that block's end, which is the new bound.
            int rnd = UnityEngine.Random.Range(fightSize, fightSize + notFightSize);
            _selection.Add(traitPool[rnd]);
            notFightSize--;
            TPHelpers.Swap(traitPool, rnd, fightSize + notFightSize);
        }

        // The top-up count subtracts the configured sizes, not the picks made. Minimum 5 with
        // sizes 2 and 1 allows 2 more picks of either kind, and none when the sizes reach the
        // minimum. It stops early when no unpicked ID is left.
        for (int i = 0; i < _MinimumSelectionSize - _fightTraitsSelectionSize - _notFightTraitsSelectionSize && traitPool.Count - _selection.Count > 0; ++i)
        {
            int rnd = UnityEngine.Random.Range(0, traitPool.Count - _selection.Count);
            _selection.Add(traitPool[rnd]);
            TPHelpers.Swap(traitPool, rnd, traitPool.Count - _selection.Count);
        }

        return _selection;
    }

    /// <summary>
    /// Removes traitID from the selection and appends one random pool ID that is unowned or
    /// stackable, not already offered and not traitID itself. If traitID isn't in the selection
    /// nothing changes; if no candidate exists the selection shrinks by one.
    /// </summary>
    public override List<string> RegenerateLevelUpTraitInSelection(string traitID, CharacterEntity character)
    {
        if (_selection != null && _selection.Remove(traitID))
        {
            List<string> otherTraits = new List<string>();

            for (int i = 0; i < _currentTraitsPool.Count; ++i)
            {
                CharacterTrait owned = character._TraitsManager.GetTrait(_currentTraitsPool[i]);
                if (owned == null || owned._Data._Stackable)
                {
                    if (!otherTraits.Contains(_currentTraitsPool[i]) && !_selection.Contains(_currentTraitsPool[i]) && _currentTraitsPool[i] != traitID)
                        otherTraits.Add(_currentTraitsPool[i]);
                }
            }

            if (otherTraits.Count > 0)
                _selection.Add(TPHelpers.RandomElement(otherTraits));
        }

        return _selection;
    }
}
