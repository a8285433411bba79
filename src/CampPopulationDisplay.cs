using UnityEngine;

/// <summary>
/// The camp's population: the characters alive against the most the shelter can hold
/// (CharactersManager._MaxNbCharacters, raised by the shelter's upgrades), with one icon a place,
/// lit while taken. Used by the recruitment and shelter popups, which refresh it.
/// </summary>
public class CampPopulationDisplay : TPBehavior
{
    [SerializeField] protected UILabel _populationLbl;
    [SerializeField, Tooltip("One icon a place in the camp, in order; the ones past the maximum are hidden")]
    protected UISprite[] _placeIcons;
    [SerializeField] protected string _takenPlaceSpriteName = "UI_CampPopulation_Taken";
    [SerializeField] protected string _freePlaceSpriteName = "UI_CampPopulation_Free";
    [SerializeField] protected UIGrid _placeIconsGrid;

    public void Refresh()
    {
        CharactersManager charactersManager = TPSingleton<CharactersManager>.Get(false);
        int alive = charactersManager._NbCharactersAlive;
        int max = charactersManager._MaxNbCharacters;

        if (_populationLbl != null)
        {
            _populationLbl.text = string.Format("{0}/{1}", alive, max);
        }

        if (_placeIcons != null)
        {
            for (int i = 0; i < _placeIcons.Length; i++)
            {
                if (_placeIcons[i] == null)
                {
                    continue;
                }

                _placeIcons[i].gameObject.SetActive(i < max);
                _placeIcons[i].spriteName = i < alive ? _takenPlaceSpriteName : _freePlaceSpriteName;
            }
        }

        if (_placeIconsGrid != null)
        {
            _placeIconsGrid.Reposition();
        }

        if (_extendedDebug.Logs)
        {
            TPDebug.Log(string.Format("CampPopulationDisplay: {0}/{1}", alive, max), this);
        }
    }

    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
}
