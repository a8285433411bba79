/*
 * Fills the opinion displays with the shown character's opinion of each other character and hides
 * the displays left over.
 */
using UnityEngine;

public class RelationshipsPage : TPBehavior
{
    protected CharOpinionDisplay[] _affinityDisplays;

    protected override void Awake()
    {
        base.Awake();
        // Collected once; without the includeInactive argument only displays active at this point
        // are found.
        _affinityDisplays = GetComponentsInChildren<CharOpinionDisplay>();
    }

    public void SetContent(CharacterEntity character)
    {
        int index = 0;
        foreach (CharacterEntity c in TPSingleton<CharactersManager>.Get(false)._Characters)
        {
            if (index >= _affinityDisplays.Length)
            {
                Debug.LogError("the number of CharOpinionDisplay is smaller than the number of CharacterEntity, cannot display all opinions");
                break;
            }

            // The shown character is skipped, so N characters need N - 1 displays; with 4
            // characters and 5 displays, 3 are filled and 2 are hidden.
            if (c != character)
            {
                _affinityDisplays[index].SetValue(character, c);
                _affinityDisplays[index].gameObject.SetActive(true);
                ++index;
            }
        }
        for (; index < _affinityDisplays.Length; ++index)
        {
            _affinityDisplays[index].gameObject.SetActive(false);
        }
    }
}
