/*
 * Lists a character's traits in separate good and bad grids, reusing TraitDisplay children left
 * from earlier calls and instantiating the prefab only when more are needed. Both SetContent
 * overloads, one reading a live character and one reading saved data, fill displays in order from
 * index zero and activate each one they use. They then deactivate the leftovers, reposition both
 * grids and reset the scroll view. Refresh only redraws the displays already active and clears the
 * new-traits count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class TraitsPage : TPBehavior
{
    [SerializeField] protected Notification _newTraitsNotification = null;
    [SerializeField] protected TraitDisplay _traitDisplayPrefab = null;
    [SerializeField] protected UIGrid _goodTraitsHolder = null;
    [SerializeField] protected UIGrid _badTraitsHolder = null;
    [SerializeField] protected UIScrollView _traitsScrollView = null;

    #region Functions
    public void SetContent(CharacterEntity character)
    {
        // These lists include inactive children: they hold the pooled displays left over from the
        // previous call.
        List<TraitDisplay> badTraitsDisplay = new List<TraitDisplay>(_badTraitsHolder.GetComponentsInChildren<TraitDisplay>(true));
        List<TraitDisplay> goodTraitsDisplay = new List<TraitDisplay>(_goodTraitsHolder.GetComponentsInChildren<TraitDisplay>(true));

        int indexBadTrait = 0;
        int indexGoodTrait = 0;
        int unseenTraits = 0;
        // Every trait in every group of the traits manager takes one display slot, in enumeration
        // order.
        foreach (var traits in character._TraitsManager._Traits)
        {
            foreach (var trait in traits.Value)
            {
                if (trait._Data._Bad)
                {
                    SetTraitInTraitDisplay(trait, _badTraitsHolder, badTraitsDisplay, indexBadTrait);
                    // The helper has already grown the list to cover this index, so the lookup
                    // cannot run past its end.
                    badTraitsDisplay[indexBadTrait].gameObject.SetActive(true);
                    indexBadTrait++;
                }
                else
                {
                    SetTraitInTraitDisplay(trait, _goodTraitsHolder, goodTraitsDisplay, indexGoodTrait);
                    goodTraitsDisplay[indexGoodTrait].gameObject.SetActive(true);
                    indexGoodTrait++;
                }

                // Unseen traits are counted for the notification badge, whether good or bad.
                if (!trait.AlreadySeen)
                {
                    unseenTraits++;
                }
            }
        }

        _newTraitsNotification.Value = unseenTraits;

        // Hides pooled displays past the last one used: with five bad displays from before and
        // three bad traits now, indices 3 and 4 are deactivated.
        for (; indexBadTrait < badTraitsDisplay.Count; indexBadTrait++)
            badTraitsDisplay[indexBadTrait].gameObject.SetActive(false);

        for (; indexGoodTrait < goodTraitsDisplay.Count; indexGoodTrait++)
            goodTraitsDisplay[indexGoodTrait].gameObject.SetActive(false);

        // The grids are laid out again only after all visibility changes, and the scroll view
        // returns to its start.
        _goodTraitsHolder.Reposition();
        _badTraitsHolder.Reposition();
        _traitsScrollView.ResetPosition();
    }

    public void SetContent(SavedData_Character savedData)
    {
        List<TraitDisplay> badTraitsDisplay = new List<TraitDisplay>(_badTraitsHolder.GetComponentsInChildren<TraitDisplay>(true));
        List<TraitDisplay> goodTraitsDisplay = new List<TraitDisplay>(_goodTraitsHolder.GetComponentsInChildren<TraitDisplay>(true));

        int indexBadTrait = 0;
        int indexGoodTrait = 0;
        int unseenTraits = 0;
        foreach (var traits in savedData.Traits)
        {
            // Keys with no matching trait data are skipped. For a known key, one display is filled
            // per element of its list, each with the same data.
            DataTrait trait = DataLookup.GetTrait(traits.Key, false);
            if(trait != null)
                foreach (int count in traits.Value.List)
                {
                    if (trait._Bad)
                    {
                        SetTraitInTraitDisplay(trait, _badTraitsHolder, badTraitsDisplay, indexBadTrait);
                        badTraitsDisplay[indexBadTrait].gameObject.SetActive(true);
                        indexBadTrait++;
                    }
                    else
                    {
                        SetTraitInTraitDisplay(trait, _goodTraitsHolder, goodTraitsDisplay, indexGoodTrait);
                        goodTraitsDisplay[indexGoodTrait].gameObject.SetActive(true);
                        indexGoodTrait++;
                    }
                }
        }

        // No trait is counted as unseen in this overload, so the badge is set to zero.
        _newTraitsNotification.Value = unseenTraits;

        for (; indexBadTrait < badTraitsDisplay.Count; indexBadTrait++)
            badTraitsDisplay[indexBadTrait].gameObject.SetActive(false);

        for (; indexGoodTrait < goodTraitsDisplay.Count; indexGoodTrait++)
            goodTraitsDisplay[indexGoodTrait].gameObject.SetActive(false);

        _goodTraitsHolder.Reposition();
        _badTraitsHolder.Reposition();
        _traitsScrollView.ResetPosition();
    }

    public void Refresh()
    {
        // Without the include-inactive flag only active displays are returned, so hidden pooled
        // displays are not refreshed.
        List<TraitDisplay> badTraitsDisplay = new List<TraitDisplay>(_badTraitsHolder.GetComponentsInChildren<TraitDisplay>());
        List<TraitDisplay> goodTraitsDisplay = new List<TraitDisplay>(_goodTraitsHolder.GetComponentsInChildren<TraitDisplay>());

        for (int i = 0; i < badTraitsDisplay.Count; i++)
            badTraitsDisplay[i].RefreshContent();

        for (int i = 0; i < goodTraitsDisplay.Count; i++)
            goodTraitsDisplay[i].RefreshContent();

        _newTraitsNotification.Value = 0;
    }

    private void SetTraitInTraitDisplay(CharacterTrait trait, UIGrid holder, List<TraitDisplay> correspondingList, int index)
    {
        // Callers pass consecutive indices, so this loop adds at most one prefab instance,
        // parented under the holder's object.
        while (correspondingList.Count <= index)
        {
            GameObject obj = NGUITools.AddChild(holder.gameObject, _traitDisplayPrefab.gameObject);
            correspondingList.Add(obj.GetComponent<TraitDisplay>());
        }

        correspondingList[index].Trait = trait;
    }

    /// <summary>
    /// Same growth rule as the overload above, but this one assigns static trait data instead of a
    /// live trait.
    /// </summary>
    private void SetTraitInTraitDisplay(DataTrait traitData, UIGrid holder, List<TraitDisplay> correspondingList, int index)
    {
        while (correspondingList.Count <= index)
        {
            GameObject obj = NGUITools.AddChild(holder.gameObject, _traitDisplayPrefab.gameObject);
            correspondingList.Add(obj.GetComponent<TraitDisplay>());
        }

        correspondingList[index].TraitData = traitData;
    }
    #endregion

    #region Events
    public void OnPageOpen()
    {
        _traitsScrollView.ResetPosition();
    }
    #endregion
}
