/*
 * Orders characters by the value of one state, which is looked up by id on each comparison.
 * Descending order negates the ascending result, so equal values still compare as 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn
{
    public class CharacterStateComparer : IComparer<CharacterEntity>
    {
        public string StateId;

        public bool Ascending;

        public CharacterStateComparer(string stateId, bool ascending = true)
        {
            StateId = stateId;
            Ascending = ascending;
        }

        public int Compare(CharacterEntity x, CharacterEntity y)
        {
            if (Ascending)
                return x.GetStateValueFromId(StateId).CompareTo(y.GetStateValueFromId(StateId));
            else
                return -x.GetStateValueFromId(StateId).CompareTo(y.GetStateValueFromId(StateId));
        }
    }
}
