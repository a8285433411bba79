/*
 * Runs a series of trait picks for one character through a LevelUpPopup. Start clears the
 * character's saved traits, hands this object to the popup and shows it. Each SelectTrait call
 * records a pick and advances _levelUpCount, which selects the pool of offered traits and ends the
 * series after 2 + __CHARACTERS_TRAITS_GENERATION_BADTRAITS_COUNT picks by raising Finished.
 * Offers are cached per step in _levelUpTraits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitsCustomizer
{
    public event Action Finished;

    string _characterID;
    LevelUpPopup _levelUpPopup;

    int _levelUpCount;
    List<DataTrait> _levelUpTraits;

    public TraitsCustomizer(string characterID, LevelUpPopup levelUpPopup)
    {
        _characterID = characterID;
        _levelUpPopup = levelUpPopup;
    }

    public void Start()
    {
        _levelUpPopup.TraitsCustomizer = this;
        _levelUpPopup.Display();
        SavedData_Character savedData = TPSingleton<CharactersManager>.Get(false)._CharactersSavedData[_characterID];
        // Saved traits are wiped before picking begins; only the difficulty trait, when the
        // difficulty defines one, is added back with a random duration between the trait's x and y
        // bounds.
        savedData.Traits.Clear();
        DataTrait traitData = DataLookup.GetTrait(TPSingleton<Logic>.Get(false)._DifficultyManager._DifficultyTraitID, false);
        if (traitData != null)
            savedData.AddTrait(traitData._ID, RandomManager.RandomInt((int)traitData._Duration.x, (int)traitData._Duration.y, false));
    }

    public string GetLevelUpPopupTitle()
    {
        // Shows the current step and the total; with a bad-trait count of 2, the first call gives
        // step 1 of 4.
        return Localization.Format("LevelUpPopup_CustomizationTitle", _levelUpCount + 1, 2 + DataLookup.__CHARACTERS_TRAITS_GENERATION_BADTRAITS_COUNT);
    }

    public string _CharacterName { get { return Localization.Get("Entity_Name_" + _characterID); } }

    public List<DataTrait> GetLevelUpTraits()
    {
        if (_levelUpTraits == null)
        {
            // Step 0 offers historic good traits, step 1 historic bad traits, and later steps
            // starting bad traits; the pool is a copy, so removals leave the manager's lists
            // intact.
            List<string> traitsList = new List<string>(_levelUpCount == 0 ? TPSingleton<CharactersManager>.Get(false)._HistoricGoodTraits :
                _levelUpCount == 1 ? TPSingleton<CharactersManager>.Get(false)._HistoricBadTraits : TPSingleton<CharactersManager>.Get(false)._StartingBadTraits);
            SavedData_Character savedData = TPSingleton<CharactersManager>.Get(false)._CharactersSavedData[_characterID];
            foreach (var item in savedData.Traits)
            {
                // Removes as many copies of each owned trait as its list has entries, at least
                // one, stopping once none is left; a list of two entries removes two copies.
                for(int i = 1; traitsList.Remove(item.Key) && i < item.Value.List.Count; ++i) { }
            }
            _levelUpTraits = new List<DataTrait>();
            // Draws without replacement; IDs that resolve to no trait leave the pool without
            // counting toward the offer size.
            while (_levelUpTraits.Count < DataLookup.__CHARACTERS_CUSTOMIZATION_TRAITSPERLEVELUP && traitsList.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, traitsList.Count);
                DataTrait traitData = DataLookup.GetTrait(traitsList[randomIndex], true);
                if (traitData != null)
                    _levelUpTraits.Add(traitData);
                traitsList.RemoveAt(randomIndex);
            }
        }
        return _levelUpTraits;
    }

    public void SelectTrait(string traitID)
    {
        DataTrait traitData = DataLookup.GetTrait(traitID, true);
        if (traitData != null)
        {
            TPSingleton<CharactersManager>.Get(false)._CharactersSavedData[_characterID].AddTrait(traitData._ID,
                UnityEngine.Random.Range((int)traitData._Duration.x, (int)traitData._Duration.y + 1));
            ++_levelUpCount;
            // Clearing the cache makes the next GetLevelUpTraits call draw a fresh offer from the
            // next step's pool.
            _levelUpTraits = null;
            // After the final pick the popup closes, the character sheet is refilled for this
            // character and Finished fires; an ID that resolves to no trait changes nothing.
            if (_levelUpCount == 2 + DataLookup.__CHARACTERS_TRAITS_GENERATION_BADTRAITS_COUNT)
            {
                _levelUpPopup.Hide();
                TPSingleton<Logic>.Get(false).PopupsRef.CharacterSheetPopup.SetContent(_characterID);
                if (Finished != null)
                    Finished();
            }
            else
            {
                _levelUpPopup.Refresh();
            }
        }
    }
}
