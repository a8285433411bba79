using System;
using UnityEngine;

/// <summary> A Basic popup linked to a CampEntity that constantly refreshes its info( controlled by main entities instead of popup ) </summary>
public class CampEntityBasicPopup : FadingPopup
{
    public CampEntityBasicPopupDebug DbgDataCampEntityBasicPopupDebug;

#region DEBUG


    protected override void DebugInputs()
    {
        base.DebugInputs();
    }
    
    [Serializable]
    public class CampEntityBasicPopupDebug
    {
    }
#endregion
}
