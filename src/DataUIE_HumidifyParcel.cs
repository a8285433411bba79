/*
 * Item effect that adds a random humidity amount to one garden parcel through the garden popup. It
 * succeeds only when that call does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataUIE_HumidifyParcel : DataUsableItemEffect
{
    protected int _parcelNumber;

    public DataUIE_HumidifyParcel( Vector2 humidityRange, int parcelNumber) : base( humidityRange)
    {
        _parcelNumber = parcelNumber;
    }    

    protected override bool OnExecute( List<CharacterEntity> targets)
    {
        // The raw range is used rather than the modified one, with its bounds ordered first so the
        // random roll gets min then max.
        Vector2 rawHumidityRange = TPHelpers.EnsureVectorIsMinMax( _valueRange);

        return TPSingleton<Logic>.Get( false).PopupsRef.GardenPopup.AddHumidityToParcel( _parcelNumber, RandomManager.Random( rawHumidityRange.x, rawHumidityRange.y));
    }
}
