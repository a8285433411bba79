/*
 * Threshold lookup tables are stored as ScriptableObject assets, with each row pairing a float
 * Threshold with a value. FindIndex binary-searches the rows for the entry nearest a key under a
 * comparison mode, after an optional strict bounds check or clamp. FindValue and GetValue wrap
 * FindIndex to return that row's value. Whenever a caller passes Error, mode and bounds fall back
 * to the asset's serialized settings. The searches assume rows sorted by ascending Threshold,
 * which the Sort context-menu command produces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


namespace CydaRex
{
    [Serializable]
    public class DataFloatToGeneric<V>
    {
        /// <summary>
        /// Lets data saved under the field name Key load into Threshold.
        /// </summary>
        [FormerlySerializedAs("Key")]
        public float    Threshold;

        public V        Value;
    }

    public class DataFloatToGenericTable<T, V> : ScriptableObject
        where T : DataFloatToGeneric<V> // <float, V>
    {
        [SerializeField] [Tooltip("if Clamped, clamp out of bounds keys in getters to the nearest bound\nif Strict, getters with out of bounds key will fail")]
        protected E_Bounds								_bounds;
        [SerializeField]
        protected List<T>								_table;
        /// <summary>
        /// MoreEqual is the mode FindIndex uses whenever a caller passes Error.
        /// </summary>
        [SerializeField] [Tooltip("find functions will work with the nearest threshold where \"Threshold [_comparisonType] Key\"")]
        protected TPHelpers.E_GenericComparison			_comparisonType			= TPHelpers.E_GenericComparison.MoreEqual;


        //<public>
        public T this[int index] {	get {   return _table[index];   }	}

        /// <summary>
        /// Returns true and writes the found value into result; on a miss, result keeps whatever
        /// the caller passed in.
        /// </summary>
        public bool FindValue(ref V result, float key, TPHelpers.E_GenericComparison comparisonType = TPHelpers.E_GenericComparison.Error, E_Bounds bounds = E_Bounds.Error)
        {
            int index = FindIndex(key, comparisonType, bounds);
            if(index >= 0)
            {
                result = _table[index].Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the asset's own mode and bounds; a miss yields default(V) from
        /// TPHelpers.GetDefault, which cannot be told apart from a stored default value.
        /// </summary>
        public V GetValue(float key)
        {
            int index = FindIndex(key);
            if(index >= 0)
                return _table[index].Value;
            return (V)TPHelpers.GetDefault(typeof(V));
        }

        public int FindIndex(float key, TPHelpers.E_GenericComparison comparisonType = TPHelpers.E_GenericComparison.Error, E_Bounds bounds = E_Bounds.Error)
        {
            if(bounds == E_Bounds.Error)
                bounds = _bounds;

            if(comparisonType == TPHelpers.E_GenericComparison.Error)
                comparisonType = _comparisonType;
            
            // Strict rejects keys outside [first, last] Threshold with -1, so with thresholds 0,
            // 10, 20 a key of 25 fails here, while Clamped turns it into 20 below.
            if(_table != null
               && _table.Count > 0
               && (bounds != E_Bounds.Strict || (key >= _table[0].Threshold && key <= _table[_table.Count-1].Threshold))) // check against bounds
            {
                if(bounds == E_Bounds.Clamped)
                    key = Mathf.Clamp(key, _table[0].Threshold, _table[_table.Count - 1].Threshold);

                // Any mode other than the five listed falls through to -1.
                switch(comparisonType)
                {
                    case TPHelpers.E_GenericComparison.Equal: return FindIndex_Equal(key, 0, _table.Count);

                    case TPHelpers.E_GenericComparison.Less:
                    case TPHelpers.E_GenericComparison.LessEqual: return FindIndex_Less(key, comparisonType, 0, _table.Count);

                    case TPHelpers.E_GenericComparison.MoreEqual:
                    case TPHelpers.E_GenericComparison.More: return FindIndex_More(key, comparisonType, 0, _table.Count);
                 }
            }
            return -1;
        }
        /// <summary>
        /// Copies rows into a new list and skips null rows; returns null rather than an empty list
        /// when the table is null or empty.
        /// </summary>
        public List<KeyValuePair<float, V>> _Content
        {
            get
            {
                if(_table == null || _table.Count == 0)
                    return null;

                List<KeyValuePair<float, V>> result	= new List<KeyValuePair<float, V>>(_table.Count);
                for(int i = 0; i < _table.Count; i++)
                {
                    if(_table[i] != null)
                        result.Add(new KeyValuePair<float, V>(_table[i].Threshold, _table[i].Value));
                }
                return result;
            }
        }

        public int Count    {   get { return _table.Count; } }

        /// <summary>
        /// Returns (first, last) Threshold, which is the key range only when the rows are sorted;
        /// an empty table gives (0, 0).
        /// </summary>
        public Vector2 GetKeyBounds()
        {
            if(_table.Count > 0)
                return new Vector2(_table[0].Threshold, _table[_table.Count-1].Threshold);
            return Vector2.zero;
        }

        /// <summary>
        /// Uses exact float equality against the first or last row and expects a non-empty table.
        /// </summary>
        public bool IsFirst(float key)  {   return (_table[0].Threshold == key);    }
        public bool IsLast(float key)   {   return (_table[Count - 1].Threshold == key);    }
        //</public>

        //<protected>
        protected int FindIndex_Less(float key, TPHelpers.E_GenericComparison comparisonType, int startIndex, int count)
        {
            // Bisects at mid = start + count/2, keeping mid in the right half when its Threshold
            // is below key, until one row is left for GenericComparison. With thresholds 0, 10, 20
            // and key 10, mid 1 equals key, so row 1 is tested alone; LessEqual accepts it, and if
            // the test rejects it, the previous index 0 is returned.
            if(count > 1)
            {
                if(_table[startIndex + count / 2].Threshold > key)
                    return FindIndex_Less(key, comparisonType, startIndex, count / 2);
                if(_table[startIndex + count / 2].Threshold < key)
                    return FindIndex_Less(key, comparisonType, startIndex + (count / 2), count - count / 2);

                // equal: also test next one, maybe with other condition (just like equal if comparisonType is LessEqual)
                int found = FindIndex_Less(key, comparisonType, startIndex + (count / 2), 1);
                if(found < 0)
                    found = startIndex + count/2 - 1;
                return found;
            }

            if(count == 1 && TPHelpers.GenericComparison(_table[startIndex].Threshold, key, comparisonType))
                return startIndex;

            return -1;
        }

        /// <summary>
        /// Mirrors FindIndex_Less but bisects at mid = start + count/2 - 1, keeping mid in the left
        /// half when its Threshold is above key. With thresholds 0, 10, 20 and key 15, mid 0 and
        /// then mid 1 are below the key, which leaves row 2 for GenericComparison; key 10 reaches
        /// row 1 as equal and falls back to row 2 if the test rejects it.
        /// </summary>
        protected int FindIndex_More(float key, TPHelpers.E_GenericComparison comparisonType, int startIndex, int count)
        {
            if(count > 1)
            {
                if(_table[startIndex + count / 2 - 1].Threshold > key)
                    return FindIndex_More(key, comparisonType, startIndex, count / 2);
                if(_table[startIndex + count / 2 - 1].Threshold < key)
                    return FindIndex_More(key, comparisonType, startIndex + (count / 2), count - count / 2);
                
                // equal: also test next one, maybe with other condition (just like equal if comparisonType is MoreEqual)
                int found = FindIndex_More(key, comparisonType, startIndex + (count / 2 - 1), 1);
                if(found < 0)
                    found = startIndex + count/2;
                return found;
            }

            if(count == 1 && TPHelpers.GenericComparison(_table[startIndex].Threshold, key, comparisonType))
                return startIndex;

            return -1;
        }

        /// <summary>
        /// A plain binary search for an exact float match; the right half starts after mid, and a
        /// one-row range that misses returns -1.
        /// </summary>
        protected int FindIndex_Equal(float key, int startIndex, int count)
        {
            if(count > 0)
            {
                if(key == _table[startIndex + count / 2].Threshold)
                    return startIndex + count/2;

                if(count > 1)
                {
                    if(key < _table[startIndex + count / 2].Threshold)
                        return FindIndex_Equal(key, startIndex, count / 2);
                    if(key > _table[startIndex + count / 2].Threshold)
                        return FindIndex_Equal(key, startIndex + (count / 2) + 1, count - (count / 2 + 1));
                }
            }

            return -1;
        }
        //</protected>

        [ContextMenu("Sort")]
        public void Sort()
        {
            // Orders rows by ascending Threshold in place; run it after editing rows, because the
            // searches and bounds checks above rely on this order.
            _table.Sort((x, y) => x.Threshold.CompareTo(y.Threshold));
        }
    }
}
