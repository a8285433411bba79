/*
 * A Subtitle holds a localization key and an end time that defaults to -1, and both are read-only
 * from outside. DataFloatToSubtitleTable maps float thresholds to Subtitle entries through the
 * generic threshold table.
 */
using System;
using UnityEngine;


namespace CydaRex
{
    [Serializable]
    public class Subtitle
    {
        [SerializeField]    protected string    _localizationKey;
        [SerializeField]    protected float     _endTime            = -1f;


        public string _LocalizationKey  {   get {   return _localizationKey; } }
        public float _EndTime           {   get {   return _endTime; } }
    }

    [Serializable]
    public class DataFloatToSubtitle : DataFloatToGeneric<Subtitle>
    {
    }
    
	[CreateAssetMenu(fileName = "NewDataFloatToSubtitleTable", menuName = "TP Lib/New/Float To Subtitle Table", order = 200)]
	public class DataFloatToSubtitleTable : DataFloatToGenericTable<DataFloatToSubtitle, Subtitle>
    {
    }
}
