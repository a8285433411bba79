using System.Collections.Generic;

/// <summary>
/// Effect list that runs every one of its effects, in order, on the same targets. An effect that
/// reports a failure doesn't stop the ones after it (several effects, like the chance-based ones,
/// always report false); the list succeeds only when all of them do.
/// </summary>
public class DataUIEList_And : DataUsableItemEffectList
{
    public DataUIEList_And(params DataUsableItemEffect[] effects) : base(effects)
    {
    }

    protected override bool OnExecute(List<CharacterEntity> targets)
    {
        bool allSucceeded = true;
        for (int i = 0; i < _effects.Count; i++)
        {
            if (!_effects[i].Execute(targets))
            {
                allSucceeded = false;
            }
        }
        return allSucceeded;
    }
}
